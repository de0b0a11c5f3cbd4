// Stand-in for the maker's SLib library (not to be had): the settings base class, read from the
// appSettings of the config file.
using System;
using System.Configuration;
using System.Globalization;

namespace SLib
{
    public class AppSettings
    {
        public AppSettings()
        {
            RefreshSettingsFromConfigFile();
        }

        public string LogFileName { get; set; }

        public virtual void RefreshSettingsFromConfigFile()
        {
            LogFileName = ReadValue("LogFileName", "");
        }

        /// <summary>
        /// The key's value converted to the default's type; the default when the key is absent.
        /// </summary>
        protected T ReadValue<T>(string key, T defaultValue)
        {
            string value = ConfigurationManager.AppSettings[key];
            if (value == null)
            {
                return defaultValue;
            }
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
