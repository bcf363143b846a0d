/*
 * Holds the user-scoped preferences as typed properties over ApplicationSettingsBase. Each is
 * stored under its own property name and read or written through the string indexer. The
 * preference pages address the same entries through nameof, so renaming a property renames its
 * key. Each default is a string that the settings system converts to the property's type. Changes
 * made in memory persist only once Save is called, which raises the SettingsSaving event the pages
 * listen to.
 */
using System.Configuration;
using SeltaNia;

namespace BELSATRO.Properties
{
    /// <summary>
    /// The user's preferences, edited on the pages of the Preferences dialog.
    /// </summary>
    internal sealed class Preferences : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized flags this one shared instance for locked access and returns the same
        /// object, so the cast back to Preferences holds.
        /// </summary>
        public static Preferences Default { get; } = (Preferences)Synchronized(new Preferences());

        /// <summary>
        /// Every getter unboxes straight to its declared type, so a value written through the
        /// indexer under the same name must have exactly that type.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool General_PreventSystemSleep { get => (bool)this[nameof(General_PreventSystemSleep)]; set => this[nameof(General_PreventSystemSleep)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool General_WarnClosingTab { get => (bool)this[nameof(General_WarnClosingTab)]; set => this[nameof(General_WarnClosingTab)] = value; }

        /// <summary>
        /// The only general switch that defaults to true.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool General_WarnClosingMultipleTabs { get => (bool)this[nameof(General_WarnClosingMultipleTabs)]; set => this[nameof(General_WarnClosingMultipleTabs)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool General_MinimizeToTray { get => (bool)this[nameof(General_MinimizeToTray)]; set => this[nameof(General_MinimizeToTray)] = value; }

        /// <summary>
        /// The string default is converted to the declared type, so "37" becomes the decimal 37.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("37")]
        public decimal General_SCILA_DefaultTemperature { get => (decimal)this[nameof(General_SCILA_DefaultTemperature)]; set => this[nameof(General_SCILA_DefaultTemperature)] = value; }

        /// <summary>
        /// Chart values are decimals and are not edited on the pages shown here.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("1000")]
        public decimal LiveChart_RefreshDuration { get => (decimal)this[nameof(LiveChart_RefreshDuration)]; set => this[nameof(LiveChart_RefreshDuration)] = value; }

        [UserScopedSetting, DefaultSettingValue("300")]
        public decimal LiveChart_MaxTimeSpan { get => (decimal)this[nameof(LiveChart_MaxTimeSpan)]; set => this[nameof(LiveChart_MaxTimeSpan)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LiveChart_MinuteMarkers { get => (bool)this[nameof(LiveChart_MinuteMarkers)]; set => this[nameof(LiveChart_MinuteMarkers)] = value; }

        /// <summary>
        /// A ushort, so the advanced page writes it back as ushort rather than decimal. The default
        /// lies inside that page's 1024 to 65535 range.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("4711")]
        public ushort Finder_Port { get => (ushort)this[nameof(Finder_Port)]; set => this[nameof(Finder_Port)] = value; }

        /// <summary>
        /// Also a ushort, with its own default separate from the finder's.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("7071")]
        public ushort EventReceiver_Port { get => (ushort)this[nameof(EventReceiver_Port)]; set => this[nameof(EventReceiver_Port)] = value; }

        /// <summary>Seconds added to the duration a device announces for a command.</summary>
        [UserScopedSetting, DefaultSettingValue("10")]
        public decimal EventReceiver_ExtraTimeout { get => (decimal)this[nameof(EventReceiver_ExtraTimeout)]; set => this[nameof(EventReceiver_ExtraTimeout)] = value; }

        /// <summary>
        /// Paired with Advanced_SoapLoggingPath, which the advanced page edits as free text.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool Advanced_SoapLogging { get => (bool)this[nameof(Advanced_SoapLogging)]; set => this[nameof(Advanced_SoapLogging)] = value; }

        /// <summary>
        /// An empty default yields an empty string, so the text box bound to it starts empty.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string Advanced_SoapLoggingPath { get => (string)this[nameof(Advanced_SoapLoggingPath)]; set => this[nameof(Advanced_SoapLoggingPath)] = value; }

        /// <summary>
        /// Unlike the other advanced switch, this one defaults to true.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Advanced_CacheProxyAssembly { get => (bool)this[nameof(Advanced_CacheProxyAssembly)]; set => this[nameof(Advanced_CacheProxyAssembly)] = value; }

        /// <summary>
        /// An int; the advanced page bounds it to 10 to 100000, and the default of 1000 lies inside
        /// that range.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("1000")]
        public int Advanced_ListMaxRows { get => (int)this[nameof(Advanced_ListMaxRows)]; set => this[nameof(Advanced_ListMaxRows)] = value; }

        /// <summary>
        /// The default names a member of ProxySetting and is converted to it by name.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("NoProxy")]
        public ProxySetting Connection_Proxy_ProxySelection { get => (ProxySetting)this[nameof(Connection_Proxy_ProxySelection)]; set => this[nameof(Connection_Proxy_ProxySelection)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string Connection_Proxy_Address { get => (string)this[nameof(Connection_Proxy_Address)]; set => this[nameof(Connection_Proxy_Address)] = value; }

        /// <summary>
        /// An int here, while the finder and event receiver ports are ushort.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Connection_Proxy_Port { get => (int)this[nameof(Connection_Proxy_Port)]; set => this[nameof(Connection_Proxy_Port)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool Connection_Proxy_BypassLocal { get => (bool)this[nameof(Connection_Proxy_BypassLocal)]; set => this[nameof(Connection_Proxy_BypassLocal)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool Connection_Proxy_RequiresPassword { get => (bool)this[nameof(Connection_Proxy_RequiresPassword)]; set => this[nameof(Connection_Proxy_RequiresPassword)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string Connection_Proxy_User { get => (string)this[nameof(Connection_Proxy_User)]; set => this[nameof(Connection_Proxy_User)] = value; }

        /// <summary>The proxy password, encrypted by DataProtection.</summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string Connection_Proxy_Pwd { get => (string)this[nameof(Connection_Proxy_Pwd)]; set => this[nameof(Connection_Proxy_Pwd)] = value; }

        /// <summary>
        /// These logging switches all default to false.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool Logging_DateTime { get => (bool)this[nameof(Logging_DateTime)]; set => this[nameof(Logging_DateTime)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool Logging_Verbose { get => (bool)this[nameof(Logging_Verbose)]; set => this[nameof(Logging_Verbose)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool Logging_LogToFile { get => (bool)this[nameof(Logging_LogToFile)]; set => this[nameof(Logging_LogToFile)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string Logging_LogFolder { get => (string)this[nameof(Logging_LogFolder)]; set => this[nameof(Logging_LogFolder)] = value; }

        /// <summary>True: the adapter chosen in Network_AdapterId is used; false: the one usable adapter.</summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool Network_ManualAdapter { get => (bool)this[nameof(Network_ManualAdapter)]; set => this[nameof(Network_ManualAdapter)] = value; }

        /// <summary>
        /// Empty until an adapter is picked on the network page. PreCheck refuses manual mode while
        /// it stays empty, and GetNic matches it against NetworkInterface.Id.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string Network_AdapterId { get => (string)this[nameof(Network_AdapterId)]; set => this[nameof(Network_AdapterId)] = value; }

        /// <summary>Wireless adapters may be chosen in the manual configuration.</summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool Network_AllowWiFi { get => (bool)this[nameof(Network_AllowWiFi)]; set => this[nameof(Network_AllowWiFi)] = value; }
    }
}
