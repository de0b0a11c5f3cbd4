// Stand-in for the maker's JalneNia.CommonClasses library (not to be had): the entities, with the
// properties the project reads or writes. Stored procedures fill them by column name.
using System;
using System.Collections.Generic;
using SLib;

namespace JalneNia.CommonClasses
{
    public class Parameters
    {
        public long? Id { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public bool IsActive { get; set; }
    }

    public class User
    {
        public long? Id { get; set; }
    }

    public class VehicleType
    {
        public long? Id { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        public string TollVehicleType { get; set; }
        public int? SeatCapacity { get; set; }
    }

    public class BookingStatus
    {
        public long? Id { get; set; }
    }

    public class Country
    {
        public long? Id { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
    }

    public class State
    {
        public long? Id { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public long? RefCountry { get; set; }
        public bool IsActive { get; set; }
    }

    public class Suburb
    {
        public long? Id { get; set; }
        public string Description { get; set; }
        public string PostCode { get; set; }
        public long? RefState { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public bool IsActive { get; set; }
    }

    public class Port
    {
        public long? Id { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string PostCode { get; set; }
        public string State { get; set; }
        public long? RefCountry { get; set; }
        public bool EtgFlag { get; set; }
        public bool IsActive { get; set; }
    }

    public class Facility
    {
        public long? Id { get; set; }
        public string Description { get; set; }
        public long? RefSuburb { get; set; }
        public long? RefPort { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public bool IsActive { get; set; }
        public Suburb Suburb { get; set; }
    }

    public class FacilityParking
    {
        public long? Id { get; set; }
        public long? RefFacility { get; set; }
        public long? RefVehicleType { get; set; }
        public decimal ParkingValue { get; set; }
        public decimal AirportPickupFee { get; set; }
    }

    public class Flight
    {
        public long? Id { get; set; }
        public string FlightNo { get; set; }
        public long? RefPort { get; set; }
        public long? RefFacility { get; set; }
        public bool IsActive { get; set; }
    }

    public class BrandPort
    {
        public long? Id { get; set; }
        public long? RefBrand { get; set; }
        public long? RefPort { get; set; }
        public string APIKey { get; set; }
        public string MerchantAccount { get; set; }
        public string ClientKey { get; set; }
        public string PublicKey { get; set; }
        public string Certificate { get; set; }
        public string MerchantId { get; set; }
        public string MerchantCode { get; set; }
        public string MerchantPassword { get; set; }
        public bool IsActive { get; set; }
    }

    public class Supplier
    {
        public long? Id { get; set; }
        public long? RefPort { get; set; }
        public string VehicleTypeDelimitedIDs { get; set; }
        public bool IsInternational { get; set; }
        public bool IsActive { get; set; }
    }

    public class CreditCardType
    {
        public long? Id { get; set; }
        public long? Code { get; set; }
        public string Description { get; set; }
    }

    public class Mapping
    {
        public long? Id { get; set; }
        public long? RefMappingType { get; set; }
        public string ExternalRef { get; set; }
        public long? InternalRef { get; set; }
        public bool DontMap { get; set; }
        public bool IsActive { get; set; }
    }

    public class Sundry
    {
        public long? Id { get; set; }
        public bool IsActive { get; set; }
    }

    public class Client
    {
        public long? Id { get; set; }
        public bool IsControlledAccount { get; set; }
        public string CurrencyCode { get; set; }
        public long? RefBrand { get; set; }
        public long? RefPort { get; set; }
        public List<ClientSundry> ClientSundryList { get; set; }
    }

    public class ClientSundry
    {
        public long? Id { get; set; }
        public long? RefSundry { get; set; }
        public bool AllowedSundry { get; set; }
    }

    public class Quote
    {
        public long? Id { get; set; }
        public long? RefVehicleType { get; set; }
        public decimal PriceCost { get; set; }
        public decimal Levy { get; set; }
        public string PriceCalculationMethod { get; set; }
    }

    public class Booking
    {
        public long? Id { get; set; }
        public string BookingNumber { get; set; }
        public string ClientCode { get; set; }
        public DateTime BookingDate { get; set; }
        public DateTime? PickupTime { get; set; }
        public DateTime? DateCompleted { get; set; }
        public string ClientReferenceNo { get; set; }
        public string ClientReferenceNo1 { get; set; }
        public string ContactRequester { get; set; }
        public string ContactRequesterPhone { get; set; }
        public string ContactRequesterEmail { get; set; }
        public int? NoOfBags { get; set; }
        public int? NoOfPax { get; set; }
        public int? NoOfChild { get; set; }
        public string AdminInstructions { get; set; }
        public string ClientInstructions { get; set; }
        public string DispatchInstructions { get; set; }
        public string ChauffeurInstructions { get; set; }
        public TDList<BookingPassenger> BookingPassengerList { get; set; }
        public long? RefVehicleTypeRequest { get; set; }
        public long? RefBookingType { get; set; }
        public long? RefBookingStatus { get; set; }
        public long? RefPort { get; set; }
        public Port Port { get; set; }
        public long? RefClient { get; set; }
        public Client Client { get; set; }
        public long? RefSupplier { get; set; }
        public long? RefCreditCard { get; set; }
        public CreditCard CreditCard { get; set; }
        public bool IsQuote { get; set; }
        public bool IsModified { get; set; }
        public int? TotalDistance { get; set; }
        public decimal? ParkingFee { get; set; }
        public decimal? LevyAmount { get; set; }
        public decimal? PriceComputed { get; set; }
        public decimal? AirportPickupFee { get; set; }
        public decimal? QuoteToClient { get; set; }
    }

    public class BookingPoint
    {
        public long? Id { get; set; }
        public long? RefBooking { get; set; }
        public long? RefBookingPointType { get; set; }
        public long? RefFacility { get; set; }
        public Facility Facility { get; set; }
        public long? RefSuburb { get; set; }
        public Suburb Suburb { get; set; }
        public string SuburbDescription { get; set; }
        public string SuburbPostCode { get; set; }
        public long? SuburbRefState { get; set; }
        public string Description { get; set; }
        public string AddressDescription { get; set; }
        public string AddressLine { get; set; }
        public DateTime? ETA { get; set; }
        public string FlightNo { get; set; }
        public string PhoneNo { get; set; }
        public string SpecialInstructions { get; set; }
        public int? LegNo { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public bool IsActive { get; set; }
    }

    public class BookingPassenger
    {
        public long? Id { get; set; }
        public string PassengerFirstName { get; set; }
        public string PassengerLastName { get; set; }
        public string PassengerPhoneNo { get; set; }
        public string PassengerEmail { get; set; }
        public string PassengerSpecialInstructions { get; set; }
        public bool PassengerUnder18 { get; set; }
    }

    public class CreditCard
    {
        public long? Id { get; set; }
        public string Description { get; set; }
        public Client Client { get; set; }
        public long? RefClientAccount { get; set; }
        public long? RefCardType { get; set; }
        public long? RefPassenger { get; set; }
        public long? RefBrandPort { get; set; }
        public long? RefTitle { get; set; }
        public long? RefUser { get; set; }
        public string CreditCardNumberDecrypt { get; set; }
        public string CreditCardNameDecrypt { get; set; }
        public string CreditCardExpiryMonthDecrypt { get; set; }
        public string CreditCardExpiryYearDecrypt { get; set; }
        public string ShortCreditCardNumber { get; set; }
        public string CreditCardNumber { get; set; }
        public string NameOnCard { get; set; }
        public string ExpiryMonth { get; set; }
        public string ExpiryYear { get; set; }
        public string CRNNumber { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string FrequentFlyerNumber { get; set; }
        public string AuthorisedPerson { get; set; }
        public string CompanyPosition { get; set; }
        public bool IsActive { get; set; }
        public bool IsRegistered { get; set; }
        public bool IsDefault { get; set; }
        public bool IsRequiredTaxInvoice { get; set; }
    }

    public class CreditCardResponse
    {
        public long? Id { get; set; }
        public long? BatchId { get; set; }
        public long? TransactionObjectID { get; set; }
        public long? RefCreditCard { get; set; }
        public CreditCardTransactionObjectEnum RefCreditCardTransactionObject { get; set; }
        public long? RefCreditCardTransactionStatus { get; set; }
        public CreditCardPeriodicItemActionEnum RefCreditCardTransactionType { get; set; }
        public string txnID { get; set; }
        public string responseCode { get; set; }
        public string responseText { get; set; }
        public string statusCode { get; set; }
        public string statusDescription { get; set; }
        public bool successful { get; set; }
        public DateTime? settlementDate { get; set; }
        public string messageID { get; set; }
        public string messageTimestamp { get; set; }
        public string CRNNumber { get; set; }
        public string PAN { get; set; }
        public string OrderId { get; set; }
        public DateTime? TransactionDate { get; set; }
        public decimal TransactionAmount { get; set; }
        public DateTime? CreatedOn { get; set; }
        public DateTime? UpdatedOn { get; set; }
    }
}
