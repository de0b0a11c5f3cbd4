/*
 * Holds the service's configuration values on one lazily created instance built on AppSettings.
 * RefreshSettingsFromConfigFile lets the base class refresh first, then reads each key with a
 * default that applies when the key is absent. SettingsToString lists every public property
 * through reflection, for diagnostics.
 */
using System;
using System.Reflection;
using System.Text;
using SLib;
using SLib.Security;

namespace JalneNia.SoapAPI.LanneRia.Tools
{
    /// <summary>
    /// A class for retrieving our settings.
    /// </summary>
    internal class Settings : AppSettings
    {
        #region Properties

        public static Settings Instance {
            get { 
                // Created on first read and reused on every later read.
                if(m_Instance != null) {
                    return m_Instance;
                }
                return m_Instance = new Settings();
            }
        }

        private static Settings m_Instance;

        #region Configuration settings

        public System.Configuration.Configuration Configuration { get; set; }
  
        public bool Debug { get; set; }

        public bool TestMode { get; set; }

        public string TestEmailAccount { get; set; }
        
        public string TestFailEmailAccount { get; set; }
        
        public string DatabaseUserToSave { get; set; }

        public int HereMapCheckFrequency {
            get; set;
        }

        public bool ThreadDNSLookup {
            get; set;
        }

        public bool LogQuoteSQL {
            get; set;
        }

        public string RelaxedSuburbCheckClients { get; set; }

        public string SaveUserDefinedFieldsClients { get; set; }

        public bool LogPacketFlag {
            get;
            set;
        }

        public string ProviderInfoName {
            get; set;
        }

        public string ProviderInfoAirportPickupNotes {
            get; set;
        }
        
        public string ProviderInfoContactEmail {
            get; set;
        }

        public string ProviderInfoContactNumber {
            get; set;
        }

        public string ProviderInfoNotes {
            get; set;
        }

        #endregion // Config Settings

        #endregion

        public override void   RefreshSettingsFromConfigFile() {
            // The base class's refresh runs before any of the keys below are read.
            base.RefreshSettingsFromConfigFile();

            // Each read passes a default of the property's type that is used when the key is
            // missing; every flag here except LogPacketFlag defaults to off.
            Debug = ReadValue("Debug", false);
            TestMode = ReadValue("TestMode", false);
            TestEmailAccount = ReadValue("TestEmailAccount", "");
            TestFailEmailAccount = ReadValue("TestFailEmailAccount", "");
            DatabaseUserToSave = ReadValue("DatabaseUserToSave", "");

            HereMapCheckFrequency = ReadValue("HereMapCheckFrequency", 900);

            ThreadDNSLookup = ReadValue("ThreadDNSLookup", false);
            LogQuoteSQL= ReadValue("LogQuoteSQL", false);

            ProviderInfoName = ReadValue("ProviderInfoName", "");
            ProviderInfoAirportPickupNotes = ReadValue("ProviderInfoAirportPickupNotes", "");
            ProviderInfoContactEmail = ReadValue("ProviderInfoContactEmail", "");
            ProviderInfoContactNumber = ReadValue("ProviderInfoContactNumber", "");
            // The config value is read verbatim, so the literal text {Environment.NewLine} in it
            // is replaced by a real line break, e.g. "A{Environment.NewLine}B" becomes two lines.
            ProviderInfoNotes = ReadValue("ProviderInfoNotes", "").Replace("{Environment.NewLine}", Environment.NewLine);

            RelaxedSuburbCheckClients = ReadValue("RelaxedSuburbCheckClients", "");
            SaveUserDefinedFieldsClients  = ReadValue("SaveUserDefinedFieldsClients", "");

            // Unlike the other flags, this one stays on unless the config turns it off.
            LogPacketFlag = ReadValue("LogPacketFlag", true);
        }

        public string SettingsToString(int indent)
        {
            // GetProperties returns public instance and static properties, including those
            // inherited from AppSettings and the static Instance, in an order reflection does not
            // guarantee.
            PropertyInfo[] properties = GetType().GetProperties();

            // The indent is a count of spaces, not tabs.
            string leadingTabs = new string(' ',indent);

            StringBuilder settings = new StringBuilder();
            foreach (PropertyInfo property in properties) {
                // Null values print as "(null)", e.g. indent 2 with no Configuration set gives "
                // Configuration: (null)".
                object value = property.GetValue(this, null) ?? "(null)";
                settings.AppendLine($"{leadingTabs}{property.Name}: {value.ToString()}");
            }
            return settings.ToString();
        }
    }
}
