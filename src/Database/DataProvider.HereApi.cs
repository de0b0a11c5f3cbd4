/*
 * Warms up and times the toll and distance services, checks a client setting, maps booking point
 * models and saves a booking's tokenised card. The two timer callbacks share m_HereTimer: each one
 * first disables it, does a single timed call (a DNS lookup or a sample toll request), logs the
 * elapsed seconds and rearms the timer in finally from HereMapCheckFrequency. The ThreadStart
 * helpers run DNS lookups of TollApiUrl and DistanceApiUrl on their own threads. They use
 * m_HereMapDNSThread and m_DistanceDNSThread as a guard that the lookup clears when it ends.
 * SaveCreditCard writes the card through a stored procedure inside the caller's transaction or one
 * it starts itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Threading;
using Newtonsoft.Json;
using SLib;
using SLib.Logger;
using SLib.TDData.Core;
using JalneNia.CommonClasses;
using JalneNia.CommonClasses.Proxy;
using JalneNia.DatabaseProvider;
using JalneNia.SoapAPI.LanneRia.Database.Model;
using JalneNia.SoapAPI.LanneRia.GroundRez;
using JalneNia.SoapAPI.LanneRia.Tools;


namespace JalneNia.SoapAPI.LanneRia.Database
{
    /// <summary>
    /// Used as data provider for this project.
    /// </summary>
    public partial class DataProvider : IDisposable
    {
        /// <summary>
        /// Raw log.
        /// </summary>
        private static readonly ILogWrapper _Log = LogWrapperManager.GetLogWrapper(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region Singleton

        private static readonly object instanceLock = new object();
        private static DataProvider m_Instance = null;

        #endregion

        #region HereApi

        /// <summary>
        /// Timer callback that resolves the toll host on the timer's own thread and logs how long
        /// the lookup took. Any exception is swallowed, so the timer is still rearmed in finally.
        /// </summary>
        void DNSResolveHereMapWorker(object state)
        {
            try
            {
                // A due time of Timeout.Infinite disables the timer until the finally block
                // restarts it.
                m_HereTimer?.Change(Timeout.Infinite, 0);
                _Log.Info("DNSResolveHereMapWorker is working.");
                DateTime dtNow = DateTime.Now;
                // The parameterless overload resolves TollApiUrl and then sets m_HereMapDNSThread
                // to null before returning.
                DNSResolveHereMap();
                TimeSpan diff = DateTime.Now.Subtract(dtNow);
                _Log.Warn(string.Format("==== DNSResolveHereMapWorker {0}", diff.TotalSeconds));
            }
            catch
            {
            }
            finally
            {
                // Due time and period both come from the setting. Because each run disables the
                // timer first, the gap is counted from the end of a run: with 300, the next run
                // starts 300 s after this one finishes.
                m_HereTimer?.Change(TimeSpan.FromSeconds(m_Settings.HereMapCheckFrequency), TimeSpan.FromSeconds(m_Settings.HereMapCheckFrequency));
            }
        }

        /// <summary>
        /// Timer callback that sends a fixed two-point sample route to the toll service, then logs
        /// the elapsed seconds and the result. It pauses and rearms m_HereTimer in the same way as
        /// DNSResolveHereMapWorker.
        /// </summary>
        void TollHereMapWorker(object state)
        {            
            try
            {
                m_HereTimer?.Change(Timeout.Infinite, 0);
                _Log.Info("HereMapWorker is working.");

                string apiUrl = TollApiUrl;
                string apiKey = TollApiKey;
                if ((string.IsNullOrEmpty(apiUrl)) || (string.IsNullOrEmpty(apiKey)))
                {
                    // This return still runs finally, so the timer is rearmed and the URL and key
                    // are checked again next period.
                    return;
                }
                //Run a warmup with some data.
                var booking = new List<BookingPoint>()
                {
                    new BookingPoint()
                    {
                        // The pickup sets an ETA and explicit nulls. The dropoff sets only the
                        // type, suburb, coordinates and IsActive.
                        LegNo=null, 
                        RefSuburb= 965, 
                        RefBookingPointType=(long)BookingPointTypes.Pickup, 
                        Longitude=151.165093, 
                        Latitude=-33.936869, 
                        ETA = DateTime.Parse("2020-10-26T23:38:00"), 
                        Suburb=null, 
                        SuburbPostCode =null, 
                        AddressDescription=null, 
                        AddressLine=null, 
                    },
                    new BookingPoint()
                    {
                        RefSuburb= 790, 
                        RefBookingPointType=(long)BookingPointTypes.Dropoff, 
                        Longitude=144.86561, 
                        Latitude=-37.69028, 
                        IsActive = true,
                    }
                };
                DateTime dtNow = DateTime.Now;
                // Passes the fixed "taxi" string along with the configured URL and key.
                var result = Utils.GetTollChargeByBookingPointsV8(booking, "taxi", apiUrl, apiKey);

                TimeSpan diff = DateTime.Now.Subtract(dtNow);
                _Log.Warn($"==== TollHereMapWorker {diff.TotalSeconds} {result}");
            }
            catch(Exception ex)
            {
            }
            finally
            {
                m_HereTimer?.Change(TimeSpan.FromSeconds(m_Settings.HereMapCheckFrequency), TimeSpan.FromSeconds(m_Settings.HereMapCheckFrequency));
            }
        }
        /// <summary>
        /// Sends a single request to a fixed route endpoint and discards the response without
        /// reading it. Any failure is ignored, and the elapsed time is logged either way.
        /// </summary>
        void DNSCacheHereMap(object state)
        {
            var dtNow = DateTime.Now;
            try
            {
                // Setting ServicePointManager.SecurityProtocol changes the protocol for every
                // later connection in the process, not only this request.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                HttpWebRequest webRequest = WebRequest.Create("https://fleet.ls.hereapi.com/2/calculateroute.xml") as HttpWebRequest;
                // A null proxy makes the request bypass the default system proxy and connect
                // directly.
                webRequest.Proxy = null;


                using (WebResponse response = webRequest.GetResponse())
                {
                }
            }
            catch { }





            // Reached on success and on failure, so the logged time also covers requests that
            // threw.
            TimeSpan diff = DateTime.Now.Subtract(dtNow);
            _Log.Warn($"==== DNSCacheHereMap {diff.TotalSeconds}");


        }



        /// <summary>
        /// Clearing the field after the lookup lets DNSResolveHereMapThreadStart start a new lookup
        /// thread.
        /// </summary>
        void DNSResolveHereMap(object state)
        {
            DNSResolvAddress(TollApiUrl);
            m_HereMapDNSThread = null;
        }
        void DNSResolveDistance(object state)
        {
            DNSResolvAddress(DistanceApiUrl);
            m_DistanceDNSThread = null;
        }

        private void DNSResolvAddress(string address)
        {
            DateTime dtNow = DateTime.Now;
            try
            {
                string host = address.Replace("https://", "").Replace("http://", "");
                int index = host.IndexOf("/");
                if (index >= 0)
                {
                    host = host.Substring(0, index);
                }
                var hostEntry = Dns.GetHostEntry(host);

                TimeSpan diff = DateTime.Now.Subtract(dtNow);
                // Only the first resolved address is logged.
                _Log.Warn(string.Format("==== DNSResolvAddress {0} {1} {2} {3}",
                    diff.TotalSeconds, host, hostEntry.AddressList.First(), address));
            }
            catch (Exception ex)
            {
                _Log.Error("DNSResolveDistance Error " + ex.Message);
                TimeSpan diff = DateTime.Now.Subtract(dtNow);
                _Log.Warn(string.Format("==== DNSResolvAddress {0}",
                    diff.TotalSeconds));
            }
        }

        /// <summary>
        /// Starts a toll-host lookup thread unless the field still holds one. The field is cleared
        /// by the thread itself once the lookup ends.
        /// </summary>
        void DNSResolveHereMapThreadStart()
        {
            if (m_HereMapDNSThread != null)
            {
                return;
            }
            // ThreadStart needs a parameterless method, which the overload below provides.
            m_HereMapDNSThread = new Thread(new ThreadStart(DNSResolveHereMap));
            m_HereMapDNSThread.Start();
        }
        void DNSResolveHereMap()
        {
            DNSResolveHereMap(null);
        }

        /// <summary>
        /// Works like DNSResolveHereMapThreadStart for DistanceApiUrl, with m_DistanceDNSThread as
        /// the guard.
        /// </summary>
        void DNSResolveDistanceThreadStart()
        {
            if (m_DistanceDNSThread != null)
            {
                return;
            }
            m_DistanceDNSThread = new Thread(new ThreadStart(DNSResolveDistance));
            m_DistanceDNSThread.Start();
        }
        void DNSResolveDistance()
        {
            DNSResolveDistance(null);
        }
        #endregion HereApi

        /// <summary>
        /// Checks Save User defined Fields setting from setting file. 
        /// </summary>
        /// <param name="clientCode">Client code of client account.</param>
        /// <returns></returns>
        public bool CheckSaveUserDefinedFields(string clientCode)
        {
            // The setting is a tilde-delimited list matched without regard to case. For example,
            // "~ABC~XYZ~" with "xyz" finds "~XYZ~" and returns true. A null setting makes the
            // chain yield null, and null == true is false. A null clientCode throws.
            return m_Settings.SaveUserDefinedFieldsClients?.ToUpper()?.Contains("~" + clientCode.ToUpper() + "~") == true;
        }

        #region Booking Point
        /// <summary>
        /// Copies the listed fields only. Fields such as Id, Suburb, Facility and IsActive are left
        /// at their defaults. Because bp is typed as BookingPointModel, its Latitude and Longitude
        /// getters fall back to the facility and then the suburb. GetValueOrDefault turns a
        /// coordinate that is still missing into 0.
        /// </summary>
        private static List<BookingPoint> ToBookingPoints(TDList<BookingPointModel> models)
        {
            return models.Select(bp => new BookingPoint
            {
                RefBookingPointType = bp.RefBookingPointType,
                RefBooking = bp.RefBooking,
                RefFacility = bp.RefFacility,
                RefSuburb = bp.RefSuburb,
                FlightNo = bp.FlightNo,
                AddressLine = bp.AddressLine,
                PhoneNo = bp.PhoneNo,
                SpecialInstructions = bp.SpecialInstructions,
                ETA = bp.ETA,
                AddressDescription = bp.AddressDescription,
                Latitude = bp.Latitude.GetValueOrDefault(),
                Longitude = bp.Longitude.GetValueOrDefault(),
                LegNo = bp.LegNo,
            }).ToList();

        }
        #endregion Booking Point

        #region Credit Card

        /// <summary>
        /// Saves the booking's card through a stored procedure and writes back the new Id and CRN.
        /// If no transaction is passed in, one is started here, and only that one is committed on
        /// success or rolled back on failure. The error is rethrown in every case.
        /// </summary>
        private void SaveCreditCard(TokenisedCard tokenisedCard, BookingModel bookingModel, ITDTransaction tdTransaction)
        {
            // The method owns tdTran only when tdTransaction is null. Only in that case is it
            // committed or rolled back here.
            ITDTransaction tdTran = tdTransaction ?? m_DB.BeginTransaction();
            var creditCardTypes = GetCreditCardType().ToList();
            // Matches the token's scheme to a card type description, ignoring case. With no match,
            // RefCardType is null. Of tokenisedCard, only the scheme is used; every other value
            // sent comes from bookingModel.CreditCard.
            var creditCardType = creditCardTypes.FirstOrDefault(cc => cc.Description.Equals(tokenisedCard.Scheme, StringComparison.InvariantCultureIgnoreCase));
            bookingModel.CreditCard.RefCardType = creditCardType?.Code;

            // 0 is the default user when no _UserIDToSave is set; P_RefUser below passes it.
            bookingModel.CreditCard.RefUser = 0;
            // A set _UserIDToSave replaces the 0 default.
            if (_UserIDToSave != null)
            {
                bookingModel.CreditCard.RefUser = _UserIDToSave;
            }
            using (var cmd = m_DB.CreateStoreProcCommand("SP_TA_BookingModel_SaveCreditCard"))
            {
                m_DB.AddParameter(cmd, "P_RefBooking", DBType.BIGINT).Value = bookingModel.Id;
                m_DB.AddParameter(cmd, "P_ID", DBType.BIGINT).Value = bookingModel.CreditCard.Id;
                m_DB.AddParameter(cmd, "P_RefClient", DBType.BIGINT).Value = bookingModel.CreditCard.RefClientAccount;
                m_DB.AddParameter(cmd, "P_RefCreditCardType", DBType.BIGINT).Value = bookingModel.CreditCard.RefCardType;
                m_DB.AddParameter(cmd, "P_CreditCardNumber", DBType.VARCHAR).Value = bookingModel.CreditCard.CreditCardNumber;//Token
                m_DB.AddParameter(cmd, "P_CreditCardName", DBType.VARCHAR).Value = bookingModel.CreditCard.NameOnCard;
                m_DB.AddParameter(cmd, "P_CreditCardExpiryMonth", DBType.VARCHAR).Value = bookingModel.CreditCard.ExpiryMonth;
                m_DB.AddParameter(cmd, "P_CreditCardExpiryYear", DBType.VARCHAR).Value = bookingModel.CreditCard.ExpiryYear;
                m_DB.AddParameter(cmd, "P_RefUser", DBType.BIGINT).Value = bookingModel.CreditCard.RefUser;
                m_DB.AddParameter(cmd, "P_IsActive", DBType.BIT).Value = bookingModel.CreditCard.IsActive;
                m_DB.AddParameter(cmd, "P_RefPassenger", DBType.BIGINT).Value = bookingModel.CreditCard.RefPassenger;
                m_DB.AddParameter(cmd, "P_IsRegistered", DBType.BIT).Value = bookingModel.CreditCard.IsRegistered;
                m_DB.AddParameter(cmd, "P_CRNNumber_I", DBType.VARCHAR).Value = bookingModel.CreditCard.CRNNumber;
                m_DB.AddParameter(cmd, "P_RefBrandPort", DBType.BIGINT).Value = bookingModel.CreditCard.RefBrandPort;
                m_DB.AddParameter(cmd, "P_IsDefault", DBType.BIT).Value = bookingModel.CreditCard.IsDefault;
                m_DB.AddParameter(cmd, "P_Email", DBType.VARCHAR).Value = bookingModel.CreditCard.Email;
                m_DB.AddParameter(cmd, "P_IsRequiredTaxInvoice", DBType.BIT).Value = bookingModel.CreditCard.IsRequiredTaxInvoice;
                m_DB.AddParameter(cmd, "P_FrequentFlyerNo", DBType.VARCHAR).Value = bookingModel.CreditCard.FrequentFlyerNumber;
                m_DB.AddParameter(cmd, "P_RefTitle", DBType.BIGINT).Value = bookingModel.CreditCard.RefTitle;
                m_DB.AddParameter(cmd, "P_FirstName", DBType.VARCHAR).Value = bookingModel.CreditCard.FirstName;
                m_DB.AddParameter(cmd, "P_LastName", DBType.VARCHAR).Value = bookingModel.CreditCard.LastName;
                m_DB.AddParameter(cmd, "P_AuthorisedPerson", DBType.VARCHAR).Value = bookingModel.CreditCard.AuthorisedPerson;
                m_DB.AddParameter(cmd, "P_CompanyPosition", DBType.VARCHAR).Value = bookingModel.CreditCard.CompanyPosition;
                // The stored procedure returns the saved card's Id through P_Result. It returns
                // the CRN through P_CRNNumber, which is separate from the input P_CRNNumber_I.
                var objResult = m_DB.AddParameter(cmd, "P_Result", DBType.BIGINT, ParameterDirection.Output);
                var objCRNNumber = m_DB.AddParameter(cmd, "P_CRNNumber", DBType.VARCHAR, ParameterDirection.Output);
                try
                {
                    m_DB.ExecuteNonQuery(cmd, TransactionType.ReadWrite, null);
                    // A DBNull Id makes Convert.ToInt64 throw, which goes to the catch below.
                    // Convert.ToString turns a DBNull CRN into an empty string.
                    bookingModel.CreditCard.Id = Convert.ToInt64(objResult.Value);
                    bookingModel.RefCreditCard = bookingModel.CreditCard.Id;
                    bookingModel.CreditCard.CRNNumber = Convert.ToString(objCRNNumber.Value);
                }
                catch (Exception e)
                {
                    // Logs the failing command, rolls back only a transaction started here, and
                    // rethrows the original exception with its stack trace.
                    DBManager.LogCommandError("SaveCreditCard", e, cmd, _Log);
                    if (tdTransaction == null)
                    {
                        tdTran.Rollback();
                    }
                    throw;
                }
            }
            // A caller's transaction is left open for the caller to commit.
            if (tdTransaction == null)
            {
                tdTran.Commit();
            }
        }
        #endregion Credit Card
    }
}
