namespace JalneNia.SoapAPI.LanneRia.GroundRez {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public class Address {
        
        private bool flightIsInternationalField;
        
        private System.Guid sourceGUIDField;
        
        private double latitudeField;
        
        private double longitudeField;
        
        private string buildNumberField;
        
        private string streetField;
        
        private string localityField;
        
        private string townField;
        
        private string countyField;
        
        private string countryField;
        
        private string postalCodeField;
        
        private string airportField;
        
        private string airLineField;
        
        private string airportTerminalField;
        
        private string flightNumberField;
        
        private System.DateTime flightDateTimeField;
        
        private bool validField;
        
        private AddressType addressTypeField;
        
        private string trainStationField;
        
        private string trainCarrierField;
        
        private string trainNumberField;
        
        private System.DateTime trainDateTimeField;
        
        private Error[] errorsField;
        
        private string originAirportField;
        
        private string destinationAirportField;
        
        private string ticketTypeField;
        
        public bool FlightIsInternational {
            get {
                return this.flightIsInternationalField;
            }
            set {
                this.flightIsInternationalField = value;
            }
        }
        
        public System.Guid SourceGUID {
            get {
                return this.sourceGUIDField;
            }
            set {
                this.sourceGUIDField = value;
            }
        }
        
        public double Latitude {
            get {
                return this.latitudeField;
            }
            set {
                this.latitudeField = value;
            }
        }
        
        public double Longitude {
            get {
                return this.longitudeField;
            }
            set {
                this.longitudeField = value;
            }
        }
        
        public string BuildNumber {
            get {
                return this.buildNumberField;
            }
            set {
                this.buildNumberField = value;
            }
        }
        
        public string Street {
            get {
                return this.streetField;
            }
            set {
                this.streetField = value;
            }
        }
        
        public string Locality {
            get {
                return this.localityField;
            }
            set {
                this.localityField = value;
            }
        }
        
        public string Town {
            get {
                return this.townField;
            }
            set {
                this.townField = value;
            }
        }
        
        public string County {
            get {
                return this.countyField;
            }
            set {
                this.countyField = value;
            }
        }
        
        public string Country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
            }
        }
        
        public string PostalCode {
            get {
                return this.postalCodeField;
            }
            set {
                this.postalCodeField = value;
            }
        }
        
        public string Airport {
            get {
                return this.airportField;
            }
            set {
                this.airportField = value;
            }
        }
        
        public string AirLine {
            get {
                return this.airLineField;
            }
            set {
                this.airLineField = value;
            }
        }
        
        public string AirportTerminal {
            get {
                return this.airportTerminalField;
            }
            set {
                this.airportTerminalField = value;
            }
        }
        
        public string FlightNumber {
            get {
                return this.flightNumberField;
            }
            set {
                this.flightNumberField = value;
            }
        }
        
        public System.DateTime FlightDateTime {
            get {
                return this.flightDateTimeField;
            }
            set {
                this.flightDateTimeField = value;
            }
        }
        
        public bool Valid {
            get {
                return this.validField;
            }
            set {
                this.validField = value;
            }
        }
        
        public AddressType AddressType {
            get {
                return this.addressTypeField;
            }
            set {
                this.addressTypeField = value;
            }
        }
        
        public string TrainStation {
            get {
                return this.trainStationField;
            }
            set {
                this.trainStationField = value;
            }
        }
        
        public string TrainCarrier {
            get {
                return this.trainCarrierField;
            }
            set {
                this.trainCarrierField = value;
            }
        }
        
        public string TrainNumber {
            get {
                return this.trainNumberField;
            }
            set {
                this.trainNumberField = value;
            }
        }
        
        public System.DateTime TrainDateTime {
            get {
                return this.trainDateTimeField;
            }
            set {
                this.trainDateTimeField = value;
            }
        }
        
        public Error[] Errors {
            get {
                return this.errorsField;
            }
            set {
                this.errorsField = value;
            }
        }
        
        public string OriginAirport {
            get {
                return this.originAirportField;
            }
            set {
                this.originAirportField = value;
            }
        }
        
        public string DestinationAirport {
            get {
                return this.destinationAirportField;
            }
            set {
                this.destinationAirportField = value;
            }
        }
        
        public string TicketType {
            get {
                return this.ticketTypeField;
            }
            set {
                this.ticketTypeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ICBookingResponse))]
    public class BookingResponse {
        
        private int reservationNoField;
        
        private ConnectType connectTypeField;
        
        private string confirmationNoField;
        
        private string currencyTypeField;
        
        private ProviderInfo providerInfoField;
        
        private Charge chargesField;
        
        private Error[] errorsField;
        
        private string carNoField;
        
        private int systemBReservationNoField;
        
        private string modifyBookingNoField;
        
        private long soapRequestIDField;
        
        private int iCNumberTypeField;
        
        private int noOfPassengersField;
        
        private string cancellationNoField;
        
        public int ReservationNo {
            get {
                return this.reservationNoField;
            }
            set {
                this.reservationNoField = value;
            }
        }
        
        public ConnectType ConnectType {
            get {
                return this.connectTypeField;
            }
            set {
                this.connectTypeField = value;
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
        
        public string CurrencyType {
            get {
                return this.currencyTypeField;
            }
            set {
                this.currencyTypeField = value;
            }
        }
        
        public ProviderInfo ProviderInfo {
            get {
                return this.providerInfoField;
            }
            set {
                this.providerInfoField = value;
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
        
        public Error[] Errors {
            get {
                return this.errorsField;
            }
            set {
                this.errorsField = value;
            }
        }
        
        public string CarNo {
            get {
                return this.carNoField;
            }
            set {
                this.carNoField = value;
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
        
        public string ModifyBookingNo {
            get {
                return this.modifyBookingNoField;
            }
            set {
                this.modifyBookingNoField = value;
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
        
        public int ICNumberType {
            get {
                return this.iCNumberTypeField;
            }
            set {
                this.iCNumberTypeField = value;
            }
        }
        
        public int NoOfPassengers {
            get {
                return this.noOfPassengersField;
            }
            set {
                this.noOfPassengersField = value;
            }
        }
        
        public string CancellationNo {
            get {
                return this.cancellationNoField;
            }
            set {
                this.cancellationNoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public class ICBookingResponse : BookingResponse {
        
        private int purposeofRideIdField;
        
        private bool isReturnTripField;
        
        private string webConfirmationNoField;
        
        private System.DateTime bookedDateTimeField;
        
        private System.DateTime pickupDateTimeField;
        
        private string corporateCodeField;
        
        private int bookingStatusField;
        
        private int pricingUniqueIdField;
        
        private int confirmationIdField;
        
        private decimal asDirectedDurationField;
        
        private string driverInstructField;
        
        private string dispatchInstructField;
        
        private bool actualConfirmationNoExistField;
        
        private bool isImportCommunicationField;
        
        private int fTPIterationNoField;
        
        private int vendorICNumberTypeField;
        
        private bool isPreReservedField;
        
        public int PurposeofRideId {
            get {
                return this.purposeofRideIdField;
            }
            set {
                this.purposeofRideIdField = value;
            }
        }
        
        public bool IsReturnTrip {
            get {
                return this.isReturnTripField;
            }
            set {
                this.isReturnTripField = value;
            }
        }
        
        public string WebConfirmationNo {
            get {
                return this.webConfirmationNoField;
            }
            set {
                this.webConfirmationNoField = value;
            }
        }
        
        public System.DateTime BookedDateTime {
            get {
                return this.bookedDateTimeField;
            }
            set {
                this.bookedDateTimeField = value;
            }
        }
        
        public System.DateTime PickupDateTime {
            get {
                return this.pickupDateTimeField;
            }
            set {
                this.pickupDateTimeField = value;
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
        
        public int BookingStatus {
            get {
                return this.bookingStatusField;
            }
            set {
                this.bookingStatusField = value;
            }
        }
        
        public int PricingUniqueId {
            get {
                return this.pricingUniqueIdField;
            }
            set {
                this.pricingUniqueIdField = value;
            }
        }
        
        public int ConfirmationId {
            get {
                return this.confirmationIdField;
            }
            set {
                this.confirmationIdField = value;
            }
        }
        
        public decimal AsDirectedDuration {
            get {
                return this.asDirectedDurationField;
            }
            set {
                this.asDirectedDurationField = value;
            }
        }
        
        public string DriverInstruct {
            get {
                return this.driverInstructField;
            }
            set {
                this.driverInstructField = value;
            }
        }
        
        public string DispatchInstruct {
            get {
                return this.dispatchInstructField;
            }
            set {
                this.dispatchInstructField = value;
            }
        }
        
        public bool ActualConfirmationNoExist {
            get {
                return this.actualConfirmationNoExistField;
            }
            set {
                this.actualConfirmationNoExistField = value;
            }
        }
        
        public bool IsImportCommunication {
            get {
                return this.isImportCommunicationField;
            }
            set {
                this.isImportCommunicationField = value;
            }
        }
        
        public int FTPIterationNo {
            get {
                return this.fTPIterationNoField;
            }
            set {
                this.fTPIterationNoField = value;
            }
        }
        
        public int VendorICNumberType {
            get {
                return this.vendorICNumberTypeField;
            }
            set {
                this.vendorICNumberTypeField = value;
            }
        }
        
        public bool IsPreReserved {
            get {
                return this.isPreReservedField;
            }
            set {
                this.isPreReservedField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public class Shuttle {
        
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
        
        private int noOfPassengersField;
        
        private string shuttleCodeField;
        
        public int PurposeofRideId {
            get {
                return this.purposeofRideIdField;
            }
            set {
                this.purposeofRideIdField = value;
            }
        }
        
        public bool IsReturnTrip {
            get {
                return this.isReturnTripField;
            }
            set {
                this.isReturnTripField = value;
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
        
        public int OriginalBookingPlatformId {
            get {
                return this.originalBookingPlatformIdField;
            }
            set {
                this.originalBookingPlatformIdField = value;
            }
        }
        
        public int OriginalFulfillmentProviderId {
            get {
                return this.originalFulfillmentProviderIdField;
            }
            set {
                this.originalFulfillmentProviderIdField = value;
            }
        }
        
        public int UniqueId {
            get {
                return this.uniqueIdField;
            }
            set {
                this.uniqueIdField = value;
            }
        }
        
        public int SystemBOriginalBookingPlatformId {
            get {
                return this.systemBOriginalBookingPlatformIdField;
            }
            set {
                this.systemBOriginalBookingPlatformIdField = value;
            }
        }
        
        public int SystemBOriginalFulfillmentProviderId {
            get {
                return this.systemBOriginalFulfillmentProviderIdField;
            }
            set {
                this.systemBOriginalFulfillmentProviderIdField = value;
            }
        }
        
        public int SystemBUniqueId {
            get {
                return this.systemBUniqueIdField;
            }
            set {
                this.systemBUniqueIdField = value;
            }
        }
        
        public string DispatchInstructions {
            get {
                return this.dispatchInstructionsField;
            }
            set {
                this.dispatchInstructionsField = value;
            }
        }
        
        public string DriverInstructions {
            get {
                return this.driverInstructionsField;
            }
            set {
                this.driverInstructionsField = value;
            }
        }
        
        public string Reference {
            get {
                return this.referenceField;
            }
            set {
                this.referenceField = value;
            }
        }
        
        public decimal AsDirectedDuration {
            get {
                return this.asDirectedDurationField;
            }
            set {
                this.asDirectedDurationField = value;
            }
        }
        
        public string[] Attributes {
            get {
                return this.attributesField;
            }
            set {
                this.attributesField = value;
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
        
        public Stop[] StopInfo {
            get {
                return this.stopInfoField;
            }
            set {
                this.stopInfoField = value;
            }
        }
        
        public MessageTypes MessageType {
            get {
                return this.messageTypeField;
            }
            set {
                this.messageTypeField = value;
            }
        }
        
        public string VehicleType {
            get {
                return this.vehicleTypeField;
            }
            set {
                this.vehicleTypeField = value;
            }
        }
        
        public ProvidersPricing ProvidersPricing {
            get {
                return this.providersPricingField;
            }
            set {
                this.providersPricingField = value;
            }
        }
        
        public int ReasonCode {
            get {
                return this.reasonCodeField;
            }
            set {
                this.reasonCodeField = value;
            }
        }
        
        public int NoOfPassengers {
            get {
                return this.noOfPassengersField;
            }
            set {
                this.noOfPassengersField = value;
            }
        }
        
        public string ShuttleCode {
            get {
                return this.shuttleCodeField;
            }
            set {
                this.shuttleCodeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public class Stop {
        
        private StopTypes stopTypeField;
        
        private int stopSequenceField;
        
        private Passenger[] pickUpPassengersField;
        
        private Passenger[] dropOffPassengersField;
        
        private int luggageField;
        
        private Address addressField;
        
        public StopTypes StopType {
            get {
                return this.stopTypeField;
            }
            set {
                this.stopTypeField = value;
            }
        }
        
        public int StopSequence {
            get {
                return this.stopSequenceField;
            }
            set {
                this.stopSequenceField = value;
            }
        }
        
        public Passenger[] PickUpPassengers {
            get {
                return this.pickUpPassengersField;
            }
            set {
                this.pickUpPassengersField = value;
            }
        }
        
        public Passenger[] DropOffPassengers {
            get {
                return this.dropOffPassengersField;
            }
            set {
                this.dropOffPassengersField = value;
            }
        }
        
        public int Luggage {
            get {
                return this.luggageField;
            }
            set {
                this.luggageField = value;
            }
        }
        
        public Address Address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public class Passenger {
        
        private string nameField;
        
        private int passengerIdField;
        
        private string mobileField;
        
        private string emailField;
        
        private string homePhoneField;
        
        private string workPhoneField;
        
        private string sMSConfirmationField;
        
        private string notesField;
        
        private string costCenterField;
        
        private string projectCodeField;
        
        private string corporateCodeField;
        
        private string userNameField;
        
        private string additionalEmailsField;
        
        private bool isChildField;
        
        private ChildSeatTypes childSeatTypeField;
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public int PassengerId {
            get {
                return this.passengerIdField;
            }
            set {
                this.passengerIdField = value;
            }
        }
        
        public string Mobile {
            get {
                return this.mobileField;
            }
            set {
                this.mobileField = value;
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
        
        public string HomePhone {
            get {
                return this.homePhoneField;
            }
            set {
                this.homePhoneField = value;
            }
        }
        
        public string WorkPhone {
            get {
                return this.workPhoneField;
            }
            set {
                this.workPhoneField = value;
            }
        }
        
        public string SMSConfirmation {
            get {
                return this.sMSConfirmationField;
            }
            set {
                this.sMSConfirmationField = value;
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
        
        public string CostCenter {
            get {
                return this.costCenterField;
            }
            set {
                this.costCenterField = value;
            }
        }
        
        public string ProjectCode {
            get {
                return this.projectCodeField;
            }
            set {
                this.projectCodeField = value;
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
        
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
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
        
        public bool IsChild {
            get {
                return this.isChildField;
            }
            set {
                this.isChildField = value;
            }
        }
        
        public ChildSeatTypes ChildSeatType {
            get {
                return this.childSeatTypeField;
            }
            set {
                this.childSeatTypeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public class ProvidersPricing {
        
        private string vehicleTypeField;
        
        private string currencyTypeField;
        
        private System.DateTime startDateTimeField;
        
        private System.DateTime endDateTimeField;
        
        private decimal basePriceField;
        
        private decimal totalCostField;
        
        private string notesField;
        
        private string uniqueIDField;
        
        private string rateIDField;
        
        private string providerTypeField;
        
        private int fulfillmentProviderIdField;
        
        private int providerIdField;
        
        private string fulfillmentProviderNameField;
        
        private Error[] errorsField;
        
        private string requestIDField;
        
        private int systemBUniqueIDField;
        
        private bool isOutOfPolicyField;
        
        private bool allowBookingField;
        
        private bool isGreenVehicleField;
        
        private bool isMeetAndGreetPriceField;
        
        private long soapRequestIDField;
        
        private bool isPreferredVendorField;
        
        private RateType rateTypeField;
        
        private int hourlyDurationMinimumField;
        
        private int hourlyDurationQuotedField;
        
        private Charge chargesField;
        
        private int seatsAvailableField;
        
        private string shuttleCodeField;
        
        private bool isCustomizedField;
        
        private bool hideRateField;
        
        private bool isCorporateRateField;
        
        private string pricingTextForPortalField;
        
        private bool isCOMPRideField;
        
        private decimal cOMPRideOverlimitCostField;
        
        public string VehicleType {
            get {
                return this.vehicleTypeField;
            }
            set {
                this.vehicleTypeField = value;
            }
        }
        
        public string CurrencyType {
            get {
                return this.currencyTypeField;
            }
            set {
                this.currencyTypeField = value;
            }
        }
        
        public System.DateTime StartDateTime {
            get {
                return this.startDateTimeField;
            }
            set {
                this.startDateTimeField = value;
            }
        }
        
        public System.DateTime EndDateTime {
            get {
                return this.endDateTimeField;
            }
            set {
                this.endDateTimeField = value;
            }
        }
        
        public decimal BasePrice {
            get {
                return this.basePriceField;
            }
            set {
                this.basePriceField = value;
            }
        }
        
        public decimal TotalCost {
            get {
                return this.totalCostField;
            }
            set {
                this.totalCostField = value;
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
        
        public string UniqueID {
            get {
                return this.uniqueIDField;
            }
            set {
                this.uniqueIDField = value;
            }
        }
        
        public string RateID {
            get {
                return this.rateIDField;
            }
            set {
                this.rateIDField = value;
            }
        }
        
        public string ProviderType {
            get {
                return this.providerTypeField;
            }
            set {
                this.providerTypeField = value;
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
        
        public int ProviderId {
            get {
                return this.providerIdField;
            }
            set {
                this.providerIdField = value;
            }
        }
        
        public string FulfillmentProviderName {
            get {
                return this.fulfillmentProviderNameField;
            }
            set {
                this.fulfillmentProviderNameField = value;
            }
        }
        
        public Error[] Errors {
            get {
                return this.errorsField;
            }
            set {
                this.errorsField = value;
            }
        }
        
        public string RequestID {
            get {
                return this.requestIDField;
            }
            set {
                this.requestIDField = value;
            }
        }
        
        public int SystemBUniqueID {
            get {
                return this.systemBUniqueIDField;
            }
            set {
                this.systemBUniqueIDField = value;
            }
        }
        
        public bool IsOutOfPolicy {
            get {
                return this.isOutOfPolicyField;
            }
            set {
                this.isOutOfPolicyField = value;
            }
        }
        
        public bool AllowBooking {
            get {
                return this.allowBookingField;
            }
            set {
                this.allowBookingField = value;
            }
        }
        
        public bool IsGreenVehicle {
            get {
                return this.isGreenVehicleField;
            }
            set {
                this.isGreenVehicleField = value;
            }
        }
        
        public bool IsMeetAndGreetPrice {
            get {
                return this.isMeetAndGreetPriceField;
            }
            set {
                this.isMeetAndGreetPriceField = value;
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
        
        public bool IsPreferredVendor {
            get {
                return this.isPreferredVendorField;
            }
            set {
                this.isPreferredVendorField = value;
            }
        }
        
        public RateType RateType {
            get {
                return this.rateTypeField;
            }
            set {
                this.rateTypeField = value;
            }
        }
        
        public int HourlyDurationMinimum {
            get {
                return this.hourlyDurationMinimumField;
            }
            set {
                this.hourlyDurationMinimumField = value;
            }
        }
        
        public int HourlyDurationQuoted {
            get {
                return this.hourlyDurationQuotedField;
            }
            set {
                this.hourlyDurationQuotedField = value;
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
        
        public int SeatsAvailable {
            get {
                return this.seatsAvailableField;
            }
            set {
                this.seatsAvailableField = value;
            }
        }
        
        public string ShuttleCode {
            get {
                return this.shuttleCodeField;
            }
            set {
                this.shuttleCodeField = value;
            }
        }
        
        public bool IsCustomized {
            get {
                return this.isCustomizedField;
            }
            set {
                this.isCustomizedField = value;
            }
        }
        
        public bool HideRate {
            get {
                return this.hideRateField;
            }
            set {
                this.hideRateField = value;
            }
        }
        
        public bool IsCorporateRate {
            get {
                return this.isCorporateRateField;
            }
            set {
                this.isCorporateRateField = value;
            }
        }
        
        public string PricingTextForPortal {
            get {
                return this.pricingTextForPortalField;
            }
            set {
                this.pricingTextForPortalField = value;
            }
        }
        
        public bool IsCOMPRide {
            get {
                return this.isCOMPRideField;
            }
            set {
                this.isCOMPRideField = value;
            }
        }
        
        public decimal COMPRideOverlimitCost {
            get {
                return this.cOMPRideOverlimitCostField;
            }
            set {
                this.cOMPRideOverlimitCostField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public class UserDefined {
        
        private string fieldIdField;
        
        private string valueField;
        
        public string FieldId {
            get {
                return this.fieldIdField;
            }
            set {
                this.fieldIdField = value;
            }
        }
        
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public class CarRental {
        
        private int purposeofRideIdField;
        
        private bool isReturnTripField;
        
        private string originalConfirmationNoField;
        
        private int originalBookingPlatformIdField;
        
        private int originalFulfillmentProviderIdField;
        
        private int uniqueIdField;
        
        private int systemBOriginalBookingPlatformIdField;
        
        private int systemBOriginalFulfillmentProviderIdField;
        
        private int systemBUniqueIdField;
        
        private Address[] pickUpAddressField;
        
        private Address[] dropOffAddressField;
        
        private string membershipNumberField;
        
        private string membershipNameField;
        
        private ProvidersPricing providersPricingField;
        
        private int reasonCodeField;
        
        public int PurposeofRideId {
            get {
                return this.purposeofRideIdField;
            }
            set {
                this.purposeofRideIdField = value;
            }
        }
        
        public bool IsReturnTrip {
            get {
                return this.isReturnTripField;
            }
            set {
                this.isReturnTripField = value;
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
        
        public int OriginalBookingPlatformId {
            get {
                return this.originalBookingPlatformIdField;
            }
            set {
                this.originalBookingPlatformIdField = value;
            }
        }
        
        public int OriginalFulfillmentProviderId {
            get {
                return this.originalFulfillmentProviderIdField;
            }
            set {
                this.originalFulfillmentProviderIdField = value;
            }
        }
        
        public int UniqueId {
            get {
                return this.uniqueIdField;
            }
            set {
                this.uniqueIdField = value;
            }
        }
        
        public int SystemBOriginalBookingPlatformId {
            get {
                return this.systemBOriginalBookingPlatformIdField;
            }
            set {
                this.systemBOriginalBookingPlatformIdField = value;
            }
        }
        
        public int SystemBOriginalFulfillmentProviderId {
            get {
                return this.systemBOriginalFulfillmentProviderIdField;
            }
            set {
                this.systemBOriginalFulfillmentProviderIdField = value;
            }
        }
        
        public int SystemBUniqueId {
            get {
                return this.systemBUniqueIdField;
            }
            set {
                this.systemBUniqueIdField = value;
            }
        }
        
        public Address[] PickUpAddress {
            get {
                return this.pickUpAddressField;
            }
            set {
                this.pickUpAddressField = value;
            }
        }
        
        public Address[] DropOffAddress {
            get {
                return this.dropOffAddressField;
            }
            set {
                this.dropOffAddressField = value;
            }
        }
        
        public string MembershipNumber {
            get {
                return this.membershipNumberField;
            }
            set {
                this.membershipNumberField = value;
            }
        }
        
        public string MembershipName {
            get {
                return this.membershipNameField;
            }
            set {
                this.membershipNameField = value;
            }
        }
        
        public ProvidersPricing ProvidersPricing {
            get {
                return this.providersPricingField;
            }
            set {
                this.providersPricingField = value;
            }
        }
        
        public int ReasonCode {
            get {
                return this.reasonCodeField;
            }
            set {
                this.reasonCodeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.groundrez.com/groundrez")]
    public class Parking {
        
        private int purposeofRideIdField;
        
        private bool isReturnTripField;
        
        private string originalConfirmationNoField;
        
        private int originalBookingPlatformIdField;
        
        private int originalFulfillmentProviderIdField;
        
        private int uniqueIdField;
        
        private int systemBOriginalBookingPlatformIdField;
        
        private int systemBOriginalFulfillmentProviderIdField;
        
        private int systemBUniqueIdField;
        
        private Address addressInformationField;
        
        private CollectTypes collectTypeField;
        
        private string licencePlateField;
        
        private string luggageField;
        
        private string membershipNumberField;
        
        private string membershipNameField;
        
        private int numberOfPassengersField;
        
        private ProvidersPricing providersPricingField;
        
        private int reasonCodeField;
        
        public int PurposeofRideId {
            get {
                return this.purposeofRideIdField;
            }
            set {
                this.purposeofRideIdField = value;
            }
        }
        
        public bool IsReturnTrip {
            get {
                return this.isReturnTripField;
            }
            set {
                this.isReturnTripField = value;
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
        
        public int OriginalBookingPlatformId {
            get {
                return this.originalBookingPlatformIdField;
            }
            set {
                this.originalBookingPlatformIdField = value;
            }
        }
        
        public int OriginalFulfillmentProviderId {
            get {
                return this.originalFulfillmentProviderIdField;
            }
            set {
                this.originalFulfillmentProviderIdField = value;
            }
        }
        
        public int UniqueId {
            get {
                return this.uniqueIdField;
            }
            set {
                this.uniqueIdField = value;
            }
        }
        
        public int SystemBOriginalBookingPlatformId {
            get {
                return this.systemBOriginalBookingPlatformIdField;
            }
            set {
                this.systemBOriginalBookingPlatformIdField = value;
            }
        }
        
        public int SystemBOriginalFulfillmentProviderId {
            get {
                return this.systemBOriginalFulfillmentProviderIdField;
            }
            set {
                this.systemBOriginalFulfillmentProviderIdField = value;
            }
        }
        
        public int SystemBUniqueId {
            get {
                return this.systemBUniqueIdField;
            }
            set {
                this.systemBUniqueIdField = value;
            }
        }
        
        public Address AddressInformation {
            get {
                return this.addressInformationField;
            }
            set {
                this.addressInformationField = value;
            }
        }
        
        public CollectTypes CollectType {
            get {
                return this.collectTypeField;
            }
            set {
                this.collectTypeField = value;
            }
        }
        
        public string LicencePlate {
            get {
                return this.licencePlateField;
            }
            set {
                this.licencePlateField = value;
            }
        }
        
        public string Luggage {
            get {
                return this.luggageField;
            }
            set {
                this.luggageField = value;
            }
        }
        
        public string MembershipNumber {
            get {
                return this.membershipNumberField;
            }
            set {
                this.membershipNumberField = value;
            }
        }
        
        public string MembershipName {
            get {
                return this.membershipNameField;
            }
            set {
                this.membershipNameField = value;
            }
        }
        
        public int NumberOfPassengers {
            get {
                return this.numberOfPassengersField;
            }
            set {
                this.numberOfPassengersField = value;
            }
        }
        
        public ProvidersPricing ProvidersPricing {
            get {
                return this.providersPricingField;
            }
            set {
                this.providersPricingField = value;
            }
        }
        
        public int ReasonCode {
            get {
                return this.reasonCodeField;
            }
            set {
                this.reasonCodeField = value;
            }
        }
    }
}
