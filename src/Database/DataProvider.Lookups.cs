/*
 * Resolves lookups for the data provider: it translates between external and internal references
 * through the cached mapping list and fetches sundries, clients, client sundries, user ids, card
 * batch ids and the database clock. It also prepares payment requests, requests card tokens and
 * computes trip distance and toll charges through external APIs. Most database methods accept an
 * optional caller transaction; when none is given they open their own read-only one, commit it on
 * success and roll it back on error, but they never commit or roll back a transaction the caller
 * passed in. Distance and toll calculation first wait on a background DNS thread when the
 * ThreadDNSLookup setting is on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Resources;
using SLib.Logger;
using SLib.Security;
using SLib.TDData.Core;
using JalneNia.CommonClasses;
using JalneNia.CommonClasses.Proxy;
using MappingType = JalneNia.CommonClasses.MappingType;
using JalneNia.DatabaseProvider;
using JalneNia.SoapAPI.LanneRia.Database.Model;
using JalneNia.SoapAPI.LanneRia.Tools;


namespace JalneNia.SoapAPI.LanneRia.Database
{
    public partial class DataProvider : IDisposable
    {
        #region Mapping     
        /// <summary>
        /// Returns the InternalRef of every active, mappable entry of the given type whose
        /// ExternalRef equals externalRef exactly (case-sensitive). A null externalRef gives null;
        /// no match gives an empty list, so callers must handle both.
        /// </summary>
        private List<long?> GetMappingList(MappingType mappingType, string externalRef)
        {
            if (externalRef == null) return null;

            return _MappingList.Where(x => x.RefMappingType == (long)mappingType
                     && x.ExternalRef == externalRef && x.DontMap == false && x.IsActive)?.Select(x => x.InternalRef).ToList<long?>();
        }

        /// <summary>
        /// Reverse direction of GetMappingList: collects the ExternalRef of every active, mappable
        /// entry of the given type whose InternalRef matches. A null internalRef gives null rather
        /// than an empty list.
        /// </summary>
        private List<string> GetMapping(MappingType mappingType, long? internalRef)
        {
            if (internalRef == null) return null;

            return _MappingList.Where(x => x.RefMappingType == (long)mappingType
                     && x.InternalRef == internalRef && x.DontMap == false && x.IsActive).Select(x => x.ExternalRef).ToList();
        }

        public List<long?> GetMappingRefVehicleTypeList(string externalRef)
        {
            return GetMappingList(MappingType.VehicleType, externalRef);
        }

        public long? GetMappingRefVehicleType(string externalRef)
        {
            return GetMapping(MappingType.VehicleType, externalRef);
        }

        private List<string> GetMappingExternalVehicleType(long? internalRef)
        {
            return GetMapping(MappingType.VehicleType, internalRef);
        }

        /// <summary>
        /// The key is upper-cased before the lookup, so the stored suburb mapping entries must be
        /// upper-case to match; a null externalRef throws here instead of returning null.
        /// </summary>
        private long? GetMappingRefSuburb(string externalRef)
        {
            return GetMapping(MappingType.Suburb, externalRef.ToUpper());
        }

        /// <summary>
        /// Resolves the location mapping to an id, then finds the facility with that id in the
        /// cached _FacilityList; null when either the mapping or the facility is missing.
        /// </summary>
        private Facility GetMappingFacility(string externalRef)
        {
            var internalRef = GetMapping(MappingType.Location, externalRef);
            return internalRef != null ? _FacilityList.Where(x => x.Id == internalRef).FirstOrDefault() : null;
        }

        /// <summary>
        /// Same two-step resolution as GetMappingFacility, but against the port mapping and the
        /// cached _PortList.
        /// </summary>
        public Port GetMappingPort(string externalRef)
        {
            var internalRef = GetMapping(MappingType.Port, externalRef);
            return internalRef != null ? _PortList.Where(x => x.Id == internalRef).FirstOrDefault() : null;
        }
        #endregion

        #region Sundry
        /// <summary>
        /// Reads every sundry row (P_Id passed as null) and keeps only the active ones; inactive
        /// rows never reach the caller.
        /// </summary>
        private List<Sundry> ReadSundryList(ITDTransaction tdTransaction = null)
        {
            ITDTransaction tdTran = tdTransaction ?? m_DB.BeginTransaction(isReadOnly: true);
            List<Sundry> result = new List<Sundry>();
            m_DB.ExecuteTDCommand(m_DB.CreateCommand("SundryFull_S", tdTransa: tdTran), delegate (ITDCommand cmd)
            {
                m_DB.AddParameterWithValue(cmd, "P_Id", null);
                try
                {
                    result = m_DB.DbGetList<Sundry>(cmd);
                }
                catch (Exception ex)
                {
                    // Only a transaction opened here is rolled back; a caller's transaction is
                    // left for the caller to end.
                    if (tdTransaction == null)
                    {
                        tdTran.Rollback();
                    }
                    DBManager.LogCommandError("ReadSundryList", ex, cmd, _Log);
                    // The rethrow leaves ExecuteTDCommand, so the commit below is skipped on
                    // failure.
                    throw;
                }
            });
            if (tdTransaction == null)
            {
                tdTran.Commit();
            }
            return result.Where(x => x.IsActive).ToList();
        }

        /// <summary>
        /// Searches the cached _SundryList, not the database; returns null when no sundry has this
        /// Id.
        /// </summary>
        public Sundry GetSundry(long? Id)
        {
            return _SundryList.Where(x => x.Id == Id).FirstOrDefault();
        }
        #endregion

        #region Email
        /// <summary>
        /// Copies this provider's email settings onto the shared SLib.TDSmptClient members rather
        /// than onto an instance, so the last call sets the SMTP host, port, credentials, SSL flag
        /// and sender for all later users of that client.
        /// </summary>
        public void InitTDSmptClient()
        {
            SLib.TDSmptClient.SMTPHost = EmailSMTP;
            SLib.TDSmptClient.SMTPPort = EmailEnablePort;
            SLib.TDSmptClient.Login = EmailLogin;
            SLib.TDSmptClient.Password = EmailPassword;
            SLib.TDSmptClient.EnableSSL = EmailEnableSSL;
            SLib.TDSmptClient.FromAddress = EmailSenderAddress;
            SLib.TDSmptClient.FromName = EmailSenderName;
        }
        #endregion



        /// <summary>
        /// Strips characters that would break delimited or quoted text: tilde, caret and semicolon
        /// become spaces and apostrophes are removed, so "O'Brien;Ltd" becomes "OBrien Ltd". Null
        /// gives an empty string.
        /// </summary>
        public static string CleanDbString(object obj)
        {
            if (obj == null) return string.Empty;

            return obj.ToString().Replace("~", " ").Replace("^", " ").Replace(";", " ").Replace("'", "");
        }

        /// <summary>
        /// Reads the database server's date and time through GetSystemDate instead of using the
        /// local clock.
        /// </summary>
        public DateTime GetSystemTimeStamp(ITDTransaction tdTransaction)
        {
            ITDCommand cmd = null;
            ITDTransaction tdTran = tdTransaction ?? m_DB.BeginTransaction(isReadOnly: true);

            try
            {
                cmd = m_DB.CreateCommand("GetSystemDate", tdTransa: tdTran);
                object timeStamp = cmd.ExecuteScalar();
                if (tdTransaction == null)
                {
                    tdTran.Commit();
                }
                // Converted only after the commit, so a conversion failure is caught below and
                // tries to roll back a transaction that was already committed.
                return Convert.ToDateTime(timeStamp);
            }
            catch (Exception ex)
            {
                if (tdTransaction == null)
                {
                    tdTran.Rollback();
                }
                _Log.Error("GetSystemTimeStamp", ex);
                throw;
            }
            finally
            {
                cmd?.Dispose();
            }
        }

        /// <summary>
        /// Sums the road distance in km from the start point through each stop to the end point and
        /// returns it rounded by Utils.RoundPlus. Any failure after the URL check, including an
        /// unresolvable start address or a failed leg, yields 0 instead of an exception.
        /// </summary>
        public int RecalculateBookingDistanceTraveled(BookingModel bookingModel)
        {
            var startTime = DateTime.Now;
            if (m_Settings.ThreadDNSLookup)
            {
                _Log.Warn("Distance Joining");
                // Waits for the background DNS thread so the distance API host is resolved before
                // the first request.
                m_DistanceDNSThread?.Join();
                _Log.Warn("Distance Joined");
            }

            // This check runs before the null test on bookingModel, so a missing URL throws even
            // when there is nothing to measure.
            if (this.DistanceApiUrl == null)
            {
                throw new Exception("Unable to calculate distance - Distance API URL not set");
            }
            if (bookingModel == null)
            {
                return 0;
            }


            try
            {
                double total = 0;
                string startAddress = string.Empty;
                string endAddress = string.Empty;

                var start = this.GetAddressData(bookingModel.StartPoint);
                startAddress = start?.AddressToString ?? String.Empty;
                // A start address is required; without one no leg can be measured.
                if (start == null || string.IsNullOrEmpty(startAddress))
                {
                    _Log.Debug($"RecalculateBookingDistanceTraveled: startAddress invalid {Tools.Common.ConvertClassToJson(bookingModel.StartPoint)}");
                    return 0;
                }

                var finish = this.GetAddressData(bookingModel.EndPoint);
                endAddress = finish?.AddressToString ?? String.Empty;

                // The booking date plus the start point's ETA time of day, e.g. a booking date at
                // midnight with an ETA of 08:30:00 gives 08:30 on that date.
                var bookingTime = bookingModel.BookingDate.AddHours(bookingModel.StartPoint.ETA?.Hour ?? 0).AddMinutes(bookingModel.StartPoint.ETA?.Minute ?? 0).AddSeconds(bookingModel.StartPoint.ETA?.Second ?? 0);
                var nowTime = Utils.GetStateCurrentDateTime(bookingModel.Port.State);
                // Past booking times are moved up to the current time in the port's state.
                if (bookingTime < nowTime) bookingTime = nowTime;

                // Seconds from DistanceAPIInitialDate to the booking time, e.g. an initial date of
                // midnight and a booking at 01:00 the same day give 3600. A null initial date
                // throws here and the catch returns 0.
                double durationsec = (bookingTime - this.DistanceAPIInitialDate.Value).TotalSeconds;

                // Only points whose RefBookingPointType is Stop are chained as legs, in list order.
                // Each leg starts where the previous one ended.
                foreach (BookingPointModel stop in bookingModel.BookingPointList.Where((BookingPointModel o) => o.RefBookingPointType == (int)BookingPointTypeEnum.Stop))
                {
                    var ad = GetAddressData(stop);
                    var km = Utils.GetTravelDistanceAndTimeInKM(DistanceApiUrl, start.AddressToString, ad.AddressToString, durationsec).Item1;
                    // A single unmeasurable leg voids the whole result rather than giving a
                    // partial total.
                    if (km <= 0)
                    {
                        _Log.Debug($"RecalculateBookingDistanceTraveled: can't get leg distance [{start.AddressToString ?? String.Empty}] to [{ad.AddressToString ?? String.Empty}]");
                        return 0;
                    } 
                    total += km;
                    start = ad;
                }

                // With no end address the trip ends at the last stop, or at the start point when
                // there are no stops.
                if (string.IsNullOrEmpty(endAddress))
                    return Utils.RoundPlus(total);

                {
                    // Unlike the stop legs, this final leg's result is added without a zero check.
                    var km = Utils.GetTravelDistanceAndTimeInKM(DistanceApiUrl, start.AddressToString, endAddress, durationsec).Item1;
                    total += km;
                    return Utils.RoundPlus(total);
                }
            }
            catch (Exception ex)
            {
                _Log.Debug($"RecalculateBookingDistanceTraveled: Error: {ex.Message}");
                _Log.Debug($"RecalculateBookingDistanceTraveled: DistanceApiUrl: {DistanceApiUrl}");
                return 0;
            }
            finally
            {
                // Logs the elapsed seconds on every exit path, including early returns and errors.
                _Log.Warn(string.Format("=== RecalculateBookingDistanceTraveled {0}", (DateTime.Now.Subtract(startTime)).TotalSeconds));
            }
        }

        /// <summary>
        /// Returns the toll amount for the booking's points, or 0 when the client's sundry entry
        /// with RefSundry 5 is absent or not allowed, when a start or end coordinate is missing, or
        /// when any error occurs; errors are logged, not rethrown.
        /// </summary>
        private decimal GetTollCharges(BookingModel bookingModel, string tollVehicleType)
        {
            var startTime = DateTime.Now;
            if (m_Settings.ThreadDNSLookup)
            {
                _Log.Warn("HereMap Joining");
                // Waits for the background DNS thread before calling the toll API.
                m_HereMapDNSThread?.Join();
                _Log.Warn("HereMap Joined");
            }
            try
            {                
                var tollApiUrl = this.TollApiUrl;
                var tollApiKey = this.TollApiKey;
                if (string.IsNullOrEmpty(tollApiUrl) || string.IsNullOrEmpty(tollApiKey))
                {
                    // A missing URL or key is thrown here only to be logged by the catch below, so
                    // the caller still gets 0.
                    throw new Exception("Unable to calculate tolls - toll API URL not set");
                }

                var clientSundry = bookingModel.Client.ClientSundryList?.Find(o => o.RefSundry == 5);
                if (clientSundry?.AllowedSundry == true)
                {
                    if (bookingModel.StartPoint.Latitude == null ||
                        bookingModel.StartPoint.Longitude == null ||
                        bookingModel.EndPoint.Latitude == null ||
                        bookingModel.EndPoint.Longitude == null)
                    {
                        return 0;
                    }

                    // The timer is restarted so the logged duration covers just the toll API call.
                    startTime = DateTime.Now;
                    decimal toll = Utils.GetTollChargeByBookingPointsV8(ToBookingPoints(bookingModel.BookingPointList), tollVehicleType, tollApiUrl, tollApiKey);
                    return toll;
                }

            }
            catch (Exception ex)
            {
                _Log.Error("Error in GetTollCharges", ex);
            }
            finally
            {
                _Log.Warn(string.Format("=== GetTollCharges {0}", (DateTime.Now.Subtract(startTime)).TotalSeconds));
            }
            return 0;
        }

        /// <summary>
        /// Builds a card token request from the card and the merchant settings of the brand port
        /// that matches the client's brand and port, then asks the SecurePay controller for a
        /// token. Side effect: the card's RefBrandPort is set to that brand port's id before the
        /// request.
        /// </summary>
        public TokenisedCard GetCreditCardToken(CreditCard creditCard)
        {
            try
            {
                var brandPort = _BrandPortList.Find(o => o.RefBrand == creditCard.Client.RefBrand && o.RefPort == creditCard.Client.RefPort);
                creditCard.RefBrandPort = brandPort.Id;
                var request = new CardTokenRequest()
                {
                    CVV = TransCrypt.Encrypt(creditCard.ShortCreditCardNumber, TransCrypt.CryptAlgorithmEnum.Base64, "JalneNia"),
                    ExpiryMonth = int.Parse(creditCard.CreditCardExpiryMonthDecrypt),
                    ExpiryYear = int.Parse(creditCard.CreditCardExpiryYearDecrypt) % 100,
                    Instrument = TransCrypt.Encrypt(creditCard.CreditCardNumberDecrypt, TransCrypt.CryptAlgorithmEnum.Base64, "JalneNia"),
                    CardHolderDetail = new CardHolderDetail()
                    {
                        FirstName = creditCard.FirstName,
                        LastName = creditCard.LastName
                    },
                    APIClient = new APIClient()
                    {
                        APIKey = brandPort.APIKey,
                        MerchantAccount = brandPort.MerchantAccount,
                        ClientKey = brandPort.ClientKey,
                        PublicKey = brandPort.PublicKey,
                        Certificate = brandPort.Certificate,
                        ClientId = brandPort.MerchantId,
                        MerchantCode = brandPort.MerchantCode,
                        ClientSecret = brandPort.MerchantPassword
                    }
                };
                var result = JalneNia.WinForms.Common.CardPaymentViaSecurePay.SecurePayAPIController.Instance.RetriveToken(request);
                // Marks the returned token as newly created; errors are logged at debug level and
                // rethrown.
                result.IsNew = true;
                return result;
            }
            catch (Exception ex)
            {
                _Log.Debug($"GetCreditCardToken: Error: {ex.Message}");
                throw;
            }
        }
        /// <summary>
        /// Returns an error message for the first failed check, or an empty string when the request
        /// is valid. On success it also changes the request: the amount is floored outside live
        /// mode, and a missing client IP and idempotency key are filled in.
        /// </summary>
        private string ValidatePaymentRequest(PaymentRequest paymentRequest, bool checkForPayment)
        {
            if (paymentRequest == null)
            {
                return "Payment Request is null!";
            }

            if (paymentRequest.APIClient == null || paymentRequest.APIClient.Certificate == null)
            {
                return "Provide Merchant Detail!";
            }

            if (checkForPayment && string.IsNullOrEmpty(paymentRequest.Token))
            {
                return "Provide Token to proceed!";
            }

            if (string.IsNullOrEmpty(paymentRequest.OrderID))
            {
                return "Provide Order ID to proceed!";
            }

            // The zero check runs before the flooring below, so outside live mode an amount of
            // 0.50 passes here and is then sent as 0.
            if(paymentRequest.AmountToCharge == 0)
            {
                return "Amount cannot be zero!";
            }

            if (!CCAPIIsLive)
            {
                _Log.Debug("==== Not live");
                // Outside live card processing, cents are dropped, e.g. 12.75 becomes 12.
                paymentRequest.AmountToCharge = Math.Floor(paymentRequest.AmountToCharge);
            }

            _Log.Debug($"ValidatePaymentRequest {paymentRequest.AmountToCharge}");
            if (string.IsNullOrEmpty(paymentRequest.ClientIP))
            {
                paymentRequest.ClientIP = GetSystemIP();
            }

            if (string.IsNullOrEmpty(paymentRequest.IdempotencyKey))
            {
                // A new GUID is used only when the caller supplied none, so a retried request that
                // carries its key keeps it.
                paymentRequest.IdempotencyKey = Guid.NewGuid().ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the first IPv4 address of this host, or the loopback string when there is none
        /// or the DNS lookup fails.
        /// </summary>
        private string GetSystemIP()
        {
            try
            {
                IPAddress[] ipAddressList = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
                foreach (IPAddress iPAddress in ipAddressList)
                {
                    if (iPAddress.AddressFamily == AddressFamily.InterNetwork)
                        return iPAddress.ToString();
                }
                return "127.0.0.1";
            }
            catch (Exception ex)
            {
                _Log.Error("Failed to get IP address", ex);
                return "127.0.0.1";
            }
        }

        /// <summary>
        /// Builds a printable address from a booking point: a linked facility's description
        /// prefixes the address line, and a looked-up suburb description overrides the point's own.
        /// </summary>
        private AddressData GetAddressData(BookingPointModel bookingPoint)
        {
            if (bookingPoint == null)
            {
                return null;
            }

            var facility = this.GetFacility(bookingPoint.RefFacility);
            var suburb = this.GetSuburb(bookingPoint.RefSuburb);

            AddressData result = new AddressData()
            {
                AddressLine = (facility == null ? bookingPoint.AddressLine : $"{facility.Description}, {bookingPoint.AddressLine}"),
                Suburb = suburb == null ? bookingPoint.SuburbDescription : suburb?.Description,
                PostCode = bookingPoint.SuburbPostCode
            };

            var state = this.GetState(bookingPoint.SuburbRefState);
            // State and country are filled in only when the state is found; an unknown country
            // then defaults to the Australia enum name.
            if (state != null)
            {
                var country = this.GetCountry(state.RefCountry);
                result.State = state.Code;
                result.Country = country == null ? CountryEnum.Australia.ToString() : country.Description;
            }
            return result;
        }

        /// <summary>
        /// Loads the first client with this external account number and attaches its client
        /// sundries, read in the same transaction so both reads see one consistent state. Returns
        /// null when no client matches.
        /// </summary>
        public Client GetClient(string externalAccountNo, ITDTransaction tdTransaction = null)
        {
            ITDCommand cmd = null;
            ITDTransaction tdTran = tdTransaction ?? m_DB.BeginTransaction(isReadOnly: true);

            try
            {
                cmd = m_DB.CreateCommand("GSClient_S", tdTransa: tdTran);
                m_DB.AddParameter(cmd, "@P_ExternalAccountNo", DBType.String).Value = externalAccountNo;
                var result = m_DB.DbGetList<Client>(cmd).FirstOrDefault();
                if(result != null)
                {
                    result.ClientSundryList = GetClientSundry(result.Id, tdTran);
                }

                if (tdTransaction == null)
                {
                    tdTran.Commit();
                }
                return result;
            }
            catch (Exception ex)
            {
                if (tdTransaction == null)
                {
                    tdTran.Rollback();
                }
                DBManager.LogCommandError("GetClient", ex, cmd, _Log);
                throw;
            }
            finally
            {
                cmd?.Dispose();
            }
        }
        /// <summary>
        /// A null client id returns null without opening a transaction.
        /// </summary>
        private List<ClientSundry> GetClientSundry(long? refClient, ITDTransaction tdTransaction = null)
        {
            if (!refClient.HasValue)
                return null;

            ITDCommand cmd = null;
            ITDTransaction tdTran = tdTransaction ?? m_DB.BeginTransaction(isReadOnly: true);

            try
            {
                cmd = m_DB.CreateCommand("ClientSundry_S", tdTransa: tdTran);
                m_DB.AddParameter(cmd, "@P_ClientId", DBType.LongInt).Value = refClient;
                var result = m_DB.DbGetList<ClientSundry>(cmd);

                if (tdTransaction == null)
                {
                    tdTran.Commit();
                }
                return result;
            }
            catch (Exception ex)
            {
                if (tdTransaction == null)
                {
                    tdTran.Rollback();
                }
                DBManager.LogCommandError("GetClientSundry", ex, cmd, _Log);
                throw;
            }
            finally
            {
                cmd?.Dispose();
            }
        }

        /// <summary>
        /// Returns the id of the user with this login, or null when no user is found.
        /// </summary>
        private long? GetUserIdByLogin(string login, ITDTransaction tdTransaction = null)
        {
            ITDTransaction tdTran = tdTransaction ?? m_DB.BeginTransaction(isReadOnly: true);
            User user;

            try
            {
                using (var cmd = m_DB.CreateCommand("UserId_S", tdTransa: tdTran))
                {
                    m_DB.AddParameterWithValue(cmd, "P_Login", DBType.String, login);
                    user = m_DB.DbGetObject<User>(cmd);
                }
            }
            catch (Exception ex)
            {
                if (tdTransaction == null)
                {
                    tdTran.Rollback();
                }
                _Log.Error(ex);
                throw;
            }
            // Commit happens after the using block, so the command is already disposed when a
            // self-owned transaction ends.
            if (tdTransaction == null)
            {
                tdTran.Commit();
            }
            return user?.Id;
        }

        /// <summary>
        /// Calls GetCCBatchID with fixed P_TransactionType and P_ColumnType values and returns the
        /// long read from the P_Result output parameter, or 0 when that value is null.
        /// </summary>
        private long GetCCBatchId(ITDTransaction tdTransaction = null)
        {
            ITDTransaction tdTran = tdTransaction ?? m_DB.BeginTransaction(isReadOnly: true);
            long? result = 0;
            try
            {
                m_DB.ExecuteTDCommand(m_DB.CreateCommand("GetCCBatchID", "P_Result", tdTran), delegate (ITDCommand cmd)
                {
                    m_DB.AddParameter(cmd, "P_TransactionType", DBType.String).Value = "CCBI";
                    m_DB.AddParameter(cmd, "P_ColumnType", DBType.String).Value = "ID";
                    var resultValue = m_DB.AddParameter(cmd, "P_Result", DBType.LongInt, ParameterDirection.Output);
                    cmd.ExecuteNonQuery();
                    result = Convert.ToInt64(resultValue.Value);
                });
                if (tdTransaction == null)
                {
                    tdTran.Commit();
                }
                return result.GetValueOrDefault();
            }
            catch (Exception ex)
            {
                if (tdTransaction == null)
                {
                    tdTran.Rollback();
                }
                _Log.Error("GetCCBatchId", ex);
                throw;
            }

        }

    }
}
