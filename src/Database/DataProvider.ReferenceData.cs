/*
 * Loads reference data through named stored procedures and answers lookups from in-memory lists
 * held by this class. The Read methods all follow one pattern: join the caller's transaction or
 * open their own, fill a list inside the ExecuteTDCommand callback, then keep only active rows for
 * some entity types. The Get methods are linear LINQ scans that return the first match or null.
 * The flight-based facility lookup chains a port, flight and facility search, then two mapping-key
 * fallbacks.
 */
using Newtonsoft.Json;
using SLib.Logger;
using SLib.TDData.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using JalneNia.CommonClasses;
using JalneNia.DatabaseProvider;

namespace JalneNia.SoapAPI.LanneRia.Database
{
    public partial class DataProvider : IDisposable
    {
        #region Suburb

        /// <summary>
        /// A null Id becomes -1 before comparing, so a null argument finds a suburb only if one has
        /// Id -1; otherwise the result is null.
        /// </summary>
        public Suburb GetSuburb(long? Id)
        {
            return _SuburbList.Where(x => x.Id == Id.GetValueOrDefault(-1)).FirstOrDefault();
        }

        #endregion Suburb

        #region State
        /// <summary>
        /// Loads every state row; P_Id is sent as null, and no IsActive filter is applied to the
        /// result.
        /// </summary>
        private List<State> ReadStateList(ITDTransaction tdTransaction = null)
        {
            // Ownership rule: when the caller passes a transaction, this method neither commits
            // nor rolls it back; only a transaction it began itself is ended here.
            var tdTran = tdTransaction ?? m_DB.BeginTransaction(true);
            var retVal = new List<State>();
            m_DB.ExecuteTDCommand(m_DB.CreateCommand("StateFull_S", string.Empty, tdTran),
                cmd =>
                {
                    m_DB.AddParameterWithValue(cmd, "P_Id", null);

                    try
                    {
                        // retVal is captured by the lambda, so the list assigned here is the one
                        // returned; it stays the empty list from above if the query never assigns
                        // it.
                        retVal = m_DB.DbGetList<State>(cmd);
                    }
                    catch (Exception lEx)
                    {
                        // Rollback happens only for a self-opened transaction, so a shared caller
                        // transaction is left for the caller to end.
                        if (tdTransaction == null)
                            tdTran.Rollback();
                        DBManager.LogCommandError("ReadStateList", lEx, cmd, _Log);
                        // The rethrow keeps the failure visible to the caller after logging
                        // instead of returning a partial or empty list.
                        throw;
                    }
                });

            // Commit is reached only if the callback did not throw out of ExecuteTDCommand.
            if (tdTransaction == null)
                tdTran.Commit();

            return retVal;
        }
        public State GetState(long? Id)
        {
            // Compares the nullable Id directly, unlike GetSuburb, which substitutes -1 for null.
            return _StateList.Where(x => x.Id == Id).FirstOrDefault();
        }
        #endregion State

        #region Country
        private List<Country> ReadCountryList(ITDTransaction tdTransaction = null)
        {
            var tdTran = tdTransaction ?? m_DB.BeginTransaction(true);
            var retVal = new List<Country>();
            m_DB.ExecuteTDCommand(m_DB.CreateCommand("CountryFull_S", string.Empty, tdTran),
                cmd =>
                {
                    m_DB.AddParameterWithValue(cmd, "P_Id", null);

                    try
                    {
                        retVal = m_DB.DbGetList<Country>(cmd);
                    }
                    catch (Exception lEx)
                    {
                        if (tdTransaction == null)
                            tdTran.Rollback();
                        DBManager.LogCommandError("ReadCountryList", lEx, cmd, _Log);
                        throw;
                    }
                });

            if (tdTransaction == null)
                tdTran.Commit();

            // Inactive countries are dropped here, so lookups against this result never see them.
            return retVal.Where(x => x.IsActive).ToList();
        }
        public Country GetCountry(long? Id)
        {
            return _CountryList.Where(x => x.Id == Id).FirstOrDefault();
        }
        #endregion Country

        #region Facility
        /// <summary>
        /// Sends both P_Id and P_UpdatedOn as null, then keeps only active facilities.
        /// </summary>
        private List<Facility> ReadFacilityList(ITDTransaction tdTransaction = null)
        {
            var tdTran = tdTransaction ?? m_DB.BeginTransaction(true);
            var retVal = new List<Facility>();
            m_DB.ExecuteTDCommand(m_DB.CreateCommand("FacilityFull_S", string.Empty, tdTran),
                cmd =>
                {
                    m_DB.AddParameterWithValue(cmd, "P_Id", null);
                    m_DB.AddParameterWithValue(cmd, "P_UpdatedOn", null);

                    try
                    {
                        retVal = m_DB.DbGetList<Facility>(cmd);
                    }
                    catch (Exception lEx)
                    {
                        if (tdTransaction == null)
                            tdTran.Rollback();
                        DBManager.LogCommandError("ReadFacilityList", lEx, cmd, _Log);
                        throw;
                    }
                });

            if (tdTransaction == null)
                tdTran.Commit();

            return retVal.Where(x => x.IsActive).ToList();
        }
        /// <summary>
        /// Both a suburb and a non-empty description are required; otherwise null is returned
        /// without searching. The description match ignores case, and inactive facilities are
        /// skipped.
        /// </summary>
        public Facility GetFacility(long? refSuburb, string description)
        {
            if (refSuburb.HasValue && !string.IsNullOrEmpty(description))
                return _FacilityList.Where(x => x.RefSuburb == refSuburb && x.Description.Equals(description, StringComparison.OrdinalIgnoreCase) && x.IsActive).FirstOrDefault();
            return null;
        }

        /// <summary>
        /// Resolves a facility from a flight in three tiers: the flight list at the port, then a
        /// mapping keyed on airport, domestic flag and carrier, then a mapping keyed on airport and
        /// domestic flag only. The first tier that yields a facility wins.
        /// </summary>
        public Facility GetFacility(string iata, string carrierCode, string carrierNumber, bool isDomestic)
        {
            Port port = null;
            // BNE and OOL both resolve to the port with code SEQ; every other code is looked up as
            // given, and an unknown or inactive code leaves port null so the flight search is
            // skipped.
            if (iata == "BNE" || iata == "OOL")
                port = _PortList.Where(x => x.Code == "SEQ" && x.IsActive).FirstOrDefault();
            else
                port = _PortList.Where(x => x.Code == iata && x.IsActive).FirstOrDefault();
            // Example: carrierCode "QF" and carrierNumber "123" give "QF123". If either part is
            // null or empty, flightNo is empty and only the mapping fallbacks are tried.
            var flightNo = (!string.IsNullOrEmpty(carrierCode) && !string.IsNullOrEmpty(carrierNumber)) ? string.Format("{0}{1}", carrierCode, carrierNumber).Trim() : string.Empty;
            Facility retVal = null;

            if (port != null && !string.IsNullOrEmpty(flightNo))
            {
                var flight = _FlightList.Where(x => x.RefPort == port.Id && x.FlightNo.Equals(flightNo, StringComparison.OrdinalIgnoreCase) && x.IsActive).FirstOrDefault();
                // A matching flight with no RefFacility counts as no result, so the mapping
                // fallbacks still run.
                retVal = (flight == null || flight.RefFacility == null)
                    ? null
                    : _FacilityList.Where(x => x.Id == flight.RefFacility).FirstOrDefault();
            }

            // The key uses the original iata, not SEQ. Example: OOL, domestic, carrier QF gives
            // "OOL-DOM-QF". An empty carrierCode yields "OOL-DOM-" with a trailing hyphen.
            if (retVal == null)
                retVal = GetMappingFacility(string.Format("{0}-{1}-{2}", iata, isDomestic ? "DOM" : "INT", carrierCode));

            // Broader fallback without the carrier, for example "OOL-DOM" or "BNE-INT"; null is
            // returned if this also finds nothing.
            if (retVal == null)
                retVal = GetMappingFacility(string.Format("{0}-{1}", iata, isDomestic ? "DOM" : "INT"));
            return retVal;
        }
        /// <summary>
        /// Matches Id exactly, with no IsActive check in the lookup itself.
        /// </summary>
        public Facility GetFacility(long? Id)
        {
            return _FacilityList.Where(x => x.Id == Id).FirstOrDefault();
        }
        #endregion Facility

        #region FacilityParking
        /// <summary>
        /// P_Id and P_RefFacility are sent as null; the result is returned without an IsActive
        /// filter.
        /// </summary>
        private List<FacilityParking> ReadFacilityParkingList(ITDTransaction tdTransaction = null)
        {
            var tdTran = tdTransaction ?? m_DB.BeginTransaction(true);
            var retVal = new List<FacilityParking>();
            m_DB.ExecuteTDCommand(m_DB.CreateCommand("FacilityParking_S", string.Empty, tdTran),
                cmd =>
                {
                    m_DB.AddParameterWithValue(cmd, "P_Id", null);
                    m_DB.AddParameterWithValue(cmd, "P_RefFacility", null);

                    try
                    {
                        retVal = m_DB.DbGetList<FacilityParking>(cmd);
                    }
                    catch (Exception lEx)
                    {
                        if (tdTransaction == null)
                            tdTran.Rollback();
                        DBManager.LogCommandError("ReadFacilityParkingList", lEx, cmd, _Log);
                        throw;
                    }
                });

            if (tdTransaction == null)
                tdTran.Commit();

            return retVal;
        }

        /// <summary>
        /// Both keys must match exactly, and null matches only rows whose field is also null. The
        /// first row found is returned when duplicates exist.
        /// </summary>
        public FacilityParking GetFacilityParking(long? refFacility, long? refVehicleType)
        {
            return _FacilityParkingList.Where(x => x.RefFacility == refFacility && x.RefVehicleType == refVehicleType).FirstOrDefault();
        }
        #endregion FacilityParking

        #region Flight
        /// <summary>
        /// Loads flights with P_Id and P_UpdatedOn as null and keeps active rows; the flight-based
        /// GetFacility scans this data by port and flight number.
        /// </summary>
        private List<Flight> ReadFlightList(ITDTransaction tdTransaction = null)
        {
            var tdTran = tdTransaction ?? m_DB.BeginTransaction(true);
            var retVal = new List<Flight>();
            m_DB.ExecuteTDCommand(m_DB.CreateCommand("FlightFull_S", string.Empty, tdTran),
                cmd =>
                {
                    m_DB.AddParameterWithValue(cmd, "P_Id", null);
                    m_DB.AddParameterWithValue(cmd, "P_UpdatedOn", null);

                    try
                    {
                        retVal = m_DB.DbGetList<Flight>(cmd);
                    }
                    catch (Exception lEx)
                    {
                        if (tdTransaction == null)
                            tdTran.Rollback();
                        DBManager.LogCommandError("ReadFlightList", lEx, cmd, _Log);
                        throw;
                    }
                });

            if (tdTransaction == null)
                tdTran.Commit();

            return retVal.Where(x => x.IsActive).ToList();
        }
        #endregion Flight

        #region Port
        private List<Port> ReadPortList(ITDTransaction tdTransaction = null)
        {
            var tdTran = tdTransaction ?? m_DB.BeginTransaction(true);
            var retVal = new List<Port>();
            m_DB.ExecuteTDCommand(m_DB.CreateCommand("PortFull_S", string.Empty, tdTran),
                cmd =>
                {
                    m_DB.AddParameterWithValue(cmd, "P_Id", null);

                    try
                    {
                        retVal = m_DB.DbGetList<Port>(cmd);
                    }
                    catch (Exception lEx)
                    {
                        if (tdTransaction == null)
                            tdTran.Rollback();
                        DBManager.LogCommandError("ReadPortList", lEx, cmd, _Log);
                        throw;
                    }
                });

            if (tdTransaction == null)
                tdTran.Commit();

            // Inactive ports are removed here, and GetFacility also checks IsActive when picking a
            // port by code.
            return retVal.Where(x => x.IsActive).ToList();
        }
        /// <summary>
        /// Exact Id match; returns null when no port matches.
        /// </summary>
        public Port GetPort(long? Id)
        {
            return _PortList.Where(x => x.Id == Id).FirstOrDefault();
        }

        #endregion Port

        #region BrandPort
        /// <summary>
        /// Same load pattern as the other lists, keeping only active brand ports.
        /// </summary>
        private List<BrandPort> ReadBrandPortList(ITDTransaction tdTransaction = null)
        {
            var tdTran = tdTransaction ?? m_DB.BeginTransaction(true);
            var retVal = new List<BrandPort>();
            m_DB.ExecuteTDCommand(m_DB.CreateCommand("BrandPortFull_S", string.Empty, tdTran),
                cmd =>
                {
                    m_DB.AddParameterWithValue(cmd, "P_Id", null);

                    try
                    {
                        retVal = m_DB.DbGetList<BrandPort>(cmd);
                    }
                    catch (Exception lEx)
                    {
                        if (tdTransaction == null)
                            tdTran.Rollback();
                        DBManager.LogCommandError("ReadBrandPortList", lEx, cmd, _Log);
                        throw;
                    }
                });

            if (tdTransaction == null)
                tdTran.Commit();

            return retVal.Where(x => x.IsActive).ToList();
        }
        /// <summary>
        /// Private Id lookup over the brand port list; returns null on no match.
        /// </summary>
        private BrandPort GetBrandPort(long? Id)
        {
            return _BrandPortList.Where(x => x.Id == Id).FirstOrDefault();
        }

        #endregion BrandPort

        #region Supplier
        /// <summary>
        /// Sends P_Id, P_PortId and P_UpdatedOn as null, then drops inactive suppliers.
        /// </summary>
        private List<Supplier> ReadSupplierList(ITDTransaction tdTransaction = null)
        {
            var tdTran = tdTransaction ?? m_DB.BeginTransaction(true);
            var retVal = new List<Supplier>();
            m_DB.ExecuteTDCommand(m_DB.CreateCommand("Supplier_S", string.Empty, tdTran),
                cmd =>
                {
                    m_DB.AddParameterWithValue(cmd, "P_Id", null);
                    m_DB.AddParameterWithValue(cmd, "P_PortId", null);
                    m_DB.AddParameterWithValue(cmd, "P_UpdatedOn", null);

                    try
                    {
                        retVal = m_DB.DbGetList<Supplier>(cmd);
                    }
                    catch (Exception lEx)
                    {
                        if (tdTransaction == null)
                            tdTran.Rollback();
                        DBManager.LogCommandError("ReadSupplierList", lEx, cmd, _Log);
                        throw;
                    }
                });

            if (tdTransaction == null)
                tdTran.Commit();

            return retVal.Where(x => x.IsActive).ToList();
        }

        /// <summary>
        /// Always returns a new list, possibly empty, never null. Example: refVehicleType 7 matches
        /// "~3~7~" but not "~17~". An ID at the very start or end matches only when the stored text
        /// also begins or ends with "~".
        /// </summary>
        public List<Supplier> GetSupplier(long? refPort, long? refVehicleType, bool isAustralia)
        {
            // The vehicle type is matched as a whole "~"-delimited entry of the ID list.
            // refVehicleType.Value throws when refVehicleType is null on this path.
            if (isAustralia)
                return _SupplierList.Where(s => s.RefPort == refPort && !string.IsNullOrEmpty(s.VehicleTypeDelimitedIDs) && s.VehicleTypeDelimitedIDs.Contains($"~{refVehicleType.Value.ToString()}~")).ToList();
            // The port is ignored here, and every international supplier is considered. With a
            // null refVehicleType the search text is "~~", which matches no list as written.
            return _SupplierList.Where(s => s.IsInternational && !string.IsNullOrEmpty(s.VehicleTypeDelimitedIDs) && s.VehicleTypeDelimitedIDs.Contains($"~{refVehicleType.ToString()}~")).ToList();
        }

        #endregion Supplier

        #region CreditCardType
        /// <summary>
        /// Loads credit card types with P_Id null and returns them unfiltered, including any
        /// inactive rows.
        /// </summary>
        private List<CreditCardType> ReadCreditCardType(ITDTransaction tdTransaction = null)
        {
            var tdTran = tdTransaction ?? m_DB.BeginTransaction(true);
            var retVal = new List<CreditCardType>();
            m_DB.ExecuteTDCommand(m_DB.CreateCommand("CreditCardTypeFull_S", string.Empty, tdTran),
                cmd =>
                {
                    m_DB.AddParameterWithValue(cmd, "P_Id", null);

                    try
                    {
                        retVal = m_DB.DbGetList<CreditCardType>(cmd);
                    }
                    catch (Exception lEx)
                    {
                        if (tdTransaction == null)
                            tdTran.Rollback();
                        DBManager.LogCommandError("ReadCreditCardType", lEx, cmd, _Log);
                        throw;
                    }
                });

            if (tdTransaction == null)
                tdTran.Commit();

            return retVal;
        }

        /// <summary>
        /// Returns the cached list instance itself rather than a copy, so a caller that adds or
        /// removes items changes what later calls see.
        /// </summary>
        private List<CreditCardType> GetCreditCardType()
        {
            return _CreditCardType;
        }

        #endregion CreditCardType

        #region Mapping
        /// <summary>
        /// Loads every mapping row unfiltered; GetMapping applies the DontMap and IsActive rules at
        /// lookup time instead.
        /// </summary>
        private List<Mapping> ReadMappingList(ITDTransaction tdTransaction = null)
        {
            var tdTran = tdTransaction ?? m_DB.BeginTransaction(true);
            var retVal = new List<Mapping>();
            m_DB.ExecuteTDCommand(m_DB.CreateCommand("MappingFull_S", string.Empty, tdTran),
                cmd =>
                {
                    m_DB.AddParameterWithValue(cmd, "P_Id", null);
                    try
                    {
                        retVal = m_DB.DbGetList<Mapping>(cmd);
                    }
                    catch (Exception lEx)
                    {
                        if (tdTransaction == null)
                            tdTran.Rollback();
                        DBManager.LogCommandError("ReadMappingList", lEx, cmd, _Log);
                        throw;
                    }
                });

            if (tdTransaction == null)
                tdTran.Commit();

            return retVal;
        }
        /// <summary>
        /// Translates an external code to an internal ID for one mapping type. A null externalRef,
        /// no match, or only excluded matches all return null.
        /// </summary>
        private long? GetMapping(MappingType mappingType, string externalRef)
        {
            if (externalRef != null)
            {
                // The enum is compared as its long value, and ExternalRef uses ordinal,
                // case-sensitive equality. Rows flagged DontMap are skipped, and the first
                // qualifying row wins when several match.
                var mapping = _MappingList.Where(x => x.RefMappingType == (long)mappingType && x.ExternalRef == externalRef && !x.DontMap && x.IsActive).FirstOrDefault();
                if (mapping != null)
                    return mapping.InternalRef;
            }
            return null;
        }
        #endregion Mapping
    }
}
