namespace RSClient.Properties
{
    using System.Configuration;
    using System.Drawing;

    /// <summary>
    /// The user-scoped settings of Settings.settings, stored per user by ApplicationSettingsBase.
    /// </summary>
    public sealed partial class Settings : ApplicationSettingsBase
    {
        private static readonly Settings DefaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return DefaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string World
        {
            get { return (string)this["World"]; }
            set { this["World"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0, 0")]
        public Size WindowClientSize
        {
            get { return (Size)this["WindowClientSize"]; }
            set { this["WindowClientSize"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-2147483648, 0")]
        public Point WindowLocation
        {
            get { return (Point)this["WindowLocation"]; }
            set { this["WindowLocation"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ScreenshotFolder
        {
            get { return (string)this["ScreenshotFolder"]; }
            set { this["ScreenshotFolder"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ProfilingWriteToFile
        {
            get { return (bool)this["ProfilingWriteToFile"]; }
            set { this["ProfilingWriteToFile"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ProfilingOutputLocation
        {
            get { return (string)this["ProfilingOutputLocation"]; }
            set { this["ProfilingOutputLocation"] = value; }
        }
    }
}
