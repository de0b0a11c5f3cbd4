/*
 * Shared static helpers: they report the running assembly's version and build date, time work
 * against one shared start tick, flatten exception chains, turn objects into JSON for logs, build
 * provider and contact details from Tools.Settings values, wrap TransCrypt encryption, and write a
 * database command out as readable exec text. The cached version and build date are filled
 * together on the first read of Version, and Start sets the tick that Finish reads.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using SLib.Logger;
using SLib.Security;
using SLib.TDData.Core;
using JalneNia.SoapAPI.LanneRia.GroundRez;

namespace JalneNia.SoapAPI.LanneRia.Tools {
    /// <summary>
    /// Class gathering common routines
    /// </summary>
    public class Common {
        private const TransCrypt.CryptAlgorithmEnum m_CryptAlgorithm = TransCrypt.CryptAlgorithmEnum.Validate;

        public const string PROJECT_NAME = "TE.SoapAPI.LanneRia";

        /// <summary>
        /// Resolves to Tools.Settings, not the generated Properties.Settings, and is taken once
        /// when Common is first used, so BuildProviderInfo reads whatever that instance holds at
        /// call time.
        /// </summary>
        private static readonly Settings m_Settings = Settings.Instance;
        /// <summary>
        /// Inside a static field initializer the current method is the type initializer of Common,
        /// so the logger is keyed to Common.
        /// </summary>
        private static readonly ILogWrapper m_Log = LogWrapperManager.GetLogWrapper(MethodInfo.GetCurrentMethod().DeclaringType);

        #region Get version

        /// <summary>
        /// Version of app
        /// </summary>
        private static Version m_Version;
        /// <summary>
        /// Build date of the running version
        /// </summary>
        private static string m_BuildDate = "No Data";

        private static readonly object m_VersionLocker = new object();

        /// <summary>
        /// Version: just a static getter of the assembly version.  Can be reflected and seen as string via GetVersion()
        /// </summary>
        public static Version Version {
            get {
                if (m_Version != null) {
                    return m_Version;
                }
                // Version and build date are set together here, so m_BuildDate stays "No Data"
                // until some caller has read Version.
                lock (m_VersionLocker) {
                    Assembly assembly;
                    try {
                        // The calling assembly is the one whose code read this property; if that
                        // lookup throws, the assembly holding Common is used instead.
                        assembly = Assembly.GetCallingAssembly();
                    } catch {
                        assembly = Assembly.GetExecutingAssembly();
                    }
                    var version = assembly.GetName().Version;
                    string filePath = assembly.ManifestModule.FullyQualifiedName;
                    // The build date is the module file's last write time, written as day, short
                    // month name, year, a dot, then 24-hour time; an empty module path gives "No
                    // Data".
                    string buildDate = string.IsNullOrEmpty(filePath) ? "No Data" : new FileInfo(filePath).LastWriteTime.ToString("dd MMM yyyy. HH:mm");

                    m_Version = version;
                    m_BuildDate = buildDate;
                }
                return m_Version;
            }
        }

        public static string GetVersion() {
            Version version = Version;
            return $"{version.Major}.{version.Minor}.{version.Build}";
        }

        public static string GetFullVersion() {
            Version version = Version;
            return $"v{version.Major}.{version.Minor}.{version.Build} Rev.{version.Revision} ( {m_BuildDate} )";
        }

        public static int GetRevision() {
            return Version.Revision;
        }
        #endregion // Get version

        #region Stopwatch calculation
        /// <summary>
        /// One start tick for all callers, so each Finish measures from the most recent Start made
        /// anywhere in the process.
        /// </summary>
        private static double m_Start;
        public static void Start() {
            // Environment.TickCount counts milliseconds, so Finish returns durations in
            // milliseconds.
            m_Start = Environment.TickCount;
        }

        public static void Start(string text) {
            m_Start = Environment.TickCount;
        }

        public static void Start(string text, ILogWrapper log) {
            // With no logger this falls back to the plain overload; with one, the tick is taken
            // after the debug line so the logging is not counted in the timing.
            if (log == null) {
                Start(text);
            } else {
                log.Debug(text);
            }
            m_Start = Environment.TickCount;
        }

        public static double Finish(string text) {
            double end = Environment.TickCount;
            double duration = end - m_Start;
            return duration;
        }

        public static double Finish(string text, ILogWrapper log) {
            if (log == null) {
                return Finish(text);
            }
            double end = Environment.TickCount;
            double duration = end - m_Start;
            // The log shows seconds while the return value stays in milliseconds, e.g. a 1500 ms
            // span logs "text 1.5 s" and returns 1500.
            log?.DebugFormat("{0} {1} s", text, duration / 1000.0);
            return duration;
        }
        #endregion

        /// <summary>
        /// Returns full exception messages coming from new .NET message output model
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static string GetFullExceptionMessages(Exception ex) {
            // Walks the InnerException chain recursively, joining messages with ": ", so outer "A"
            // over inner "B" gives "A: B"; ex itself must not be null.
            if (ex.InnerException == null) {
                return ex.Message;
            }
            return ex.Message + ": " + GetFullExceptionMessages(ex.InnerException);
        }

        public static string GetNumbers(string input) {
            // Keeps only characters that char.IsDigit accepts, e.g. "+61 (3) 9000" gives
            // "6139000"; input must not be null.
            return new string(input.Where(c => char.IsDigit(c)).ToArray());
        }

        /// <summary>
        /// Converts a class object to the json string
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string ConvertClassToJson(object obj) {
            try {
                return JsonConvert.SerializeObject(obj, Formatting.Indented);
            } catch (Exception e) {
                return "Unable to serialize class: " + e.Message;
            }
        }

        public static ProviderInfo BuildProviderInfo(string providerID, int bookingPlatformId, int fulfillmentProviderId) {
            // ProviderInfoName fills both BookingPartnerName and ProviderName, and a new contact
            // address is built on every call.
            return new ProviderInfo() {
                ProviderID = providerID,
                BookingPartnerName = m_Settings.ProviderInfoName,
                ContactAddress = BuildContactAddress(),
                EMail = m_Settings.ProviderInfoContactEmail,
                Notes = m_Settings.ProviderInfoNotes,
                Phone = m_Settings.ProviderInfoContactNumber,
                ProviderName = m_Settings.ProviderInfoName,
                BookingPlatformId = bookingPlatformId,
                AirportPickupNote = m_Settings.ProviderInfoAirportPickupNotes,
                FulfillmentProviderId = fulfillmentProviderId,
            };
        }

        public static Address BuildContactAddress() {
            return new Address() {
                AddressType = AddressType.Address,
                Street = "12 Sample Road",
                Town = "Exampleville",
                County = "VIC",
                PostalCode = "3000",
                Country = "Australia",
            };
        }

        public static string Encrypt(string plainText) {
            return TransCrypt.Encrypt(plainText, m_CryptAlgorithm, crypter: "JalneNia");
        }

        public static string Decrypt(string plainText) {
            // Null or empty input is returned unchanged and never reaches TransCrypt; Encrypt has
            // no such check.
            if (!string.IsNullOrEmpty(plainText)) {
                plainText = TransCrypt.Decrypt(plainText, m_CryptAlgorithm, crypter: "JalneNia");
            }
            return plainText;
        }

        public static string BuildSQLExec(ITDCommand cmd) {
            char seperator = ' ';
            // DBObjectName is used only when CommandText is blank.
            string txt = string.Format("exec " + (string.IsNullOrWhiteSpace(cmd.CommandText) ? cmd.DBObjectName.ToString() : cmd.CommandText) + Environment.NewLine);
            foreach (TDDataParameter param in cmd.Parameters) {
                // Quotes wrap only non-null string and date values; numbers, booleans and nulls
                // are written bare.
                string instruction = param.Value != null && param.Value != DBNull.Value && (param.DbType == DbType.AnsiString || param.DbType == DbType.AnsiStringFixedLength || param.DbType == DbType.StringFixedLength || param.DbType == DbType.String || param.DbType == DbType.DateTime || param.DbType == DbType.DateTime2 || param.DbType == DbType.Date) ? "'" : "";
                string valueText = string.Empty;
                if (param.Value == null || param.Value == DBNull.Value) {
                    valueText = "null";
                } else if (param.DbType == DbType.DateTime || param.DbType == DbType.DateTime2) {
                    // Date-times are written without fractional seconds, while a Date parameter
                    // keeps only the day.
                    valueText = ((DateTime)param.Value).ToString("yyyy-MM-ddTHH:mm:ss");

                } else if (param.DbType == DbType.Date) {
                    valueText = ((DateTime)param.Value).ToString("yyyy-MM-dd");

                } else if (param.DbType == DbType.Boolean) {
                    valueText = (bool)param.Value ? "1" : "0";
                } else {
                    valueText = param.Value.ToString();
                }
                // The first parameter is preceded by a space and later ones by a comma, so @Id=5
                // and @Name="Bob" on usp_X give the lines "exec usp_X", "  @Id = 5" and ", @Name =
                // 'Bob'".
                txt += $"{seperator} {param.ParameterName} = {instruction}{valueText}{instruction}{Environment.NewLine}";
                seperator = ',';

            }
            return txt;
        }
    }
}
