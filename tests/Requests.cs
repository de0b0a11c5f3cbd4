using System;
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

        public static Address Collins => Street("1 Collins Street", "Melbourne", "VIC", "3000");

        public static Address Flight(string airLine, string flightNumber, bool international = false)
        {
            return new Address { AddressType = AddressType.Airport, Airport = "MEL", AirLine = airLine, FlightNumber = flightNumber, FlightDateTime = Pickup, FlightIsInternational = international };
        }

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
