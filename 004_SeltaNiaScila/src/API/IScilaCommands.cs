/*
 * Declares a command contract in which each operation comes as a pair of overloads: a short one
 * taking only the operation's own arguments, and a full one that adds a nullable requestId, a
 * lockId string and an int responseTimeout. Operations whose names start with Get return
 * ResponseValue<T> carrying a typed data object, while the others return the untyped
 * ResponseValue.
 */
using System;
using SeltaNia.Response;

namespace SeltaNia.Scila.API
{
    public interface IScilaCommands
    {
        ResponseValue Delay(TimeSpan duration);
        /// <summary>
        /// In the full overloads requestId is nullable, so callers may pass null for it. Unlike
        /// duration, whose unit comes with the TimeSpan, responseTimeout is a bare int whose unit
        /// this contract does not state.
        /// </summary>
        ResponseValue Delay(int? requestId, string lockId, TimeSpan duration, int responseTimeout);
        /// <summary>
        /// Because boostDuration is a ushort, it is limited to 0 through 65535, and a negative
        /// value cannot be passed without an explicit cast.
        /// </summary>
        ResponseValue BoostCo2(ushort boostDuration);
        ResponseValue BoostCo2(int? requestId, string lockId, ushort boostDuration, int responseTimeout);
        ResponseValue CloseDoor();
        ResponseValue CloseDoor(int? requestId, string lockId, int responseTimeout);
        ResponseValue<ResponseDataGetAutoBoostCo2> GetAutoBoostCo2();
        ResponseValue<ResponseDataGetAutoBoostCo2> GetAutoBoostCo2(int? requestId, string lockId, int responseTimeout);
        ResponseValue<ResponseDataGetCo2FlowStatus> GetCo2FlowStatus();
        ResponseValue<ResponseDataGetCo2FlowStatus> GetCo2FlowStatus(int? requestId, string lockId, int responseTimeout);
        ResponseValue<ResponseDataGetDoorStatus> GetDoorStatus();
        ResponseValue<ResponseDataGetDoorStatus> GetDoorStatus(int? requestId, string lockId, int responseTimeout);
        ResponseValue<ResponseDataGetLiquidLevel> GetLiquidLevel();
        ResponseValue<ResponseDataGetLiquidLevel> GetLiquidLevel(int? requestId, string lockId, int responseTimeout);
        ResponseValue<ResponseDataGetTemperature> GetTemperature();
        ResponseValue<ResponseDataGetTemperature> GetTemperature(int? requestId, string lockId, int responseTimeout);
        ResponseValue<ResponseDataGetValveStatus> GetValveStatus();
        ResponseValue<ResponseDataGetValveStatus> GetValveStatus(int? requestId, string lockId, int responseTimeout);
        ResponseValue Maintenance();
        ResponseValue Maintenance(int? requestId, string lockId, int responseTimeout);
        ResponseValue OpenDoor();
        ResponseValue OpenDoor(int? requestId, string lockId, int responseTimeout);
        /// <summary>
        /// Here and in PrepareForOutput, position is nullable, so both accept a call with no
        /// position. RetrieveByPositionId and StoreAtPosition instead require an int.
        /// </summary>
        ResponseValue PrepareForInput(int? position);
        ResponseValue PrepareForInput(int? requestId, string lockId, int? position, int responseTimeout);
        ResponseValue PrepareForOutput(int? position);
        ResponseValue PrepareForOutput(int? requestId, string lockId, int? position, int responseTimeout);
        ResponseValue RetrieveByPositionId(int position);
        ResponseValue RetrieveByPositionId(int? requestId, string lockId, int position, int responseTimeout);
        ResponseValue SetAutoBoostCo2(bool autoBoostCo2);
        ResponseValue SetAutoBoostCo2(int? requestId, string lockId, bool autoBoostCo2, int responseTimeout);
        ResponseValue SetCo2NormalFlow(bool co2NormalFlow);
        ResponseValue SetCo2NormalFlow(int? requestId, string lockId, bool co2NormalFlow, int responseTimeout);
        /// <summary>
        /// Both settings are nullable, so a caller can leave either one as null. This contract does
        /// not fix what an implementation does with null.
        /// </summary>
        ResponseValue SetTemperature(double? targetTemperature, bool? temperatureControl);
        ResponseValue SetTemperature(int? requestId, string lockId, double? targetTemperature, bool? temperatureControl, int responseTimeout);
        ResponseValue StoreAtPosition(int position);
        ResponseValue StoreAtPosition(int? requestId, string lockId, int position, int responseTimeout);
    }
}
