using System.Configuration;

namespace vLocFormsCpp
{
    /// <summary>
    /// User preferences stored through ApplicationSettingsBase. Changes persist only after Save is
    /// called on this instance.
    /// </summary>
    public class Settings :  ApplicationSettingsBase
    {
        /// <summary>
        /// A single shared instance, created once and handed out by Instance; the protected
        /// constructor stops callers creating others.
        /// </summary>
        protected static Settings appSettings = new Settings();

        protected Settings()
        {
            // Mono saves a setting still at its default as empty, and a string setting reads that
            // back as ""; assigning each value before the save makes Mono write the value itself.
            SettingsSaving += (sender, e) => { foreach (SettingsPropertyValue value in PropertyValues) value.PropertyValue = value.PropertyValue; };
        }

        public static Settings Instance()
        {
            return appSettings;
        }

        [DefaultSettingValue("False")]
        [UserScopedSetting]
        public bool Form1AdvancedChecked
        {
            get
            {
                // The indexer key must match the property name exactly, or the settings lookup
                // fails.
                return (bool)this["Form1AdvancedChecked"];
            }
            set
            {
                this["Form1AdvancedChecked"] = value;
            }
        }

        /// <summary>
        /// Defaults to true, so uploads use UTC until the user chooses otherwise.
        /// </summary>
        [DefaultSettingValue("True")]
        [UserScopedSetting]
        public bool UploadUtcSelect
        {
            get
            {
                return (bool)this["UploadUtcSelect"];
            }
            set
            {
                this["UploadUtcSelect"] = value;
            }
        }

        /// <summary>
        /// The integer is a choice index; 0 selects the default format.
        /// </summary>
        [DefaultSettingValue("0")]
        [UserScopedSetting]
        public int UploadDateFormat
        {
            get
            {
                return (int)this["UploadDateFormat"];
            }
            set
            {
                this["UploadDateFormat"] = value;
            }
        }

        /// <summary>
        /// Defaults to true, so uploads use metres until the user chooses otherwise.
        /// </summary>
        [DefaultSettingValue("True")]
        [UserScopedSetting]
        public bool UploadMetresSelect
        {
            get
            {
                return (bool)this["UploadMetresSelect"];
            }
            set
            {
                this["UploadMetresSelect"] = value;
            }
        }

        /// <summary>
        /// The update server's address, ending in "/"; documents.xml and documents/&lt;id&gt;/download
        /// are read below it.
        /// </summary>
        [DefaultSettingValue("https://updates.example/")]
        [UserScopedSetting]
        public string UpdateServerUri
        {
            get
            {
                return (string)this["UpdateServerUri"];
            }
            set
            {
                this["UpdateServerUri"] = value;
            }
        }

        /// <summary>
        /// 0, the default, means no language is saved yet.
        /// </summary>
        [DefaultSettingValue("0")]
        [UserScopedSetting]
        public int DisplayLanguage
        {
            get
            {
                return (int)this["DisplayLanguage"];
            }
            set
            {
                this["DisplayLanguage"] = value;
            }
        }
    }
}
