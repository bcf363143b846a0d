/*
 * These are small helpers: the program's version text, encryption of a secret for the current
 * Windows user as Base64 text, event arguments that name a device or an address and port, coloured
 * appending to a RichTextBox, and checks of the user's and the process's administrator status. The
 * elevation checks query the process token through GetTokenInformation in NativeMethods. They work
 * on unmanaged buffers that each method allocates and frees in finally blocks, and they turn a
 * failed call into a Win32Exception.
 */
using System;
using System.Drawing;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;

namespace BELSATRO
{
    internal static class VersionsHelper
    {
        /// <summary>
        /// The informational version of the program.
        /// </summary>
        internal static string AssemblyInformationalVersion
        {
            get
            {
                // GetEntryAssembly can return null, and then the assembly that holds this class is
                // used.
                Assembly assembly = Assembly.GetEntryAssembly() ?? typeof(VersionsHelper).Assembly;
                return assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion ?? assembly.GetName().Version.ToString();
            }
        }
    }

    /// <summary>
    /// Keeps a secret encrypted for the current user (DPAPI), as Base64 text.
    /// </summary>
    internal static class DataProtection
    {
        /// <summary>
        /// A null text gives an empty SecureString. The result is read-only, so callers cannot
        /// append to it.
        /// </summary>
        internal static SecureString ToSecureString(string text)
        {
            var secure = new SecureString();
            foreach (char c in text ?? "") secure.AppendChar(c);
            secure.MakeReadOnly();
            return secure;
        }

        internal static string EncryptStringSecureString(SecureString secret)
        {
            // NetworkCredential yields the plain text of the SecureString, which is encrypted as
            // UTF-8 bytes.
            byte[] plain = Encoding.UTF8.GetBytes(new NetworkCredential(string.Empty, secret).Password);
            // With CurrentUser scope and no extra entropy, only the same Windows user can decrypt
            // the result.
            return Convert.ToBase64String(ProtectedData.Protect(plain, null, DataProtectionScope.CurrentUser));
        }

        internal static SecureString DecryptString(string encrypted)
        {
            // A null or empty value gives an empty SecureString without calling DPAPI.
            if (string.IsNullOrEmpty(encrypted)) return new SecureString();
            // Text that is not Base64 throws FormatException, and data protected for another user
            // fails to unprotect.
            byte[] plain = ProtectedData.Unprotect(Convert.FromBase64String(encrypted), null, DataProtectionScope.CurrentUser);
            return ToSecureString(Encoding.UTF8.GetString(plain));
        }
    }

    /// <summary>
    /// A device that a dialog acts on, by name.
    /// </summary>
    internal class DeviceEventArgs : EventArgs
    {
        public DeviceEventArgs(string deviceName)
        {
            DeviceName = deviceName;
        }

        public string DeviceName { get; }
    }

    /// <summary>
    /// A device to connect to: its address and service port.
    /// </summary>
    internal class ConnectEventArgs : EventArgs
    {
        public ConnectEventArgs(IPAddress ip, int servicePort)
        {
            IP = ip;
            ServicePort = servicePort;
        }

        public IPAddress IP { get; }

        public int ServicePort { get; }
    }
}

namespace BELSATRO.ExtensionMethods
{
    internal static class RichTextBoxExtensions
    {
        /// <summary>
        /// Appends text in the given colour.
        /// </summary>
        internal static void AppendText(this RichTextBox box, string text, Color color)
        {
            // An empty selection at the end makes the colour apply only to the appended text.
            box.SelectionStart = box.TextLength;
            box.SelectionLength = 0;
            box.SelectionColor = color;
            box.AppendText(text);
            // Resetting the colour keeps later plain appends in the box's default colour.
            box.SelectionColor = box.ForeColor;
        }
    }
}

namespace CSUACSelfElevation
{
    /// <summary>
    /// Elevation state of the process and its user (UAC).
    /// </summary>
    internal static class Elevation
    {
        /// <summary>
        /// Returns true also for an administrator whose process is not elevated under UAC.
        /// </summary>
        internal static bool IsUserInAdminGroup()
        {
            using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
            {
                // with UAC the token of a non-elevated administrator is filtered; its linked token holds the group
                if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6)
                {
                    // One pointer-sized buffer serves both queries: 4 bytes for the elevation
                    // type, then the linked token handle.
                    IntPtr information = Marshal.AllocHGlobal(IntPtr.Size);
                    try
                    {
                        if (!NativeMethods.GetTokenInformation(identity.Token, NativeMethods.TokenElevationType, information, 4, out int _))
                        {
                            throw new System.ComponentModel.Win32Exception();
                        }
                        // Only a limited token (type 3) needs its linked token. Default and full
                        // tokens fall through to the check at the end.
                        if (Marshal.ReadInt32(information) == NativeMethods.TokenElevationTypeLimited)
                        {
                            if (!NativeMethods.GetTokenInformation(identity.Token, NativeMethods.TokenLinkedToken, information, IntPtr.Size, out int _))
                            {
                                throw new System.ComponentModel.Win32Exception();
                            }
                            // This code owns the linked token handle and closes it in the finally
                            // block.
                            IntPtr linkedToken = Marshal.ReadIntPtr(information);
                            try
                            {
                                using (WindowsIdentity linked = new WindowsIdentity(linkedToken))
                                {
                                    return new WindowsPrincipal(linked).IsInRole(WindowsBuiltInRole.Administrator);
                                }
                            }
                            finally
                            {
                                NativeMethods.CloseHandle(linkedToken);
                            }
                        }
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(information);
                    }
                }
                // Reached before Windows Vista, or when the token is not limited.
                return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
            }
        }

        internal static bool IsRunAsAdmin()
        {
            return IsUserInAdminGroup();
        }

        /// <summary>
        /// True when the process runs with a full administrator token.
        /// </summary>
        internal static bool IsProcessElevated()
        {
            // Off the NT platform, the group check answers instead.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return IsRunAsAdmin();
            using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
            {
                // TokenElevation returns a 4-byte value that is nonzero when the token is
                // elevated.
                IntPtr elevation = Marshal.AllocHGlobal(4);
                try
                {
                    if (!NativeMethods.GetTokenInformation(identity.Token, NativeMethods.TokenElevation, elevation, 4, out int _))
                    {
                        throw new System.ComponentModel.Win32Exception();
                    }
                    return Marshal.ReadInt32(elevation) != 0;
                }
                finally
                {
                    Marshal.FreeHGlobal(elevation);
                }
            }
        }
    }

    internal static class NativeMethods
    {
        /// <summary>
        /// BCM_SETSHIELD is the button message that sets the shield icon. The other constants are
        /// token information classes, plus the value for a limited elevation type.
        /// </summary>
        internal const uint BCM_SETSHIELD = 0x160C;
        internal const int TokenElevation = 20;
        internal const int TokenElevationType = 18;
        internal const int TokenLinkedToken = 19;
        internal const int TokenElevationTypeLimited = 3;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr SendMessage(IntPtr hWnd, uint msg, UIntPtr wParam, IntPtr lParam);

        /// <summary>
        /// SetLastError lets the parameterless Win32Exception pick up the error code of a failed
        /// call.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        internal static extern bool GetTokenInformation(IntPtr tokenHandle, int tokenInformationClass, IntPtr tokenInformation, int tokenInformationLength, out int returnLength);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool CloseHandle(IntPtr handle);
    }
}
