/*
 * Defines the user-scoped settings as typed properties over the ApplicationSettingsBase store,
 * reached through one shared instance.
 */
using System.Configuration;

namespace ColorExpertCinema.Properties
{
    /// <summary>
    /// The user's settings, kept between runs.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that threads share it safely, and every caller of
        /// Default gets this same object.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool PixelRGB
        {
            // The cast holds because the "True" default is converted to a bool on first read.
            get { return (bool)this["PixelRGB"]; }
            // A set changes only the in-memory value; it reaches disk only when Save is called on
            // the instance.
            set { this["PixelRGB"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ColorCorrection
        {
            get { return (bool)this["ColorCorrection"]; }
            set { this["ColorCorrection"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool EdgeCorrection
        {
            get { return (bool)this["EdgeCorrection"]; }
            set { this["EdgeCorrection"] = value; }
        }

        /// <summary>
        /// The last tab shown, as its index in text; empty when none was saved.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Tab
        {
            // Comes back as an empty string, not null, when nothing was saved, so callers must
            // handle an empty value.
            get { return (string)this["Tab"]; }
            set { this["Tab"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string binFile25
        {
            // Stored as plain text and empty by default.
            get { return (string)this["binFile25"]; }
            set { this["binFile25"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string binFile33
        {
            get { return (string)this["binFile33"]; }
            set { this["binFile33"] = value; }
        }
    }
}
