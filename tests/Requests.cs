/*
 * Builds the requests the tests send: street and airport addresses, a card, and pricing and
 * booking requests with fixed identifiers. They all share one pickup time a week ahead at 10:00.
 * It is fixed when the class is first used, so the times agree across all requests within a run.
 */
using System;
using System.Linq;
using JalneNia.SoapAPI.LanneRia.GroundRez;

namespace Tests
{
    /// <summary>
    /// Requests over the places of data.sql.
    /// </summary>
    internal static class Requests
    {
        public static readonly DateTime Pickup = DateTime.Today.AddDays(7).AddHours(10);

        public static Address Street(string street, string town, string county, string postCode)
        {
            return new Address { AddressType = AddressType.Address, Street = street, Town = town, County = county, PostalCode = postCode, Country = "Australia" };
        }

        /// <summary>
        /// A property, so each use builds a new Address, and a test can change one without
        /// affecting the others.
        /// </summary>
        public static Address Collins => Street("1 Collins Street", "Melbourne", "VIC", "3000");

        public static Address Flight(string airLine, string flightNumber, bool international = false)
        {
            // The flight is at MEL at the pickup time; international defaults to false.
            return new Address { AddressType = AddressType.Airport, Airport = "MEL", AirLine = airLine, FlightNumber = flightNumber, FlightDateTime = Pickup, FlightIsInternational = international };
        }

        public static BillingInfo Card(string expires = "12/30")
        {
            // Expires 12/30 unless a test passes another value.
            return new BillingInfo { CardName = "Ann Lee", CardNumber = "4111111111111111", CardType = "Visa", CardExpires = expires, CardCVV = "123" };
        }

        /// <summary>
        /// A Sedan for two passengers over the addresses in order.
        /// </summary>
        public static BookingRequest Booking(string client, BillingInfo card, params Address[] addresses)
        {
            // Ann has a mobile; Tom has none and is a child. The booking tests read these back as
            // DBNull and PassengerUnder18.
            return new BookingRequest
            {
                CorporateCode = client,
                SoapRequestID = 21,
                BillingInformation = card,
                BookerInformation = new Booker { Name = "Jo Booker", Phone = "0390000001", Email = "jo@example.com" },
                PassengerInformation = new[]
                {
                    new Passenger { Name = "Ann Lee", Mobile = "0400000001", Email = "ann@example.com" },
                    new Passenger { Name = "Tom Lee", IsChild = true },
                },
                LimoTaxiInformation = new[]
                {
                    new LimoTaxi
                    {
                        VehicleType = "Sedan",
                        NoOfPassengers = 2,
                        NoOfLuggage = 2,
                        ProvidersPricing = new ProvidersPricing { StartDateTime = Pickup, ProviderId = 7, FulfillmentProviderId = 7 },
                        StopInfo = addresses.Select((a, i) => new Stop { StopSequence = i + 1, Address = a }).ToArray(),
                    },
                },
            };
        }

        /// <summary>
        /// The vehicle types may be null; the addresses form PickupDropoffInfo in the order given.
        /// </summary>
        public static PricingRequest Pricing(string client, VehicleTypes[] vehicleTypes, params Address[] addresses)
        {
            return new PricingRequest
            {
                CorporateCode = client,
                SoapRequestID = 11,
                Service = new[] { new ServiceRequest { RequestID = "1", FulFillmentProviderId = 7, StartDateTime = Pickup, VehicleType = vehicleTypes, PickupDropoffInfo = addresses } },
            };
        }
    }
}
