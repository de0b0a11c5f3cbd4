/*
 * Checks GetPricingInfo replies against the rates in the test data. It also calls the DataProvider
 * singleton directly for its suburb and airport lookups. The prices seen here recur in the booking
 * and proxy tests: 62 for a Sedan and 85 for an SUV, from Collins Street to a flight. A refused
 * request comes back as one entry with one error, whose code and text are checked.
 */
using System.Linq;
using JalneNia.SoapAPI.LanneRia.Database;
using JalneNia.SoapAPI.LanneRia.GroundRez;
using Xunit;
using static Tests.Requests;
using Service = JalneNia.SoapAPI.LanneRia.Service;

namespace Tests
{
    public class PricingTests
    {
        private readonly Service m_Service = new Service();

        /// <summary>
        /// A shortcut to the singleton, read on each use.
        /// </summary>
        private static DataProvider Dp => DataProvider.Instance;

        [Fact]
        public void GetPricingInfoPricesEachVehicleTypeFromTheRates()
        {
            var reply = m_Service.GetPricingInfo(Pricing("ACME", new[] { VehicleTypes.Sedan, VehicleTypes.SUV }, Collins, Flight("QF", "400")));

            // Rate base + the vehicle type's parking at the airport + levy; no airport fee for a
            // street pickup.
            Assert.Equal(new[] { "Sedan", "SUV" }, reply.Select(p => p.VehicleType));
            // 62 is a base of 50 plus parking of 10 and a levy of 2; 85 is 70 plus 12 and 3.
            Assert.Equal(new[] { 62m, 85m }, reply.Select(p => p.TotalCost));
            Assert.Equal(new[] { 10m, 12m }, reply.Select(p => p.Charges.Parking));
            // Charges.Tax carries the levy.
            Assert.Equal(new[] { 2m, 3m }, reply.Select(p => p.Charges.Tax));
            Assert.All(reply, p => Assert.Equal(0m, p.Charges.AirportFees));
            Assert.All(reply, p => Assert.Equal(RateType.OneWay, p.RateType));
            Assert.All(reply, p => Assert.Null(p.Errors));
        }

        [Fact]
        public void SuburbsMatchByPostcodeAndStateThenMappingPortPostcodeAndRelaxedClients()
        {
            // Postcode 3121 with the state VIC picks suburb 3.
            Assert.Equal(3, Dp.GetSuburb("3121", "Richmond", "VIC", "ACME").Id);
            // With no postcode, the name matches regardless of case and the state is given in
            // full, which picks a different Richmond, suburb 4.
            Assert.Equal(4, Dp.GetSuburb(null, "richmond", "New South Wales", "ACME").Id);
            // A postcode that no suburb has refuses an ordinary client.
            Assert.Null(Dp.GetSuburb("9999", "Richmond", "VIC", "ACME"));
            // RELAX gets suburb 3 from the name and state alone.
            Assert.Equal(3, Dp.GetSuburb("9999", "Richmond", "VIC", "RELAX").Id);
            // Melb CBD names no suburb directly; suburb 1 is reached through a mapping.
            Assert.Equal(1, Dp.GetSuburb("3000", "Melb CBD", null, "ACME").Id);
            // A port's name with a postcode that only one suburb has.
            Assert.Equal(2, Dp.GetSuburb("3043", "Melbourne", null, "ACME").Id);
        }

        [Fact]
        public void AirportsResolveByFlightThenByCarrierAndDomesticMappings()
        {
            // Flight QF 400 has an entry of its own and gets terminal 1. VA and JQ flights fall
            // back to their carriers' terminals, 3 and 4. A QF flight with no entry and false as
            // the last argument gets 2.
            Assert.Equal(1, Dp.GetFacility("MEL", "QF", "400", true).Id);
            Assert.Equal(3, Dp.GetFacility("MEL", "VA", "800", true).Id);
            Assert.Equal(4, Dp.GetFacility("MEL", "JQ", "500", true).Id);
            Assert.Equal(2, Dp.GetFacility("MEL", "QF", "9", false).Id);
            // An airport with no entries gives null.
            Assert.Null(Dp.GetFacility("SYD", "QF", "400", true));

            // Picked up at the flight's terminal: its parking and airport pickup fee are charged.
            var reply = m_Service.GetPricingInfo(Pricing("ACME", new[] { VehicleTypes.Sedan }, Flight("QF", "400"), Collins)).Single();
            Assert.Equal(5m, reply.Charges.AirportFees);
            // 67 is the street-pickup price of 62 plus the fee of 5.
            Assert.Equal(67m, reply.TotalCost);
        }

        [Fact]
        public void TrainStationStopsArePricedPerStop()
        {
            var station = new Address { AddressType = AddressType.TrainStation, TrainStation = "Southern Cross Station", TrainCarrier = "VL", TrainNumber = "8041", Town = "Docklands", County = "VIC", PostalCode = "3008" };
            // The station is the only stop between two streets, and the total comes to 62, the
            // same as the street-to-airport Sedan price.
            var reply = m_Service.GetPricingInfo(Pricing("ACME", new[] { VehicleTypes.Sedan }, Collins, station, Street("2 Swan Street", "Richmond", "VIC", "3121"))).Single();
            Assert.Equal(62m, reply.TotalCost);

            // Renaming the station on the same object leaves it with no matching station.
            station.TrainStation = "Flinders Street Station";
            reply = m_Service.GetPricingInfo(Pricing("ACME", new[] { VehicleTypes.Sedan }, Collins, station, Collins)).Single();
            Assert.Contains("Invalid train station", reply.Errors.Single().Description);
        }

        [Fact]
        public void VehicleTypesThatMapToNothingAreLeftOutOrRefused()
        {
            // Van maps to no vehicle type and is dropped when another type is also asked for. All
            // stands for both types the rates have.
            Assert.Equal(new[] { "Sedan" }, m_Service.GetPricingInfo(Pricing("ACME", new[] { VehicleTypes.Van, VehicleTypes.Sedan }, Collins, Flight("QF", "400"))).Select(p => p.VehicleType));
            Assert.Equal(new[] { "Sedan", "SUV" }, m_Service.GetPricingInfo(Pricing("ACME", new[] { VehicleTypes.All }, Collins, Flight("QF", "400"))).Select(p => p.VehicleType));

            // Asked for alone, Van leaves nothing to price, so an error entry comes back.
            var error = m_Service.GetPricingInfo(Pricing("ACME", new[] { VehicleTypes.Van }, Collins, Flight("QF", "400"))).Single().Errors.Single();
            Assert.Equal(1, error.ErrorCode);
            Assert.Equal("Van: vehicle types are not supported", error.Description);
        }

        [Fact]
        public void RefusedRequestsGiveAnErrorEntry()
        {
            var asDirected = Pricing("ACME", new[] { VehicleTypes.Sedan }, Collins, Flight("QF", "400"));
            // Any as-directed duration makes the request hourly, which is refused with the contact
            // phone and e-mail.
            asDirected.Service[0].LimoAsDirectedDuration = 120;
            var error = m_Service.GetPricingInfo(asDirected).Single().Errors.Single();
            Assert.Equal(1, error.ErrorCode);
            Assert.Contains("Hourly/As Directed", error.Description);
            Assert.Contains("03 9000 0000", error.Description);
            Assert.Contains("bookings@lanneria.example", error.Description);

            // An unknown corporate code is named in the error.
            error = m_Service.GetPricingInfo(Pricing("NOBODY", new[] { VehicleTypes.Sedan }, Collins, Flight("QF", "400"))).Single().Errors.Single();
            Assert.Equal(1, error.ErrorCode);
            Assert.Equal("NOBODY: unable to find client", error.Description);

            var empty = Pricing("ACME", null);
            // An empty Service array gives error code 0, unlike the code 1 of the refusals above.
            empty.Service = new ServiceRequest[0];
            error = m_Service.GetPricingInfo(empty).Single().Errors.Single();
            Assert.Equal(0, error.ErrorCode);
            Assert.Contains("Pricing request has no service", error.Description);
            Assert.Contains("03 9000 0000", error.Description);
        }
    }
}
