/*
 * Loads configuration parameters and reference tables from the database into memory and serves
 * them to the SOAP API. The constructor sets process-wide network defaults, creates the database
 * access object and calls ReadMaintenanceTables, which fills each cached list that is still null
 * inside one transaction. The parameter list is loaded before the other tables, and the settings
 * properties parse their values from it on first read and keep them in nullable backing fields.
 * GetSuburb resolves a free-text location against the cached state, suburb, port and mapping lists
 * through a series of fallbacks.
 */
namespace JalneNia.SoapAPI.LanneRia.Database
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Net;
    using System.Threading;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using Newtonsoft.Json;
    using SLib;
    using SLib.Logger;
    using SLib.TDData.Core;
    using JalneNia.CommonClasses;
    using JalneNia.DatabaseProvider;
    using JalneNia.SoapAPI.LanneRia.Tools;

    public partial class DataProvider : IDisposable
    {
        private readonly Settings m_Settings = Settings.Instance;
        private Thread m_HereMapDNSThread;
        private Thread m_DistanceDNSThread;
        private readonly DataBaseAccess m_DB;
        /// <summary>
        /// Id of the login named by Settings.DatabaseUserToSave, looked up only while it is still
        /// null.
        /// </summary>
        private long? _UserIDToSave;
        /// <summary>
        /// Backing fields for the email settings; null means not yet read, so a parameter that is
        /// absent is searched for again on every read.
        /// </summary>
        private string m_EmailLogin;
        private string m_EmailPassword;
        private string m_EmailSMTP;
        private int? m_EmailEnablePort;
        private string m_EmailSenderName;
        private string m_EmailSenderAddress;
        private bool? m_EmailEnableSSL;
        /// <summary>
        /// Holds only active parameters; every settings property below searches this list, so it
        /// must be loaded before any of them is read.
        /// </summary>
        private List<Parameters> _ParametersList;
        private string _DistanceApiUrl;
        private DateTime? _DistanceAPIInitialDate;
        private string _TollApiUrl;
        private bool? _CCAPIIsLive;
        private string[] _ApprovedCodes;
        private string _TollApiKey;
        private int? _MinimumHourlyDuration;
        private TDList<VehicleType> _VehicleTypeList;
        private List<BookingStatus> _BookingStatusList;
        private List<Suburb> _SuburbList;
        private List<State> _StateList;
        private List<Country> _CountryList;
        private List<Facility> _FacilityList;
        private List<FacilityParking> _FacilityParkingList;
        private List<Flight> _FlightList;
        private List<Port> _PortList;
        private List<BrandPort> _BrandPortList;
        private List<Supplier> _SupplierList;
        private List<CreditCardType> _CreditCardType;
        private List<Mapping> _MappingList;
        private List<Sundry> _SundryList;
        private Timer m_HereTimer;

        /// <summary>
        /// Network defaults are process wide and set before any outbound calls. A DNS refresh
        /// timeout of Timeout.Infinite keeps cached lookups indefinitely, and the 100-Continue handshake and the
        /// default proxy are turned off.
        /// </summary>
        public DataProvider()
        {
            // Set managed DNS flushing
            ServicePointManager.DnsRefreshTimeout = Timeout.Infinite;

            // Disable 100-Continue responses
            ServicePointManager.Expect100Continue = false;

            // Set no proxy
            WebRequest.DefaultWebProxy = null;

            // Initialise database connections
            _Log.Debug("DatabaseProvider");
            // The database access object must exist before ReadMaintenanceTables, which opens its
            // transaction through it.
            this.m_DB = new DataBaseAccess(Settings.Instance);

            // Runs before the HereMap check is set up, so the parameter and reference lists are
            // already in memory by then.
            this.ReadMaintenanceTables();

            // Setup HereMap recheck frequency
            if (this.m_Settings.HereMapCheckFrequency > 0)
            {
                // A frequency of zero or less skips the periodic check entirely.
                this.SetupHereMapCheck();
            }
        }

        public static DataProvider Instance
        {
            get
            {
                // The first caller creates the instance inside the lock, so concurrent first
                // callers share one object; construction, including all table loading, happens
                // while the lock is held.
                lock (instanceLock)
                {
                    if (m_Instance == null)
                    {
                        m_Instance = new DataProvider();
                    }
                }

                return m_Instance;
            }
        }

        public void Dispose()
        {
            // The timer is disposed first, then each background thread is aborted and joined; the
            // null-conditional calls cover threads that were never created.
            this.m_HereTimer?.Dispose();

            this.m_HereMapDNSThread?.Abort();
            this.m_HereMapDNSThread?.Join();

            this.m_DistanceDNSThread?.Abort();
            this.m_DistanceDNSThread?.Join();
        }

        public string EmailLogin
        {
            // Exact, case-sensitive name match; the found value is cached, and a missing parameter
            // yields null.
            get { return this.m_EmailLogin ?? (this.m_EmailLogin = this._ParametersList.FirstOrDefault(x => x.Name == "BOOKING.EMAILSUPPLIERLOGIN")?.Value); }
        }

        public string EmailPassword
        {
            get { return this.m_EmailPassword ?? (this.m_EmailPassword = this._ParametersList.FirstOrDefault(x => x.Name == "BOOKING.EMAILSUPPLIERPASSWORD")?.Value); }
        }

        public string EmailSMTP
        {
            get { return this.m_EmailSMTP ?? (this.m_EmailSMTP = this._ParametersList.FirstOrDefault(x => x.Name == "BOOKING.EMAILSUPPLIERSMTP")?.Value); }
        }

        public int EmailEnablePort
        {
            // If the parameter is absent, int.Parse receives null and throws; a parsed value is
            // cached in the nullable field.
            get { return this.m_EmailEnablePort ?? (int)(this.m_EmailEnablePort = int.Parse(this._ParametersList.FirstOrDefault(x => x.Name == "BOOKING.EMAILSUPPLIERPORT")?.Value)); }
        }

        public string EmailSenderName
        {
            get { return this.m_EmailSenderName ?? (this.m_EmailSenderName = this._ParametersList.FirstOrDefault(x => x.Name == "BOOKING.SENDERNAME")?.Value); }
        }

        public string EmailSenderAddress
        {
            get { return this.m_EmailSenderAddress ?? (this.m_EmailSenderAddress = this._ParametersList.FirstOrDefault(x => x.Name == "BOOKING.SENDERADDRESS")?.Value); }
        }

        public bool EmailEnableSSL
        {
            // bool.Parse accepts only "true" or "false" in any letter case; an absent or other
            // value throws instead of defaulting.
            get { return this.m_EmailEnableSSL ?? (bool)(this.m_EmailEnableSSL = bool.Parse(this._ParametersList.FirstOrDefault(x => x.Name == "BOOKING.EMAILSUPPLIERUSESSL")?.Value)); }
        }

        private void ReadMaintenanceTables(ITDTransaction tdTransaction = null)
        {
            // When the caller supplies a transaction it owns commit and rollback; otherwise this
            // method opens its own and ends it below.
            ITDTransaction tdTran = tdTransaction ?? this.m_DB.BeginTransaction(true);
            try
            {
                if (this._UserIDToSave == null)
                {
                    // Each table is read only while its field is null, so a repeated call reuses
                    // what is already loaded and only fills gaps.
                    this._UserIDToSave = this.GetUserIdByLogin(this.m_Settings.DatabaseUserToSave, tdTran);
                }

                if (this._ParametersList == null)
                {
                    this._ParametersList = this.ReadParametersList(tdTran);
                }

                // Registered with the shared cache on every call, even when the list was already
                // loaded.
                CommonCache.GetInstance().Add(CachedTableEnum.Parameters, this._ParametersList);

                if (this._VehicleTypeList == null)
                {
                    this._VehicleTypeList = this.ReadVehicleTypeList(tdTran);
                }

                if (this._BookingStatusList == null)
                {
                    this._BookingStatusList = this.ReadBookingStatusList(tdTran);
                }

                if (this._SuburbList == null)
                {
                    this._SuburbList = this.ReadSuburbList(tdTran);
                }

                if (this._StateList == null)
                {
                    this._StateList = this.ReadStateList(tdTran);
                }

                if (this._CountryList == null)
                {
                    this._CountryList = this.ReadCountryList(tdTran);
                }

                if (this._FacilityList == null)
                {
                    this._FacilityList = this.ReadFacilityList(tdTran);
                }

                if (this._FacilityParkingList == null)
                {
                    this._FacilityParkingList = this.ReadFacilityParkingList(tdTran);
                }

                if (this._FlightList == null)
                {
                    this._FlightList = this.ReadFlightList(tdTran);
                }

                if (this._PortList == null)
                {
                    this._PortList = this.ReadPortList(tdTran);
                }

                if (this._BrandPortList == null)
                {
                    this._BrandPortList = this.ReadBrandPortList(tdTran);
                }

                if (this._SupplierList == null)
                {
                    this._SupplierList = this.ReadSupplierList(tdTran);
                }

                if (this._MappingList == null)
                {
                    this._MappingList = this.ReadMappingList(tdTran);
                }

                if (this._CreditCardType == null)
                {
                    this._CreditCardType = this.ReadCreditCardType(tdTran);
                }

                if (this._SundryList == null)
                {
                    this._SundryList = this.ReadSundryList(tdTran);
                }

                if (tdTransaction == null)
                {
                    tdTran.Commit();
                }
            }
            catch (Exception ex)
            {
                // Only a transaction opened here is rolled back; a caller's transaction is left
                // for the caller to end before the exception is rethrown.
                if (tdTransaction == null)
                {
                    tdTran.Rollback();
                }

                _Log.Error(ex);
                throw;
            }
        }

        private List<Parameters> ReadParametersList(ITDTransaction tdTransaction = null)
        {
            ITDTransaction tdTran = tdTransaction ?? this.m_DB.BeginTransaction(true);

            List<Parameters> result = new List<Parameters>();

            // The procedure is called with a null id, so every parameter is fetched and the
            // inactive ones are dropped on return.
            this.m_DB.ExecuteTDCommand(this.m_DB.CreateCommand("ParametersFull_S", string.Empty, tdTran), cmd =>
            {
                this.m_DB.AddParameterWithValue(cmd, "@P_Id", null);
                try
                {
                    result = this.m_DB.DbGetList<Parameters>(cmd);
                }
                catch (Exception ex)
                {
                    // When this read runs inside ReadMaintenanceTables the transaction belongs to
                    // that caller, so no rollback happens here.
                    if (tdTransaction == null)
                    {
                        tdTran.Rollback();
                    }

                    DBManager.LogCommandError(nameof(this.ReadParametersList), ex, cmd, _Log);
                    throw;
                }
            });

            if (tdTransaction == null)
            {
                tdTran.Commit();
            }

            // Filtering happens after the commit, so inactive rows are read from the database but
            // never cached.
            return result.Where(x => x.IsActive).ToList();
        }

        private string DistanceApiUrl
        {
            get { return this._DistanceApiUrl ?? (this._DistanceApiUrl = this._ParametersList.FirstOrDefault(x => x.Name == "BOOKING.DISTANCEAPIURL")?.Value); }
        }

        public DateTime? DistanceAPIInitialDate
        {
            get
            {
                // Unlike the email settings, this name is matched ignoring case; a blank value
                // leaves the field unset.
                if (!this._DistanceAPIInitialDate.HasValue && this._ParametersList.Where(x => x.Name.Equals("BOOKING.DistanceAPIInitialDate", StringComparison.OrdinalIgnoreCase)).FirstOrDefault()?.Value is string initialDateString)
                {
                    if (!string.IsNullOrWhiteSpace(initialDateString))
                    {
                        // The value must match "yyyy-MM-dd HH:mm:ss" exactly or ParseExact throws;
                        // the parsed value has an unspecified DateTimeKind.
                        this._DistanceAPIInitialDate = DateTime.ParseExact(initialDateString, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                    }
                }

                // With no usable parameter the Unix epoch in UTC is returned and cached, so later
                // changes to the parameter are not picked up.
                return this._DistanceAPIInitialDate ?? (this._DistanceAPIInitialDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc));
            }
        }

        private string TollApiUrl
        {
            // The name is built from the section enum, giving the BOOKING section followed by
            // ".TollAPI".
            get { return this._TollApiUrl ?? (this._TollApiUrl = this._ParametersList.FirstOrDefault(x => x.Name.Equals($"{Parameter.Section.BOOKING}.TollAPI", StringComparison.OrdinalIgnoreCase))?.Value); }
            // Assigning a value replaces the cached URL, and assigning null makes the next read
            // look the parameter up again.
            set { this._TollApiUrl = value; }
        }

        private bool CCAPIIsLive
        {
            // True only when the value is exactly "1"; a missing parameter or any other value
            // gives false, which is cached.
            get { return this._CCAPIIsLive ?? (bool)(this._CCAPIIsLive = this._ParametersList.FirstOrDefault(x => x.Name.Equals($"{Parameter.Section.CCAPI}.{CreditCardPaymentRestAPIInfoEnum.IsLive}", StringComparison.OrdinalIgnoreCase))?.Value == "1"); }
        }

        private string[] ApprovedCodes
        {
            // The value is split on '~', so "A1~B2" gives two codes; this match uses the current
            // culture, and a missing parameter returns null without caching.
            get { return this._ApprovedCodes ?? (this._ApprovedCodes = this._ParametersList.FirstOrDefault(x => x.Name.Equals($"{Parameter.Section.CCAPI}.{CreditCardPaymentRestAPIInfoEnum.APIWARNINGCODES}", StringComparison.CurrentCultureIgnoreCase))?.Value?.Split('~')); }
        }

        private string TollApiKey
        {
            get { return this._TollApiKey ?? (this._TollApiKey = this._ParametersList.FirstOrDefault(x => x.Name.Equals($"{Parameter.Section.BOOKING}.APIKEY", StringComparison.OrdinalIgnoreCase))?.Value); }
        }

        private int MinimumHourlyDuration
        {
            get
            {
                try
                {
                    // A missing or non-numeric parameter makes int.Parse throw, and the catch
                    // returns 120.
                    return this._MinimumHourlyDuration ?? (int)(this._MinimumHourlyDuration = int.Parse(this._ParametersList.FirstOrDefault(x => x.Name == "LANNERIA.MINIMUMHOURLYDURATION")?.Value));
                }
                catch
                {
                    // The fallback is not stored, so a missing or bad parameter is looked up and
                    // parsed again on every read.
                    return 120;
                }
            }
        }

        public TDList<VehicleType> VehicleTypeList
        {
            get
            {
                // Returns the list loaded by ReadMaintenanceTables; unlike parameters and suburbs,
                // vehicle types are not filtered by IsActive.
                return this._VehicleTypeList;
            }
        }

        private TDList<VehicleType> ReadVehicleTypeList(ITDTransaction tdTransaction = null)
        {
            ITDTransaction tdTran = tdTransaction ?? this.m_DB.BeginTransaction(true);

            TDList<VehicleType> result = new TDList<VehicleType>();

            this.m_DB.ExecuteTDCommand(this.m_DB.CreateCommand("VehicleTypeFull_S", string.Empty, tdTran), cmd =>
            {
                this.m_DB.AddParameterWithValue(cmd, "P_Id", null);
                try
                {
                    result = this.m_DB.DbGetTDList<VehicleType>(cmd);
                }
                catch (Exception ex)
                {
                    if (tdTransaction == null)
                    {
                        tdTran.Rollback();
                    }

                    DBManager.LogCommandError(nameof(this.ReadVehicleTypeList), ex, cmd, _Log);
                    throw;
                }
            });

            if (tdTransaction == null)
            {
                tdTran.Commit();
            }

            return result;
        }

        private List<BookingStatus> ReadBookingStatusList(ITDTransaction tdTransaction = null)
        {
            ITDTransaction tdTran = tdTransaction ?? this.m_DB.BeginTransaction(true);

            List<BookingStatus> result = new List<BookingStatus>();

            this.m_DB.ExecuteTDCommand(this.m_DB.CreateCommand("BookingStatusFull_S", string.Empty, tdTran), cmd =>
            {
                this.m_DB.AddParameterWithValue(cmd, "P_Id", null);
                try
                {
                    // Every status row is kept, including inactive ones.
                    result = this.m_DB.DbGetList<BookingStatus>(cmd);
                }
                catch (Exception ex)
                {
                    if (tdTransaction == null)
                    {
                        tdTran.Rollback();
                    }

                    DBManager.LogCommandError(nameof(this.ReadBookingStatusList), ex, cmd, _Log);
                    throw;
                }
            });

            if (tdTransaction == null)
            {
                tdTran.Commit();
            }

            return result;
        }

        private List<Suburb> ReadSuburbList(ITDTransaction tdTransaction = null)
        {
            ITDTransaction tdTran = tdTransaction ?? this.m_DB.BeginTransaction(true);

            List<Suburb> result = new List<Suburb>();

            this.m_DB.ExecuteTDCommand(this.m_DB.CreateCommand("Suburb_S", string.Empty, tdTran), cmd =>
            {
                // All three filters are null, so every suburb is fetched; only active ones are
                // kept on return.
                this.m_DB.AddParameterWithValue(cmd, "P_Id", null);
                this.m_DB.AddParameterWithValue(cmd, "P_RefState", null);
                this.m_DB.AddParameterWithValue(cmd, "P_UpdatedOn", null);
                try
                {
                    result = this.m_DB.DbGetList<Suburb>(cmd);
                }
                catch (Exception ex)
                {
                    if (tdTransaction == null)
                    {
                        tdTran.Rollback();
                    }

                    DBManager.LogCommandError(nameof(this.ReadSuburbList), ex, cmd, _Log);
                    throw;
                }
            });

            if (tdTransaction == null)
            {
                tdTran.Commit();
            }

            return result.Where(x => x.IsActive).ToList();
        }
        
        public Suburb GetAsDirectedSuburb(long? refState)
        {
            // Returns the first active suburb in the given state whose description is "as
            // directed", ignoring case; a null refState matches only suburbs whose RefState is
            // also null.
            return this._SuburbList.Where(x => x.RefState == refState && x.Description.Equals("as directed", StringComparison.OrdinalIgnoreCase) && x.IsActive).FirstOrDefault();
        }

        public Suburb GetSuburb(string postCode, string suburb, string stateName, string clientCode)
        {
            // If state is present we can use it to shortlist the suburb

            State state = this._StateList.Where(x => (stateName is not null) && (x.Code.Equals(stateName, StringComparison.OrdinalIgnoreCase) || x.Description.Equals(stateName, StringComparison.OrdinalIgnoreCase)) && x.IsActive).FirstOrDefault();

            // First pass: when the state name matched an active state by code or description,
            // suburbs in other states are rejected; the suburb needs a non-empty postcode that
            // equals the one given, or any postcode if none is given, plus a name equal to the one
            // given ignoring case, and must be active.
            var result = this._SuburbList.Where(x =>
            {
                if (state is not null && state.Id is not null)
                {
                    if (x.RefState != state.Id)
                    {
                        return false;
                    }
                }

                if (!string.IsNullOrEmpty(x.PostCode) && (string.IsNullOrEmpty(postCode) || x.PostCode.Equals(postCode, StringComparison.OrdinalIgnoreCase)) && x.Description.Equals(suburb, StringComparison.OrdinalIgnoreCase))
                {
                    return x.IsActive;
                }

                return false;
            }).FirstOrDefault();

            if (result is null)
            {
                // Second pass: the name is looked up in the mapping table and the suburb with the
                // mapped id is taken, without any state or IsActive check.
                long? refSuburbMapping = this.GetMappingRefSuburb(suburb);

                result = this._SuburbList.Where(x => x.Id == refSuburbMapping).FirstOrDefault();
            }

            // To resolve the Port and Suburb conflict for the same location on every Confirm and UPdate booking request.
            if (result == null && !string.IsNullOrEmpty(suburb) && this._PortList.Count(x => x.Description.Equals(suburb, StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(x.PostCode)) > 0)
            {
                // Third pass, only when the name matches a port that has a postcode: suburbs are
                // picked by exact, case-sensitive postcode alone, and one is used only if exactly
                // one matches, because several matches would be ambiguous.
                List<Suburb> filtered = this._SuburbList.Where(x => x.PostCode == postCode).ToList();

                if (filtered.Count == 1)
                {
                    result = filtered.FirstOrDefault();
                }
            }

            // To resolve the suburb not found for the given postcode for specific client.
            if (result == null && (this.m_Settings.RelaxedSuburbCheckClients?.Contains("~" + clientCode + "~") ?? false))
            {
                // Fourth pass for listed clients: the setting is a '~'-delimited list, so "~A~B~"
                // admits client "B". The postcode is ignored and an active suburb with the given
                // name, within the matched state if there is one, is accepted.
                result = this._SuburbList.Where(x =>
                {
                    if (state is not null && state.Id is not null)
                    {
                        if (x.RefState == state.Id)
                        {
                            if (x.Description.Equals(suburb, StringComparison.OrdinalIgnoreCase))
                            {
                                return x.IsActive;
                            }
                        }
                    }
                    else
                    {
                        if (x.Description.Equals(suburb, StringComparison.OrdinalIgnoreCase))
                        {
                            return x.IsActive;
                        }
                    }
                    return false;
                }).FirstOrDefault();
            }

            // Null when no pass finds a suburb.
            return result;
        }
    }
}
