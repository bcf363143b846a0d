#!/bin/bash
# Device stand-in (not the real devices): starts a stand-in ODTC (10.211.0.2) and a stand-in SCILA (10.211.0.3) in the
# network namespace "devmgr", joined to this machine by a veth pair whose side here, "dm-pc" (10.211.0.1/24), is up;
# so the Device Manager reaches them as on a lab network. "stop" ends them and removes the namespace and the pair.
# Usage: stubs/devices.sh start|stop [time factor]
set -euo pipefail
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
RUN=/tmp/devmgr-standins
# the placeholder credentials and API key that the program's code sends (they stay placeholders)
ACCESS=(--api-key API_KEY_PLACEHOLDER --credentials "<sila-login>:<sila-password>" --credentials welnenix:password
        --credentials "<SERVICE_USER>:<SERVICE_PASSWORD>" --credentials "<service-user>:<service-password>"
        --credentials USER_PLACEHOLDER:PASSWORD_PLACEHOLDER)
case "${1:-}" in
start)
    mkdir -p "$RUN"
    ip netns add devmgr
    ip link add dm-pc type veth peer name dm-dev
    ip link set dm-dev netns devmgr
    ip addr add 10.211.0.1/24 dev dm-pc
    ip link set dm-pc up
    ip netns exec devmgr ip link set lo up
    ip netns exec devmgr ip addr add 10.211.0.2/24 dev dm-dev
    ip netns exec devmgr ip addr add 10.211.0.3/24 dev dm-dev
    ip netns exec devmgr ip link set dm-dev up
    for dev in odtc:10.211.0.2 scila:10.211.0.3; do
        kind="${dev%%:*}"; ip="${dev#*:}"
        ip netns exec devmgr mono "$ROOT/bin/DeviceStandIn.exe" --kind "$kind" --ip "$ip" --mask 255.255.255.0 \
            --gateway 10.211.0.1 --time-factor "${2:-1}" "${ACCESS[@]}" > "$RUN/$kind.log" 2>&1 &
        echo $! > "$RUN/$kind.pid"
    done
    echo "stand-in ODTC at 10.211.0.2, SCILA at 10.211.0.3; this side: dm-pc 10.211.0.1 (logs in $RUN)"
    ;;
stop)
    for f in "$RUN"/*.pid; do [ -f "$f" ] && kill "$(cat "$f")" 2>/dev/null || true; rm -f "$f"; done
    ip netns del devmgr 2>/dev/null || true
    ip link del dm-pc 2>/dev/null || true
    ;;
*)
    echo "usage: $0 start|stop [time factor]" >&2
    exit 2
    ;;
esac
