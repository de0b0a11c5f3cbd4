/*
 * Saves a booking's passengers and takes card payments for a booking, as part of the partial
 * DataProvider class. ChargeAndSaveCreditCard works out what is still owed from earlier payment
 * and credit rows. It then gets a token for the card and registers it through the payment gateway
 * controller, and can charge the card through CreatePayment. Last, it stores the card with
 * SaveCreditCard and the charge result with SaveCreditCardResponse. Each save method uses the
 * caller's transaction when one is given; otherwise it opens its own and commits or rolls it back
 * itself. SaveCreditCard must run before SaveCreditCardResponse because the response row needs the
 * card id that SaveCreditCard writes to bookingModel.RefCreditCard.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SLib.Logger;
using SLib.TDData.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using JalneNia.CommonClasses;
using JalneNia.DatabaseProvider;
using JalneNia.SoapAPI.LanneRia.Database;
using SLib.Security;
using static SLib.Security.TransCrypt;
using System.Security.Cryptography;
using JalneNia.WinForms.Common.CardPaymentViaSecurePay;
using System.Threading;
using JalneNia.SoapAPI.LanneRia.GroundRez;
using JalneNia.SoapAPI.LanneRia.Tools;
using System.Data;
using System.Runtime.Serialization.Json;
using Newtonsoft.Json.Serialization;
using System.Dynamic;
using System.Data.SqlTypes;
using JalneNia.CommonClasses.Proxy;
using JalneNia.SoapAPI.LanneRia.Database.Model;

namespace JalneNia.SoapAPI.LanneRia.Database
{
    public partial class DataProvider : IDisposable
    {
        #region Passenger Save
        /// <summary>
        /// Sends every passenger to the GSPassenger_IU procedure as one delimited string from
        /// bookingModel.PassengerDbString in a single call. The procedure's two output values come
        /// back through resultId and resultBookingPassengerList.
        /// </summary>
        private List<BookingResponse> SavePassengers(BookingModel bookingModel, out long resultId, out string resultBookingPassengerList, ITDTransaction tdTransaction = null)
        {
            ITDCommand tdCommandSavePassengers = null;
            // Who owns the transaction decides who ends it: with a caller's transaction this
            // method never commits or rolls back, so the caller can group the passenger save with
            // other writes.
            ITDTransaction tdTran = tdTransaction ?? m_DB.BeginTransaction();
            var retVal = new List<BookingResponse>();

            try
            {
                tdCommandSavePassengers = m_DB.CreateCommand("GSPassenger_IU", string.Empty, tdTran);
                // A booking id of 0 or less is sent as null rather than as that number, so an
                // unsaved booking model does not pass a meaningless id.
                m_DB.AddParameter(tdCommandSavePassengers, "@P_RefBooking", DBType.Long).Value = bookingModel.Id > 0 ? bookingModel.Id : null;
                m_DB.AddParameter(tdCommandSavePassengers, "@P_RefClient", DBType.Long).Value = bookingModel.RefClient;
                m_DB.AddParameter(tdCommandSavePassengers, "@P_RefUser", DBType.Long).Value = _UserIDToSave;
                m_DB.AddParameter(tdCommandSavePassengers, "@P_PassengerInfoDelimited", DBType.String).Value = bookingModel.PassengerDbString;
                var retIdParam = m_DB.AddParameter(tdCommandSavePassengers, "@P_ResultId", DBType.Long, ParameterDirection.Output);
                // The output string is declared with a size of 16, so the procedure can return at
                // most 16 characters in resultBookingPassengerList.
                var retVarcharParam = m_DB.AddParameter(tdCommandSavePassengers, "@v_ResultBookingPassengerList", DBType.String, 16, ParameterDirection.Output);

                var sqlExec = Common.BuildSQLExec(tdCommandSavePassengers);
                tdCommandSavePassengers.ExecuteNonQuery();
                resultId = Convert.ToInt64(retIdParam.Value);
                resultBookingPassengerList = Convert.ToString(retVarcharParam.Value);

                // Commits only a transaction this method opened itself; a caller's transaction
                // stays open for the caller to finish.
                if (tdTransaction == null)
                    tdTran.Commit();

                return retVal;
            }
            catch (Exception ex)
            {
                // Logs the failing command with its parameters, rolls back only a transaction it
                // owns, then rethrows with the original stack, so callers must handle the
                // exception.
                DBManager.LogCommandError("SavePassengers", ex, tdCommandSavePassengers, _Log);
                if (tdTransaction == null)
                    tdTran.Rollback();
                throw;
            }
            finally
            {
                // Disposed in finally so the command is released on both the success and the error
                // path.
                if (tdCommandSavePassengers != null)
                    tdCommandSavePassengers.Dispose();
            }
        }
        #endregion

        #region Payment
        /// <summary>
        /// Does nothing when the booking has no card. The amount to charge is the quote minus the
        /// net already paid. For example, a quote of 500 with payment rows of 300 and 50 and a
        /// credit row of 100 gives 500 - (350 - 100) = 250. When nothing is owed, the card is
        /// neither tokenised nor saved, even if takePayment is false.
        /// </summary>
        private void ChargeAndSaveCreditCard(BookingModel bookingModel, bool takePayment, ITDTransaction tdTransaction)
        {
            if (bookingModel.CreditCard == null)
                return;

            var newAmountToCharge = bookingModel.QuoteToClient ?? 0;
            // Existing rows are read inside the same transaction, so payments written earlier in
            // that transaction count toward the balance.
            var creditCardResponseList = GetExistingCreditCardResponse(bookingModel.Id, tdTransaction);
            if ((creditCardResponseList?.Count() ?? 0) > 0)
            {
                var creditAlreadyIssued = creditCardResponseList?.Where(x => x.RefCreditCardTransactionObject == CreditCardTransactionObjectEnum.BookingBalanceCredit).Sum(x => x.TransactionAmount) ?? 0;
                var debitAlreadyIssued = creditCardResponseList?.Where(x => x.RefCreditCardTransactionObject == CreditCardTransactionObjectEnum.BookingBalancePayment).Sum(x => x.TransactionAmount) ?? 0;
                // A null QuoteToClient counts as 0. With any earlier net payment the result is
                // then negative or zero, and the method returns at the next check.
                newAmountToCharge -= (debitAlreadyIssued - creditAlreadyIssued);
            }
            // For example, a quote of 200 with 250 already paid gives -50, so no token, charge or
            // save happens.
            if (newAmountToCharge <= 0)
                return;
            // A gateway configuration must exist in _BrandPortList for the card's client brand and
            // port; its id is stored on the card and its credentials go into every gateway call
            // below.
            var brandPort = _BrandPortList.Find(o => o.RefBrand == bookingModel.CreditCard.Client.RefBrand && o.RefPort == bookingModel.CreditCard.Client.RefPort);
            bookingModel.CreditCard.RefBrandPort = brandPort.Id;
            // The customer code comes from the first passenger, so BookingPassengerList must hold
            // at least one entry. For example, passenger id 42 gives "P42" and booking number 1001
            // gives order id "B1001".
            var paymentRequest = new PaymentRequest
            {
                APIClient = new APIClient { APIKey = brandPort.APIKey, MerchantAccount = brandPort.MerchantAccount, ClientKey = brandPort.ClientKey, PublicKey = brandPort.PublicKey, Certificate = brandPort.Certificate, ClientId = brandPort.MerchantId, MerchantCode = brandPort.MerchantCode, ClientSecret = brandPort.MerchantPassword },
                CardHolderDetail = new CardHolderDetail { FirstName = bookingModel.CreditCard.FirstName, LastName = bookingModel.CreditCard.LastName },
                AmountToCharge = newAmountToCharge,
                CustomerCode = $"P{bookingModel.BookingPassengerList[0].Id}",
                CurrencyCode = bookingModel.Client.CurrencyCode,
                OrderID = "B" + bookingModel.BookingNumber,
                ClientIP = GetSystemIP(),
            };
            // The card number is encrypted before it is sent for tokenising. The expiry year is
            // cut to two digits, so 2027 becomes 27. int.Parse throws a FormatException if a
            // decrypted month or year is not numeric.
            var cardTokenRequest = new CardTokenRequest
            {
                CVV = SLib.Security.TransCrypt.Encrypt(bookingModel.CreditCard.ShortCreditCardNumber, CryptAlgorithmEnum.AES, "<encryption-key>"),
                ExpiryMonth = int.Parse(bookingModel.CreditCard.CreditCardExpiryMonthDecrypt),
                ExpiryYear = int.Parse(bookingModel.CreditCard.CreditCardExpiryYearDecrypt) % 100,
                Instrument = SLib.Security.TransCrypt.Encrypt(bookingModel.CreditCard.CreditCardNumberDecrypt, CryptAlgorithmEnum.AES, "<encryption-key>"),
                CardHolderDetail = paymentRequest.CardHolderDetail,
                APIClient = paymentRequest.APIClient,
                SaveForFuture = true,
            };
            // A null token stops the method with an exception before any charge or save; a
            // caller's transaction is left for the caller to roll back.
            var tokenisedCard = SecurePayAPIController.Instance.RetriveToken(cardTokenRequest);
            if (tokenisedCard == null)
            {
                throw new Exception("Unable to retrieve credit card token.\n\rPlease try again later!");
            }
            // The token object is reused as the registration request, so it is given the same
            // customer code, client IP and gateway credentials as the payment.
            tokenisedCard.UIComponentRequest = new UIComponentRequest()
            {
                CustomerCode = paymentRequest.CustomerCode,
                ClientIP = paymentRequest.ClientIP,
            };
            tokenisedCard.APIClient = cardTokenRequest.APIClient;
            // The token is encrypted before it is stored as the card's CRN. The registration call
            // and the later paymentRequest.Token both get this encrypted form.
            tokenisedCard.Token = SLib.Security.TransCrypt.Encrypt(tokenisedCard.Token, CryptAlgorithmEnum.AES, "<encryption-key>");
            bookingModel.CreditCard.CRNNumber = tokenisedCard.Token;
            var registerPaymentInstrument = SecurePayAPIController.Instance.RegisterPaymentInstrument(tokenisedCard);
            if (registerPaymentInstrument == null)
            {
                throw new Exception("Unable to register credit card.\n\rPlease try again later!");
            }
            // IsNew makes SaveCreditCard send a null card id, so the existing id on the booking's
            // card is not passed to the procedure.
            tokenisedCard.IsNew = true;
            paymentRequest.Token = bookingModel.CreditCard.CRNNumber;

            CreditCardResponse ccResponse = null;
            // When takePayment is false, the card is still tokenised, registered and saved, but no
            // charge is made and no response row is written.
            if (takePayment)
            {
                var message = CreatePayment(paymentRequest, out ccResponse);
                // A null response means CreatePayment returned a message: a validation failure, no
                // payment from the gateway, or a caught exception. That message is carried into
                // the exception text.
                if (ccResponse == null)
                {
                    throw new Exception("Unable to process credit card: " + message);
                }
                // The gateway answered, but its response code is not one of the approved codes, so
                // the response text is shown to the caller.
                if (!ccResponse.successful)
                {
                    throw new Exception("Unable to process credit card. Response from provider: " + ccResponse.responseText);
                }
                // The id is cleared so the response is sent to the procedure with a null id.
                // Tagging it as a booking balance payment makes the next balance check in this
                // method count it as a debit.
                ccResponse.Id = null;
                ccResponse.TransactionObjectID = bookingModel.Id;
                ccResponse.RefCreditCardTransactionObject = CreditCardTransactionObjectEnum.BookingBalancePayment;
                ccResponse.BatchId = GetCCBatchId(tdTransaction);
                ccResponse.RefCreditCardTransactionStatus = Convert.ToInt64(CreditCardTransactionStatusEnum.Open);
                ccResponse.CRNNumber = bookingModel.CreditCard?.CRNNumber;
                ccResponse.PAN = tokenisedCard.PAN;
            }

            // The card is saved first because that call sets bookingModel.RefCreditCard, which the
            // response row needs to link the charge to the stored card.
            SaveCreditCard(bookingModel, tokenisedCard, tdTransaction);
            if (ccResponse != null)
            {
                ccResponse.RefCreditCard = bookingModel.RefCreditCard;
                SaveCreditCardResponse(ccResponse, tdTransaction);
            }
        }
        /// <summary>
        /// Copies the gateway's card details onto the booking's card, encrypting the PAN and
        /// expiry, then upserts the card. The id and CRN returned by the procedure replace the
        /// model's values.
        /// </summary>
        private void SaveCreditCard(BookingModel bookingModel, TokenisedCard tokenisedCard, ITDTransaction tdTransaction = null)
        {
            if (tokenisedCard.IsNew)
                bookingModel.CreditCard.Id = null;
            // The card type is found by matching the gateway's scheme name to a type description,
            // ignoring case; an unmatched scheme leaves RefCardType null.
            bookingModel.CreditCard.RefCardType = _CreditCardType.Find(cc => cc.Description.Equals(tokenisedCard.Scheme, StringComparison.InvariantCultureIgnoreCase))?.Id;
            bookingModel.CreditCard.CreditCardNumber = SLib.Security.TransCrypt.Encrypt(tokenisedCard.PAN, CryptAlgorithmEnum.AES, "<encryption-key>");
            bookingModel.CreditCard.ExpiryMonth = SLib.Security.TransCrypt.Encrypt(tokenisedCard.ExpiryMonth, CryptAlgorithmEnum.AES, "<encryption-key>");
            bookingModel.CreditCard.ExpiryYear = SLib.Security.TransCrypt.Encrypt(tokenisedCard.ExpiryYear, CryptAlgorithmEnum.AES, "<encryption-key>");
            bookingModel.CreditCard.IsActive = true;
            bookingModel.CreditCard.IsRegistered = false;
            // The card is default when the token is marked to save for future use or the holder is
            // marked default; a missing CardHolderDetail counts as not default.
            bookingModel.CreditCard.IsDefault = tokenisedCard.SaveCardForFuture || tokenisedCard.CardHolderDetail?.IsDefault == true;
            bookingModel.CreditCard.Email = tokenisedCard.CardHolderDetail?.Email;
            bookingModel.CreditCard.IsRequiredTaxInvoice = tokenisedCard.CardHolderDetail?.IsRequiredTaxInvoice ?? false;
            bookingModel.CreditCard.FrequentFlyerNumber = tokenisedCard.CardHolderDetail?.FrequentFlyerNumber;
            bookingModel.CreditCard.RefTitle = tokenisedCard.CardHolderDetail?.RefTitle;
            // The names fall back to the values already on the card when the holder detail or its
            // name is null, so names set earlier are kept.
            bookingModel.CreditCard.FirstName = tokenisedCard.CardHolderDetail?.FirstName ?? bookingModel.CreditCard.FirstName;
            bookingModel.CreditCard.LastName = tokenisedCard.CardHolderDetail?.LastName ?? bookingModel.CreditCard.LastName;
            bookingModel.CreditCard.RefClientAccount = bookingModel.RefClient;

            var tdTran = tdTransaction ?? m_DB.BeginTransaction();
            // The whole command setup and execution runs inside the callback passed to
            // ExecuteTDCommand, with the command created on the chosen transaction.
            m_DB.ExecuteTDCommand(m_DB.CreateCommand("GSCreditCard_IU", string.Empty, tdTran), cmd =>
            {
                m_DB.AddParameter(cmd, "P_RefBooking", DBType.Long).Value = bookingModel.Id;
                m_DB.AddParameter(cmd, "P_ID", DBType.Long).Value = bookingModel.CreditCard.Id;
                m_DB.AddParameter(cmd, "P_RefClient", DBType.Long).Value = bookingModel.CreditCard.RefClientAccount;
                m_DB.AddParameter(cmd, "P_RefCreditCardType", DBType.Long).Value = bookingModel.CreditCard.RefCardType;
                m_DB.AddParameter(cmd, "P_CreditCardNumber", DBType.String).Value = bookingModel.CreditCard.CreditCardNumber;
                m_DB.AddParameter(cmd, "P_CreditCardName", DBType.String).Value = bookingModel.CreditCard.NameOnCard;
                m_DB.AddParameter(cmd, "P_CreditCardExpiryMonth", DBType.String).Value = bookingModel.CreditCard.ExpiryMonth;
                m_DB.AddParameter(cmd, "P_CreditCardExpiryYear", DBType.String).Value = bookingModel.CreditCard.ExpiryYear;
                m_DB.AddParameter(cmd, "P_RefUser", DBType.Long).Value = _UserIDToSave;
                m_DB.AddParameter(cmd, "P_IsActive", DBType.Bool).Value = bookingModel.CreditCard.IsActive;
                m_DB.AddParameter(cmd, "P_RefPassenger", DBType.Long).Value = bookingModel.CreditCard.RefPassenger;
                m_DB.AddParameter(cmd, "P_IsRegistered", DBType.Bool).Value = bookingModel.CreditCard.IsRegistered;
                m_DB.AddParameter(cmd, "P_CRNNumber_I", DBType.String).Value = bookingModel.CreditCard.CRNNumber;
                m_DB.AddParameter(cmd, "P_RefBrandPort", DBType.Long).Value = bookingModel.CreditCard.RefBrandPort;
                m_DB.AddParameter(cmd, "P_IsDefault", DBType.Bool).Value = bookingModel.CreditCard.IsDefault;
                m_DB.AddParameter(cmd, "P_Email", DBType.String).Value = bookingModel.CreditCard.Email;
                m_DB.AddParameter(cmd, "P_IsRequiredTaxInvoice", DBType.Bool).Value = bookingModel.CreditCard.IsRequiredTaxInvoice;
                m_DB.AddParameter(cmd, "P_FrequentFlyerNo", DBType.String).Value = bookingModel.CreditCard.FrequentFlyerNumber;
                m_DB.AddParameter(cmd, "P_RefTitle", DBType.Long).Value = bookingModel.CreditCard.RefTitle;
                m_DB.AddParameter(cmd, "P_FirstName", DBType.String).Value = bookingModel.CreditCard.FirstName;
                m_DB.AddParameter(cmd, "P_LastName", DBType.String).Value = bookingModel.CreditCard.LastName;
                m_DB.AddParameter(cmd, "P_AuthorisedPerson", DBType.String).Value = bookingModel.CreditCard.AuthorisedPerson;
                m_DB.AddParameter(cmd, "P_CompanyPosition", DBType.String).Value = bookingModel.CreditCard.CompanyPosition;
                var retVal = m_DB.AddParameter(cmd, "P_Result", DBType.Long, ParameterDirection.Output);
                var retCRNVal = m_DB.AddParameter(cmd, "P_CRNNumber", DBType.String, ParameterDirection.Output);
                try
                {
                    m_DB.ExecuteNonQuery(cmd);
                    // The id and CRN from the procedure overwrite the model's values. Later steps,
                    // such as linking the response row through RefCreditCard, use what the
                    // database returned.
                    bookingModel.CreditCard.Id = Convert.ToInt64(retVal.Value);
                    bookingModel.RefCreditCard = bookingModel.CreditCard.Id;
                    bookingModel.CreditCard.CRNNumber = Convert.ToString(retCRNVal.Value);
                }
                catch (Exception ex)
                {
                    DBManager.LogCommandError("SaveCreditCard", ex, cmd, _Log);
                    // Rolls back only a transaction this method opened. The rethrow skips the
                    // commit below, so a caller's transaction stays open for the caller to handle.
                    if (tdTransaction == null)
                        tdTran.Rollback();
                    throw;
                }
            });
            if (tdTransaction == null)
                tdTran.Commit();
        }
        /// <summary>
        /// Inserts or updates one gateway result row through CreditCardResponse_IU, sending a fixed
        /// payment type value, and writes the returned id back onto the response object.
        /// Transaction handling is the same as in SaveCreditCard.
        /// </summary>
        private void SaveCreditCardResponse(CreditCardResponse creditCardResponse, ITDTransaction tdTransaction = null)
        {
            var tdTran = tdTransaction ?? m_DB.BeginTransaction();
            m_DB.ExecuteTDCommand(m_DB.CreateCommand("CreditCardResponse_IU", string.Empty, tdTran), cmd =>
            {
                m_DB.AddParameter(cmd, "P_BatchId", DBType.Long).Value = creditCardResponse.BatchId;
                m_DB.AddParameter(cmd, "P_Id", DBType.Long).Value = creditCardResponse.Id;
                m_DB.AddParameter(cmd, "P_txnID", DBType.String).Value = creditCardResponse.txnID;
                m_DB.AddParameter(cmd, "P_TransactionObjectID", DBType.Long).Value = creditCardResponse.TransactionObjectID;
                m_DB.AddParameter(cmd, "P_responseCode", DBType.String).Value = creditCardResponse.responseCode;
                m_DB.AddParameter(cmd, "P_responseText", DBType.String).Value = creditCardResponse.responseText;
                m_DB.AddParameter(cmd, "P_statusCode", DBType.String).Value = creditCardResponse.statusCode;
                m_DB.AddParameter(cmd, "P_statusDescription", DBType.String).Value = creditCardResponse.statusDescription;
                m_DB.AddParameter(cmd, "P_successful", DBType.Bool).Value = creditCardResponse.successful;
                m_DB.AddParameter(cmd, "P_settlementDate", DBType.DateTime).Value = creditCardResponse.settlementDate;
                m_DB.AddParameter(cmd, "P_messageID", DBType.String).Value = creditCardResponse.messageID;
                m_DB.AddParameter(cmd, "P_messageTimestamp", DBType.String).Value = creditCardResponse.messageTimestamp;
                m_DB.AddParameter(cmd, "P_CRNNumber", DBType.String).Value = creditCardResponse.CRNNumber;
                m_DB.AddParameter(cmd, "P_PAN", DBType.String).Value = creditCardResponse.PAN;
                m_DB.AddParameter(cmd, "P_TransactionDate", DBType.DateTime).Value = creditCardResponse.TransactionDate;
                m_DB.AddParameter(cmd, "P_TransactionAmount", DBType.Amount).Value = creditCardResponse.TransactionAmount;
                m_DB.AddParameter(cmd, "P_RefCreditCardTransactionObject", DBType.Long).Value = creditCardResponse.RefCreditCardTransactionObject;
                m_DB.AddParameter(cmd, "P_RefCreditCardTransactionStatus", DBType.Long).Value = creditCardResponse.RefCreditCardTransactionStatus;
                m_DB.AddParameter(cmd, "P_RefCreditCardTransactionType", DBType.Long).Value = creditCardResponse.RefCreditCardTransactionType;
                m_DB.AddParameter(cmd, "P_RefUser", DBType.String).Value = _UserIDToSave;
                m_DB.AddParameter(cmd, "P_RefCreditCard", DBType.Long).Value = creditCardResponse.RefCreditCard;
                m_DB.AddParameter(cmd, "P_OrderId", DBType.String).Value = creditCardResponse.OrderId;
                m_DB.AddParameter(cmd, "P_RefPaymentType", DBType.Long).Value = 2L;
                var retId = m_DB.AddParameter(cmd, "P_Result", DBType.Long, ParameterDirection.Output);
                try
                {
                    cmd.ExecuteNonQuery();
                    // Storing the returned id on the object lets the caller see which row was
                    // written.
                    creditCardResponse.Id = Convert.ToInt64(retId.Value);
                }
                catch (Exception ex)
                {
                    // Same error path as SaveCreditCard: log the command, roll back only an owned
                    // transaction, and rethrow so the commit below is skipped.
                    DBManager.LogCommandError("SaveCreditCardResponse", ex, cmd, _Log);
                    if (tdTransaction == null)
                        tdTran.Rollback();
                    throw;
                }
            });
            if (tdTransaction == null)
                tdTran.Commit();
        }
        /// <summary>
        /// Returns an empty string on success, with creditCardResponse filled in. Otherwise it
        /// returns a message and leaves creditCardResponse null. Exceptions from validation or the
        /// gateway are logged and replaced by a generic message, so callers check the string and
        /// the out value.
        /// </summary>
        public string CreatePayment(PaymentRequest paymentRequest, out CreditCardResponse creditCardResponse)
        {
            creditCardResponse = null;
            try
            {
                _Log.Debug($"createPayment {paymentRequest.AmountToCharge}");
                // A non-empty validation message is returned as it is, and the gateway is not
                // called.
                var validationStatus = ValidatePaymentRequest(paymentRequest, true);
                if (!string.IsNullOrEmpty(validationStatus))
                    return validationStatus;

                #region CC Payment v2
                var paymentResponse = SecurePayAPIController.Instance.CreatePayment(paymentRequest);
                // A missing response or a response without a Payment gives this message, with
                // creditCardResponse still null.
                if (paymentResponse?.Payment == null)
                {
                    return "Payment not made!";
                }

                // The gateway amount is divided by 100, so 12550 becomes 125.50. The response text
                // is "code : message" when an error code exists, otherwise just the gateway
                // message. A payment counts as successful only if ApprovedCodes holds its response
                // code; a null ApprovedCodes gives false. The transaction and settlement dates are
                // both taken from CreatedAt.
                creditCardResponse = new CreditCardResponse
                {
                    txnID = paymentResponse.Payment.BankTransactionId,
                    responseCode = paymentResponse.Payment.GatewayResponseCode,
                    responseText = (string.IsNullOrEmpty(paymentResponse.Payment.ErrorCode) ? "" : paymentResponse.Payment.ErrorCode + " : ") + paymentResponse.Payment.GatewayResponseMessage,
                    TransactionAmount = Convert.ToDecimal(paymentResponse.Payment.Amount) / 100,
                    CreatedOn = DateTime.Now,
                    UpdatedOn = DateTime.Now,
                    RefCreditCardTransactionType = CreditCardPeriodicItemActionEnum.Sale,
                    TransactionDate = Convert.ToDateTime(paymentResponse.Payment.CreatedAt),
                    statusCode = paymentResponse.Payment.GatewayResponseCode,
                    statusDescription = paymentResponse.Payment.Status,
                    successful = ApprovedCodes?.Contains(paymentResponse.Payment.GatewayResponseCode) == true,
                    settlementDate = Convert.ToDateTime(paymentResponse.Payment.CreatedAt),
                    messageID = paymentRequest.IdempotencyKey,
                    messageTimestamp = paymentResponse.Payment.CreatedAt,
                    OrderId = paymentRequest.OrderID
                };
                return string.Empty;
                #endregion
            }
            catch (Exception ex)
            {
                _Log.Error(ex);
                return "There is some error please contact to your Administrator!";
            }
        }
        #endregion
        /// <summary>
        /// Starts a System.Threading.Timer that calls DNSCacheHereMap once at once (zero due time)
        /// and then every HereMapCheckFrequency seconds. Holding it in m_HereTimer keeps a
        /// reference, so the timer is not collected while the provider lives.
        /// </summary>
        public void SetupHereMapCheck()
        {
            _Log.Info("SetupHereMapCheck is starting.");
            m_HereTimer = new Timer(DNSCacheHereMap, null, TimeSpan.Zero, TimeSpan.FromSeconds(m_Settings.HereMapCheckFrequency));
        }
    }
}
