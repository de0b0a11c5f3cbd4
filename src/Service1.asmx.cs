/*
 * Exposes pricing, booking and cancellation as ASMX SOAP operations that take and return the
 * GroundRez message types. Each operation hands the request to the data provider's GetQuote,
 * SaveBooking or CancelBooking, with null as the second argument, and returns what comes back. Any
 * exception is logged with all its messages and becomes a reply carrying one Error built from the
 * configured contact details. Test only tries to deserialize an XML string as a BookingRequest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;

using JalneNia.SoapAPI.LanneRia.GroundRez;

using Tools = JalneNia.SoapAPI.LanneRia.Tools;

namespace JalneNia.SoapAPI.LanneRia {
    /// <summary>
    /// This is the same namespace as the GroundRez client binding, so requests and replies use the
    /// element names the GroundRez types serialize to.
    /// </summary>
    [WebService(Namespace = "http://www.groundrez.com/groundrez")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class Service : WebService {
        
        private Database.DataProvider _Dp= Database.DataProvider.Instance;
        /// <summary>
        /// In a static initializer GetCurrentMethod is the static constructor, so DeclaringType is
        /// this Service class and the logger is named for it.
        /// </summary>
        private static readonly SLib.Logger.ILogWrapper _Log = SLib.Logger.LogWrapperManager.GetLogWrapper(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, null);
        private readonly Tools.Settings m_Settings = Tools.Settings.Instance;
        /// <summary>
        /// No exception reaches the caller as a SOAP fault. Any failure becomes a one-entry reply
        /// whose Error carries the exception's own message and the operator's contact phone and
        /// e-mail; the messages of its inner exceptions go to the log only.
        /// </summary>
        [WebMethod]
        public ProvidersPricing[] GetPricingInfo(PricingRequest pPricingRequest) {
            // The asterisk line only marks the start of each call in the debug log.
            _Log.Debug("*******************************************************************************************");
            List<ProvidersPricing> replyProvidersPricing;
            try {
                replyProvidersPricing = _Dp.GetQuote(pPricingRequest, null);
            } catch(Exception e) {
                string errorMessage = Tools.Common.GetFullExceptionMessages(e);
                _Log.Error("GetPricingInfo Error: " + errorMessage);
                replyProvidersPricing = new List<ProvidersPricing>(); 
                // The fallback always holds exactly one entry, named after the configured
                // provider, so the client gets the error in place of a priced provider rather than
                // an empty array.
                replyProvidersPricing.Add(new ProvidersPricing() 
                { FulfillmentProviderName = m_Settings.ProviderInfoName,
                    Errors = new Error[] { new Error() {
                            // Every caught failure uses code 0, so the cause is only in
                            // Description.
                            ErrorCode = 0,
                            Description =
                                $"Error={e.Message}. There was an error quoting your booking. Please try again later or contact us on " +
                                $"{m_Settings.ProviderInfoContactNumber} or {m_Settings.ProviderInfoContactEmail} get a quote for your booking."}} });
            }
            return replyProvidersPricing.ToArray();
        }
        
        [WebMethod]
        public BookingResponse[] Book(BookingRequest pBookingRequest) {
            _Log.Debug("*******************************************************************************************");
            List<BookingResponse> replyBookingResponses;
            try {
                replyBookingResponses = _Dp.SaveBooking(pBookingRequest, null);
            } catch (Exception e) {
                string errorMessage = Tools.Common.GetFullExceptionMessages(e);
                _Log.Error("Book Error: " + errorMessage);
                replyBookingResponses = new List<BookingResponse>();
                // Unlike the quote fallback, the provider details come from BuildProviderInfo with
                // null and zero ids.
                replyBookingResponses.Add(new BookingResponse() {
                    ProviderInfo = Tools.Common.BuildProviderInfo(null,0,0),
                    Errors = new Error[] { new Error() {
                            ErrorCode = 0,
                            Description =
                            $"Error={e.Message}. There was an error making your booking. Please try again later or contact us on " +
                            $"{m_Settings.ProviderInfoContactNumber} or {m_Settings.ProviderInfoContactEmail} get a make your booking."}} });
            }
            return replyBookingResponses.ToArray();
        }

        [WebMethod]
        public bool Test(string xmlstring) {
            // Nothing is kept from the deserialized request: it returns true when the XML parses,
            // and on bad XML the serializer's exception leaves the method instead of a false
            // result.
            System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(BookingRequest));
            using (System.IO.StringReader sr = new System.IO.StringReader(xmlstring)) {
                BookingRequest brTemp = (BookingRequest)xs.Deserialize(sr);
            }
            return true;
        }

        [WebMethod]
        public CancelResponse CancelBooking(CancelRequest pCancelRequest) {
            _Log.Debug("*******************************************************************************************");
            // The try either takes the provider's reply or the catch builds one, so null is
            // returned only if the provider itself returns null.
            CancelResponse reply = null;
            try {
                reply = _Dp.CancelBooking(pCancelRequest, null);
            } catch (Exception e) {
                string errorMessage = Tools.Common.GetFullExceptionMessages(e);
                _Log.Error("CancelBooking Error: " + errorMessage);
                // The failure reply copies the request's platform, provider and SOAP request ids
                // so the caller can match it, while the confirmation number and charges stay null.
                reply = new CancelResponse() {
                    CancelConfirmationNumber = null,
                    CancelSuccessful = false,
                    Charges = null,
                    BookingPlatformId = pCancelRequest.BookingPlatformId,
                    FulfillmentProviderId = pCancelRequest.FulfillmentProviderId,
                    SoapRequestID = pCancelRequest.SoapRequestID,
                    Errors = new Error[] { new Error() {
                            ErrorCode = 0,
                            Description =
                                $"Error={e.Message}. There was an error cancelling your booking. Please contact us on " +
                                $"{m_Settings.ProviderInfoContactNumber} or {m_Settings.ProviderInfoContactEmail} immediately to cancel your booking."}} };
            }
            return reply;
        }
    }
}
