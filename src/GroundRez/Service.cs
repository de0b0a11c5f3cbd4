namespace JalneNia.SoapAPI.LanneRia.GroundRez {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public partial class PricingRequest {
        
        private System.Guid sourceGUIDField;
        
        private string corporateCodeField;
        
        private ServiceProfileInfo profileInformationField;
        
        private ServiceRequest[] serviceField;
        
        private long soapRequestIDField;
        
        private System.DateTime soapRequestDateTimeField;

        public System.Guid SourceGUID {
            get {
                return this.sourceGUIDField;
            }
            set {
                this.sourceGUIDField = value;
            }
        }
        
        public string CorporateCode {
            get {
                return this.corporateCodeField;
            }
            set {
                this.corporateCodeField = value;
            }
        }
        
        public ServiceProfileInfo ProfileInformation {
            get {
                return this.profileInformationField;
            }
            set {
                this.profileInformationField = value;
            }
        }
        
        public ServiceRequest[] Service {
            get {
                return this.serviceField;
            }
            set {
                this.serviceField = value;
            }
        }
        
        public long SoapRequestID {
            get {
                return this.soapRequestIDField;
            }
            set {
                this.soapRequestIDField = value;
            }
        }
        
        public System.DateTime SoapRequestDateTime {
            get {
                return this.soapRequestDateTimeField;
            }
            set {
                this.soapRequestDateTimeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public partial class ServiceProfileInfo {
        
        private string divisionNameField;
        
        private string costCenterNameField;
        
        private string projectNameField;
        
        private string officeNameField;
        
        private string employeeNameField;
        
        private string levelNameField;

        public string DivisionName {
            get {
                return this.divisionNameField;
            }
            set {
                this.divisionNameField = value;
            }
        }
        
        public string CostCenterName {
            get {
                return this.costCenterNameField;
            }
            set {
                this.costCenterNameField = value;
            }
        }
        
        public string ProjectName {
            get {
                return this.projectNameField;
            }
            set {
                this.projectNameField = value;
            }
        }
        
        public string OfficeName {
            get {
                return this.officeNameField;
            }
            set {
                this.officeNameField = value;
            }
        }
        
        public string EmployeeName {
            get {
                return this.employeeNameField;
            }
            set {
                this.employeeNameField = value;
            }
        }
        
        public string LevelName {
            get {
                return this.levelNameField;
            }
            set {
                this.levelNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ServiceSoap", Namespace="http://www.groundrez.com/groundrez")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BookingInfo))]
    public partial class Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GetPricingInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback BookOperationCompleted;
        
        private System.Threading.SendOrPostCallback CancelBookingOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public Service() {
            this.Url = global::JalneNia.SoapAPI.LanneRia.Properties.Settings.Default.JalneNia_SoapAPI_LanneRia_GroundRez_Service;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event GetPricingInfoCompletedEventHandler GetPricingInfoCompleted;
        
        public event BookCompletedEventHandler BookCompleted;
        
        public event CancelBookingCompletedEventHandler CancelBookingCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.groundrez.com/groundrez/GetPricingInfo", RequestNamespace="http://www.groundrez.com/groundrez", ResponseNamespace="http://www.groundrez.com/groundrez", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ProvidersPricing[] GetPricingInfo(PricingRequest pPricingRequest) {
            object[] results = this.Invoke("GetPricingInfo", new object[] {
                        pPricingRequest});
            return ((ProvidersPricing[])(results[0]));
        }
        
        public void GetPricingInfoAsync(PricingRequest pPricingRequest) {
            this.GetPricingInfoAsync(pPricingRequest, null);
        }
        
        public void GetPricingInfoAsync(PricingRequest pPricingRequest, object userState) {
            if ((this.GetPricingInfoOperationCompleted == null)) {
                this.GetPricingInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPricingInfoOperationCompleted);
            }
            this.InvokeAsync("GetPricingInfo", new object[] {
                        pPricingRequest}, this.GetPricingInfoOperationCompleted, userState);
        }
        
        private void OnGetPricingInfoOperationCompleted(object arg) {
            if ((this.GetPricingInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPricingInfoCompleted(this, new GetPricingInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.groundrez.com/groundrez/Book", RequestNamespace="http://www.groundrez.com/groundrez", ResponseNamespace="http://www.groundrez.com/groundrez", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BookingResponse[] Book(BookingRequest pBookingRequest) {
            object[] results = this.Invoke("Book", new object[] {
                        pBookingRequest});
            return ((BookingResponse[])(results[0]));
        }
        
        public void BookAsync(BookingRequest pBookingRequest) {
            this.BookAsync(pBookingRequest, null);
        }
        
        public void BookAsync(BookingRequest pBookingRequest, object userState) {
            if ((this.BookOperationCompleted == null)) {
                this.BookOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBookOperationCompleted);
            }
            this.InvokeAsync("Book", new object[] {
                        pBookingRequest}, this.BookOperationCompleted, userState);
        }
        
        private void OnBookOperationCompleted(object arg) {
            if ((this.BookCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BookCompleted(this, new BookCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.groundrez.com/groundrez/CancelBooking", RequestNamespace="http://www.groundrez.com/groundrez", ResponseNamespace="http://www.groundrez.com/groundrez", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CancelResponse CancelBooking(CancelRequest pCancelRequest) {
            object[] results = this.Invoke("CancelBooking", new object[] {
                        pCancelRequest});
            return ((CancelResponse)(results[0]));
        }
        
        public void CancelBookingAsync(CancelRequest pCancelRequest) {
            this.CancelBookingAsync(pCancelRequest, null);
        }
        
        public void CancelBookingAsync(CancelRequest pCancelRequest, object userState) {
            if ((this.CancelBookingOperationCompleted == null)) {
                this.CancelBookingOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCancelBookingOperationCompleted);
            }
            this.InvokeAsync("CancelBooking", new object[] {
                        pCancelRequest}, this.CancelBookingOperationCompleted, userState);
        }
        
        private void OnCancelBookingOperationCompleted(object arg) {
            if ((this.CancelBookingCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CancelBookingCompleted(this, new CancelBookingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public partial class CancelResponse {
        
        private Error[] errorsField;
        
        private bool cancelSuccessfulField;

        private Charge chargesField;

        private string cancelConfirmationNumberField;

        private string originalConfirmationNoField;

        private int bookingPlatformIdField;

        private int fulfillmentProviderIdField;
        
        private long soapRequestIDField;

        public Error[] Errors {
            get {
                return this.errorsField;
            }
            set {
                this.errorsField = value;
            }
        }
        
        public bool CancelSuccessful {
            get {
                return this.cancelSuccessfulField;
            }
            set {
                this.cancelSuccessfulField = value;
            }
        }
        
        public Charge Charges {
            get {
                return this.chargesField;
            }
            set {
                this.chargesField = value;
            }
        }
        
        public string CancelConfirmationNumber {
            get {
                return this.cancelConfirmationNumberField;
            }
            set {
                this.cancelConfirmationNumberField = value;
            }
        }
        
        public string OriginalConfirmationNo {
            get {
                return this.originalConfirmationNoField;
            }
            set {
                this.originalConfirmationNoField = value;
            }
        }

        public int BookingPlatformId {
            get {
                return this.bookingPlatformIdField;
            }
            set {
                this.bookingPlatformIdField = value;
            }
        }

        public int FulfillmentProviderId {
            get {
                return this.fulfillmentProviderIdField;
            }
            set {
                this.fulfillmentProviderIdField = value;
            }
        }

        public long SoapRequestID {
            get {
                return this.soapRequestIDField;
            }
            set {
                this.soapRequestIDField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public partial class Error {
        
        private int errorCodeField;
        
        private string descriptionField;

        public int ErrorCode {
            get {
                return this.errorCodeField;
            }
            set {
                this.errorCodeField = value;
            }
        }
        
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public partial class Charge {
        
        private decimal lateNightHolidaySurchargeField;
        
        private decimal customerServiceChargeField;
        
        private decimal airportFeesField;
        
        private decimal sTCField;
        
        private decimal parkingField;
        
        private decimal tollsField;
        
        private decimal gratuityField;
        
        private decimal baseField;
        
        private decimal adminField;
        
        private decimal taxField;
        
        private decimal totalField;
        
        private bool discountedField;
        
        private decimal discountField;

        public decimal LateNightHolidaySurcharge {
            get {
                return this.lateNightHolidaySurchargeField;
            }
            set {
                this.lateNightHolidaySurchargeField = value;
            }
        }
        
        public decimal CustomerServiceCharge {
            get {
                return this.customerServiceChargeField;
            }
            set {
                this.customerServiceChargeField = value;
            }
        }
        
        public decimal AirportFees {
            get {
                return this.airportFeesField;
            }
            set {
                this.airportFeesField = value;
            }
        }
        
        public decimal STC {
            get {
                return this.sTCField;
            }
            set {
                this.sTCField = value;
            }
        }
        
        public decimal Parking {
            get {
                return this.parkingField;
            }
            set {
                this.parkingField = value;
            }
        }
        
        public decimal Tolls {
            get {
                return this.tollsField;
            }
            set {
                this.tollsField = value;
            }
        }
        
        public decimal Gratuity {
            get {
                return this.gratuityField;
            }
            set {
                this.gratuityField = value;
            }
        }
        
        public decimal Base {
            get {
                return this.baseField;
            }
            set {
                this.baseField = value;
            }
        }
        
        public decimal Admin {
            get {
                return this.adminField;
            }
            set {
                this.adminField = value;
            }
        }
        
        public decimal Tax {
            get {
                return this.taxField;
            }
            set {
                this.taxField = value;
            }
        }
        
        public decimal Total {
            get {
                return this.totalField;
            }
            set {
                this.totalField = value;
            }
        }
        
        public bool Discounted {
            get {
                return this.discountedField;
            }
            set {
                this.discountedField = value;
            }
        }
        
        public decimal Discount {
            get {
                return this.discountField;
            }
            set {
                this.discountField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CancelRequest))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public partial class BookingInfo {
        
        private System.Guid sourceGUIDField;
        
        private int reservationNoField;
        
        private string confirmationNoField;
        
        private int bookingPlatformIdField;
        
        private int fulfillmentProviderIdField;
        
        private int systemBReservationNoField;
        
        private int systemBBookingPlatformIdField;
        
        private int systemBFulfillmentProviderIdField;

        public System.Guid SourceGUID {
            get {
                return this.sourceGUIDField;
            }
            set {
                this.sourceGUIDField = value;
            }
        }
        
        public int ReservationNo {
            get {
                return this.reservationNoField;
            }
            set {
                this.reservationNoField = value;
            }
        }
        
        public string ConfirmationNo {
            get {
                return this.confirmationNoField;
            }
            set {
                this.confirmationNoField = value;
            }
        }
        
        public int BookingPlatformId {
            get {
                return this.bookingPlatformIdField;
            }
            set {
                this.bookingPlatformIdField = value;
            }
        }
        
        public int FulfillmentProviderId {
            get {
                return this.fulfillmentProviderIdField;
            }
            set {
                this.fulfillmentProviderIdField = value;
            }
        }
        
        public int SystemBReservationNo {
            get {
                return this.systemBReservationNoField;
            }
            set {
                this.systemBReservationNoField = value;
            }
        }
        
        public int SystemBBookingPlatformId {
            get {
                return this.systemBBookingPlatformIdField;
            }
            set {
                this.systemBBookingPlatformIdField = value;
            }
        }
        
        public int SystemBFulfillmentProviderId {
            get {
                return this.systemBFulfillmentProviderIdField;
            }
            set {
                this.systemBFulfillmentProviderIdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public partial class CancelRequest : BookingInfo {
        
        private Booker bookerInformationField;
        
        private long soapRequestIDField;
        
        private System.DateTime soapRequestDateTimeField;
        
        private string corporateCodeField;

        public Booker BookerInformation {
            get {
                return this.bookerInformationField;
            }
            set {
                this.bookerInformationField = value;
            }
        }
        
        public long SoapRequestID {
            get {
                return this.soapRequestIDField;
            }
            set {
                this.soapRequestIDField = value;
            }
        }
        
        public System.DateTime SoapRequestDateTime {
            get {
                return this.soapRequestDateTimeField;
            }
            set {
                this.soapRequestDateTimeField = value;
            }
        }
        
        public string CorporateCode {
            get {
                return this.corporateCodeField;
            }
            set {
                this.corporateCodeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public partial class Booker {
        
        private string nameField;
        
        private string phoneField;
        
        private string emailField;
        
        private string locationField;
        
        private string iATAField;
        
        private string aRCNumberField;
        
        private string additionalEmailsField;

        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string Phone {
            get {
                return this.phoneField;
            }
            set {
                this.phoneField = value;
            }
        }
        
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        public string Location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        public string IATA {
            get {
                return this.iATAField;
            }
            set {
                this.iATAField = value;
            }
        }
        
        public string ARCNumber {
            get {
                return this.aRCNumberField;
            }
            set {
                this.aRCNumberField = value;
            }
        }
        
        public string AdditionalEmails {
            get {
                return this.additionalEmailsField;
            }
            set {
                this.additionalEmailsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public partial class ProviderInfo {
        
        private string airportPickupNoteField;
        
        private int fulfillmentProviderIdField;
        
        private string providerIDField;
        
        private int bookingPlatformIdField;
        
        private string bookingPartnerNameField;
        
        private string providerNameField;
        
        private Address contactAddressField;
        
        private string phoneField;
        
        private string eMailField;
        
        private string notesField;
        
        private int systemBBookingPlatformIdField;
        
        private int systemBProviderIdField;
        
        private string additionalInfoField;

        public string AirportPickupNote {
            get {
                return this.airportPickupNoteField;
            }
            set {
                this.airportPickupNoteField = value;
            }
        }
        
        public int FulfillmentProviderId {
            get {
                return this.fulfillmentProviderIdField;
            }
            set {
                this.fulfillmentProviderIdField = value;
            }
        }
        
        public string ProviderID {
            get {
                return this.providerIDField;
            }
            set {
                this.providerIDField = value;
            }
        }
        
        public int BookingPlatformId {
            get {
                return this.bookingPlatformIdField;
            }
            set {
                this.bookingPlatformIdField = value;
            }
        }
        
        public string BookingPartnerName {
            get {
                return this.bookingPartnerNameField;
            }
            set {
                this.bookingPartnerNameField = value;
            }
        }
        
        public string ProviderName {
            get {
                return this.providerNameField;
            }
            set {
                this.providerNameField = value;
            }
        }
        
        public Address ContactAddress {
            get {
                return this.contactAddressField;
            }
            set {
                this.contactAddressField = value;
            }
        }
        
        public string Phone {
            get {
                return this.phoneField;
            }
            set {
                this.phoneField = value;
            }
        }
        
        public string EMail {
            get {
                return this.eMailField;
            }
            set {
                this.eMailField = value;
            }
        }
        
        public string Notes {
            get {
                return this.notesField;
            }
            set {
                this.notesField = value;
            }
        }
        
        public int SystemBBookingPlatformId {
            get {
                return this.systemBBookingPlatformIdField;
            }
            set {
                this.systemBBookingPlatformIdField = value;
            }
        }
        
        public int SystemBProviderId {
            get {
                return this.systemBProviderIdField;
            }
            set {
                this.systemBProviderIdField = value;
            }
        }
        
        public string AdditionalInfo {
            get {
                return this.additionalInfoField;
            }
            set {
                this.additionalInfoField = value;
            }
        }
    }
}
