#pragma warning disable 1591

namespace JalneNia.SoapAPI.LanneRia.GroundRez {
    using System;
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ChildSeatRequirement {
        
        private ChildSeatTypes childSeatTypeField;
        
        private int noOfSeatsField;
        
        /// <remarks/>
        public ChildSeatTypes ChildSeatType {
            get {
                return this.childSeatTypeField;
            }
            set {
                this.childSeatTypeField = value;
            }
        }
        
        /// <remarks/>
        public int NoOfSeats {
            get {
                return this.noOfSeatsField;
            }
            set {
                this.noOfSeatsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public partial class LimoTaxi {
        
        private int purposeofRideIdField;
        
        private bool isReturnTripField;
        
        private string originalConfirmationNoField;
        
        private int originalBookingPlatformIdField;
        
        private int originalFulfillmentProviderIdField;
        
        private int uniqueIdField;
        
        private int systemBOriginalBookingPlatformIdField;
        
        private int systemBOriginalFulfillmentProviderIdField;
        
        private int systemBUniqueIdField;
        
        private string dispatchInstructionsField;
        
        private string driverInstructionsField;
        
        private string referenceField;
        
        private decimal asDirectedDurationField;
        
        private string[] attributesField;
        
        private string notesField;
        
        private Stop[] stopInfoField;
        
        private MessageTypes messageTypeField;
        
        private string vehicleTypeField;
        
        private ProvidersPricing providersPricingField;
        
        private int reasonCodeField;
        
        private int noOfLuggageField;
        
        private int noOfPassengersField;
        
        private int noOfChildrenField;
        
        private ChildSeatRequirement[] childSeatsField;
        
        private string dealCodeField;
        
        /// <remarks/>
        public int PurposeofRideId {
            get {
                return this.purposeofRideIdField;
            }
            set {
                this.purposeofRideIdField = value;
            }
        }
        
        /// <remarks/>
        public bool IsReturnTrip {
            get {
                return this.isReturnTripField;
            }
            set {
                this.isReturnTripField = value;
            }
        }
        
        /// <remarks/>
        public string OriginalConfirmationNo {
            get {
                return this.originalConfirmationNoField;
            }
            set {
                this.originalConfirmationNoField = value;
            }
        }
        
        /// <remarks/>
        public int OriginalBookingPlatformId {
            get {
                return this.originalBookingPlatformIdField;
            }
            set {
                this.originalBookingPlatformIdField = value;
            }
        }
        
        /// <remarks/>
        public int OriginalFulfillmentProviderId {
            get {
                return this.originalFulfillmentProviderIdField;
            }
            set {
                this.originalFulfillmentProviderIdField = value;
            }
        }
        
        /// <remarks/>
        public int UniqueId {
            get {
                return this.uniqueIdField;
            }
            set {
                this.uniqueIdField = value;
            }
        }
        
        /// <remarks/>
        public int SystemBOriginalBookingPlatformId {
            get {
                return this.systemBOriginalBookingPlatformIdField;
            }
            set {
                this.systemBOriginalBookingPlatformIdField = value;
            }
        }
        
        /// <remarks/>
        public int SystemBOriginalFulfillmentProviderId {
            get {
                return this.systemBOriginalFulfillmentProviderIdField;
            }
            set {
                this.systemBOriginalFulfillmentProviderIdField = value;
            }
        }
        
        /// <remarks/>
        public int SystemBUniqueId {
            get {
                return this.systemBUniqueIdField;
            }
            set {
                this.systemBUniqueIdField = value;
            }
        }
        
        /// <remarks/>
        public string DispatchInstructions {
            get {
                return this.dispatchInstructionsField;
            }
            set {
                this.dispatchInstructionsField = value;
            }
        }
        
        /// <remarks/>
        public string DriverInstructions {
            get {
                return this.driverInstructionsField;
            }
            set {
                this.driverInstructionsField = value;
            }
        }
        
        /// <remarks/>
        public string Reference {
            get {
                return this.referenceField;
            }
            set {
                this.referenceField = value;
            }
        }
        
        /// <remarks/>
        public decimal AsDirectedDuration {
            get {
                return this.asDirectedDurationField;
            }
            set {
                this.asDirectedDurationField = value;
            }
        }
        
        /// <remarks/>
        public string[] Attributes {
            get {
                return this.attributesField;
            }
            set {
                this.attributesField = value;
            }
        }
        
        /// <remarks/>
        public string Notes {
            get {
                return this.notesField;
            }
            set {
                this.notesField = value;
            }
        }
        
        /// <remarks/>
        public Stop[] StopInfo {
            get {
                return this.stopInfoField;
            }
            set {
                this.stopInfoField = value;
            }
        }
        
        /// <remarks/>
        public MessageTypes MessageType {
            get {
                return this.messageTypeField;
            }
            set {
                this.messageTypeField = value;
            }
        }
        
        /// <remarks/>
        public string VehicleType {
            get {
                return this.vehicleTypeField;
            }
            set {
                this.vehicleTypeField = value;
            }
        }
        
        /// <remarks/>
        public ProvidersPricing ProvidersPricing {
            get {
                return this.providersPricingField;
            }
            set {
                this.providersPricingField = value;
            }
        }
        
        /// <remarks/>
        public int ReasonCode {
            get {
                return this.reasonCodeField;
            }
            set {
                this.reasonCodeField = value;
            }
        }
        
        /// <remarks/>
        public int NoOfLuggage {
            get {
                return this.noOfLuggageField;
            }
            set {
                this.noOfLuggageField = value;
            }
        }
        
        /// <remarks/>
        public int NoOfPassengers {
            get {
                return this.noOfPassengersField;
            }
            set {
                this.noOfPassengersField = value;
            }
        }
        
        /// <remarks/>
        public int NoOfChildren {
            get {
                return this.noOfChildrenField;
            }
            set {
                this.noOfChildrenField = value;
            }
        }
        
        /// <remarks/>
        public ChildSeatRequirement[] ChildSeats {
            get {
                return this.childSeatsField;
            }
            set {
                this.childSeatsField = value;
            }
        }
        
        /// <remarks/>
        public string DealCode {
            get {
                return this.dealCodeField;
            }
            set {
                this.dealCodeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public partial class BillingInfo {
        
        private string cardNameField;
        
        private string cardNumberField;
        
        private string cardTypeField;
        
        private string cardExpiresField;
        
        private string cardValidFromField;
        
        private string cardCVVField;
        
        private Address billingAddressField;
        
        private bool isCardNumberViewedField;
        
        /// <remarks/>
        public string CardName {
            get {
                return this.cardNameField;
            }
            set {
                this.cardNameField = value;
            }
        }
        
        /// <remarks/>
        public string CardNumber {
            get {
                return this.cardNumberField;
            }
            set {
                this.cardNumberField = value;
            }
        }
        
        /// <remarks/>
        public string CardType {
            get {
                return this.cardTypeField;
            }
            set {
                this.cardTypeField = value;
            }
        }
        
        /// <remarks/>
        public string CardExpires {
            get {
                return this.cardExpiresField;
            }
            set {
                this.cardExpiresField = value;
            }
        }
        
        /// <remarks/>
        public string CardValidFrom {
            get {
                return this.cardValidFromField;
            }
            set {
                this.cardValidFromField = value;
            }
        }
        
        /// <remarks/>
        public string CardCVV {
            get {
                return this.cardCVVField;
            }
            set {
                this.cardCVVField = value;
            }
        }
        
        /// <remarks/>
        public Address BillingAddress {
            get {
                return this.billingAddressField;
            }
            set {
                this.billingAddressField = value;
            }
        }
        
        /// <remarks/>
        public bool IsCardNumberViewed {
            get {
                return this.isCardNumberViewedField;
            }
            set {
                this.isCardNumberViewedField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public partial class BookingRequest {
        
        private int originalReservationIdField;
        
        private int systemBOriginalReservationIdField;
        
        private System.Guid sourceGUIDField;
        
        private BillingInfo billingInformationField;
        
        private Passenger[] passengerInformationField;
        
        private Booker bookerInformationField;
        
        private LimoTaxi[] limoTaxiInformationField;
        
        private Parking[] parkingInformationField;
        
        private CarRental[] carRentalInformationField;
        
        private decimal extraAdminChargeField;
        
        private int reasonCodeField;
        
        private long soapRequestIDField;
        
        private System.DateTime soapRequestDateTimeField;
        
        private string corporateCodeField;
        
        private UserDefined[] userDefinedUDFField;
        
        private string pNRLocatorField;
        
        private string sineField;
        
        private string pccField;
        
        private Shuttle[] shuttleInformationField;
        
        private PaymentMethod paymentMethodField;
        
        private string confirmationNumberField;
        
        private string cancelConfirmationNumberField;
        
        private BookingStatus bookingStatusField;
        
        /// <remarks/>
        public int OriginalReservationId {
            get {
                return this.originalReservationIdField;
            }
            set {
                this.originalReservationIdField = value;
            }
        }
        
        /// <remarks/>
        public int SystemBOriginalReservationId {
            get {
                return this.systemBOriginalReservationIdField;
            }
            set {
                this.systemBOriginalReservationIdField = value;
            }
        }
        
        /// <remarks/>
        public System.Guid SourceGUID {
            get {
                return this.sourceGUIDField;
            }
            set {
                this.sourceGUIDField = value;
            }
        }
        
        /// <remarks/>
        public BillingInfo BillingInformation {
            get {
                return this.billingInformationField;
            }
            set {
                this.billingInformationField = value;
            }
        }
        
        /// <remarks/>
        public Passenger[] PassengerInformation {
            get {
                return this.passengerInformationField;
            }
            set {
                this.passengerInformationField = value;
            }
        }
        
        /// <remarks/>
        public Booker BookerInformation {
            get {
                return this.bookerInformationField;
            }
            set {
                this.bookerInformationField = value;
            }
        }
        
        /// <remarks/>
        public LimoTaxi[] LimoTaxiInformation {
            get {
                return this.limoTaxiInformationField;
            }
            set {
                this.limoTaxiInformationField = value;
            }
        }
        
        /// <remarks/>
        public Parking[] ParkingInformation {
            get {
                return this.parkingInformationField;
            }
            set {
                this.parkingInformationField = value;
            }
        }
        
        /// <remarks/>
        public CarRental[] CarRentalInformation {
            get {
                return this.carRentalInformationField;
            }
            set {
                this.carRentalInformationField = value;
            }
        }
        
        /// <remarks/>
        public decimal ExtraAdminCharge {
            get {
                return this.extraAdminChargeField;
            }
            set {
                this.extraAdminChargeField = value;
            }
        }
        
        /// <remarks/>
        public int ReasonCode {
            get {
                return this.reasonCodeField;
            }
            set {
                this.reasonCodeField = value;
            }
        }
        
        /// <remarks/>
        public long SoapRequestID {
            get {
                return this.soapRequestIDField;
            }
            set {
                this.soapRequestIDField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime SoapRequestDateTime {
            get {
                return this.soapRequestDateTimeField;
            }
            set {
                this.soapRequestDateTimeField = value;
            }
        }
        
        /// <remarks/>
        public string CorporateCode {
            get {
                return this.corporateCodeField;
            }
            set {
                this.corporateCodeField = value;
            }
        }
        
        /// <remarks/>
        public UserDefined[] UserDefinedUDF {
            get {
                return this.userDefinedUDFField;
            }
            set {
                this.userDefinedUDFField = value;
            }
        }
        
        /// <remarks/>
        public string PNRLocator {
            get {
                return this.pNRLocatorField;
            }
            set {
                this.pNRLocatorField = value;
            }
        }
        
        /// <remarks/>
        public string Sine {
            get {
                return this.sineField;
            }
            set {
                this.sineField = value;
            }
        }
        
        /// <remarks/>
        public string Pcc {
            get {
                return this.pccField;
            }
            set {
                this.pccField = value;
            }
        }
        
        /// <remarks/>
        public Shuttle[] ShuttleInformation {
            get {
                return this.shuttleInformationField;
            }
            set {
                this.shuttleInformationField = value;
            }
        }
        
        /// <remarks/>
        public PaymentMethod PaymentMethod {
            get {
                return this.paymentMethodField;
            }
            set {
                this.paymentMethodField = value;
            }
        }
        
        /// <remarks/>
        public string ConfirmationNumber {
            get {
                return this.confirmationNumberField;
            }
            set {
                this.confirmationNumberField = value;
            }
        }
        
        /// <remarks/>
        public string CancelConfirmationNumber {
            get {
                return this.cancelConfirmationNumberField;
            }
            set {
                this.cancelConfirmationNumberField = value;
            }
        }
        
        /// <remarks/>
        public BookingStatus BookingStatus {
            get {
                return this.bookingStatusField;
            }
            set {
                this.bookingStatusField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public partial class RouteDetails {
        
        private double totalMilesField;
        
        private int totalMinutesField;
        
        /// <remarks/>
        public double TotalMiles {
            get {
                return this.totalMilesField;
            }
            set {
                this.totalMilesField = value;
            }
        }
        
        /// <remarks/>
        public int TotalMinutes {
            get {
                return this.totalMinutesField;
            }
            set {
                this.totalMinutesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public partial class ServiceRequest {
        
        private RouteDetails transferRouteDetailsField;
        
        private VehicleTypes[] vehicleTypeField;
        
        private System.DateTime startDateTimeField;
        
        private System.DateTime endDateTimeField;
        
        private MessageTypes messageTypeField;
        
        private Address[] pickupDropoffInfoField;
        
        private int limoAsDirectedDurationField;
        
        private string requestIDField;
        
        private int purposeOfRideIdField;
        
        private int fulFillmentProviderIdField;
        
        private int noOfPassengersField;
        
        private bool isChargesPlaceHolderSupportedField;
        
        private bool isCOMPRideRequestedField;
        
        private int noOfLuggageField;
        
        private int noOfChildrenField;
        
        private string dealCodeField;
        
        /// <remarks/>
        public RouteDetails TransferRouteDetails {
            get {
                return this.transferRouteDetailsField;
            }
            set {
                this.transferRouteDetailsField = value;
            }
        }
        
        /// <remarks/>
        public VehicleTypes[] VehicleType {
            get {
                return this.vehicleTypeField;
            }
            set {
                this.vehicleTypeField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime StartDateTime {
            get {
                return this.startDateTimeField;
            }
            set {
                this.startDateTimeField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime EndDateTime {
            get {
                return this.endDateTimeField;
            }
            set {
                this.endDateTimeField = value;
            }
        }
        
        /// <remarks/>
        public MessageTypes MessageType {
            get {
                return this.messageTypeField;
            }
            set {
                this.messageTypeField = value;
            }
        }
        
        /// <remarks/>
        public Address[] PickupDropoffInfo {
            get {
                return this.pickupDropoffInfoField;
            }
            set {
                this.pickupDropoffInfoField = value;
            }
        }
        
        /// <remarks/>
        public int LimoAsDirectedDuration {
            get {
                return this.limoAsDirectedDurationField;
            }
            set {
                this.limoAsDirectedDurationField = value;
            }
        }
        
        /// <remarks/>
        public string RequestID {
            get {
                return this.requestIDField;
            }
            set {
                this.requestIDField = value;
            }
        }
        
        /// <remarks/>
        public int PurposeOfRideId {
            get {
                return this.purposeOfRideIdField;
            }
            set {
                this.purposeOfRideIdField = value;
            }
        }
        
        /// <remarks/>
        public int FulFillmentProviderId {
            get {
                return this.fulFillmentProviderIdField;
            }
            set {
                this.fulFillmentProviderIdField = value;
            }
        }
        
        /// <remarks/>
        public int NoOfPassengers {
            get {
                return this.noOfPassengersField;
            }
            set {
                this.noOfPassengersField = value;
            }
        }
        
        /// <remarks/>
        public bool IsChargesPlaceHolderSupported {
            get {
                return this.isChargesPlaceHolderSupportedField;
            }
            set {
                this.isChargesPlaceHolderSupportedField = value;
            }
        }
        
        /// <remarks/>
        public bool IsCOMPRideRequested {
            get {
                return this.isCOMPRideRequestedField;
            }
            set {
                this.isCOMPRideRequestedField = value;
            }
        }
        
        /// <remarks/>
        public int NoOfLuggage {
            get {
                return this.noOfLuggageField;
            }
            set {
                this.noOfLuggageField = value;
            }
        }
        
        /// <remarks/>
        public int NoOfChildren {
            get {
                return this.noOfChildrenField;
            }
            set {
                this.noOfChildrenField = value;
            }
        }
        
        /// <remarks/>
        public string DealCode {
            get {
                return this.dealCodeField;
            }
            set {
                this.dealCodeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetPricingInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetPricingInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public ProvidersPricing[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ProvidersPricing[])(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class BookCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal BookCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public BookingResponse[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((BookingResponse[])(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CancelBookingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CancelBookingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public CancelResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CancelResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public enum AddressType {
        
        /// <remarks/>
        Address,
        
        /// <remarks/>
        Airport,
        
        /// <remarks/>
        TrainStation,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public enum VehicleTypes {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        Sedan,
        
        /// <remarks/>
        SUV,
        
        /// <remarks/>
        Van,
        
        /// <remarks/>
        All,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public enum RateType {
        
        /// <remarks/>
        OneWay,
        
        /// <remarks/>
        SessionBased,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public enum ConnectType {
        
        /// <remarks/>
        None,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public enum MessageTypes {
        
        /// <remarks/>
        None,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public enum StopTypes {
        
        /// <remarks/>
        None,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public enum ChildSeatTypes {
        
        /// <remarks/>
        None,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public enum CollectTypes {
        
        /// <remarks/>
        None,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public enum PaymentMethod {
        
        /// <remarks/>
        None,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public enum BookingStatus {
        
        /// <remarks/>
        None,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void GetPricingInfoCompletedEventHandler(object sender, GetPricingInfoCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void BookCompletedEventHandler(object sender, BookCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void CancelBookingCompletedEventHandler(object sender, CancelBookingCompletedEventArgs e);
}

#pragma warning restore 1591
