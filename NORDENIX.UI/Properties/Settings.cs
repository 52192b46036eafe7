using System.Configuration;

namespace NORDENIX.UI.Properties
{
    /// <summary>
    /// The program's settings, read from the applicationSettings section of its .config file
    /// (the defaults below apply when a value is missing there).
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [ApplicationScopedSetting]
        [DefaultSettingValue("NORDENIX Elective Subject Planning")]
        public string SoftwareFullName => (string)this[nameof(SoftwareFullName)];

        [ApplicationScopedSetting]
        [DefaultSettingValue("False")]
        public bool DoLogging => (bool)this[nameof(DoLogging)];

        [ApplicationScopedSetting]
        [DefaultSettingValue("False")]
        public bool FileLog => (bool)this[nameof(FileLog)];

        [ApplicationScopedSetting]
        [DefaultSettingValue("False")]
        public bool DebugLog => (bool)this[nameof(DebugLog)];
    }
}
