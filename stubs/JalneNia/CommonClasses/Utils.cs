// Stand-in for the maker's JalneNia.CommonClasses library (not to be had). The routing and toll
// web services can't be reached from here and no package routes a road network, so this is a plain
// stand-in: every leg is 0 km and every trip 0 toll.
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalneNia.CommonClasses
{
    public static class Utils
    {
        /// <summary>
        /// Distance in km and time of the leg: always 0 here.
        /// </summary>
        public static Tuple<double, double> GetTravelDistanceAndTimeInKM(string apiUrl, string fromAddress, string toAddress, double departureSeconds)
        {
            return Tuple.Create(0d, 0d);
        }

        /// <summary>
        /// Toll charge of the trip: always 0 here.
        /// </summary>
        public static decimal GetTollChargeByBookingPointsV8(List<BookingPoint> bookingPoints, string tollVehicleType, string apiUrl, string apiKey)
        {
            return 0;
        }

        /// <summary>
        /// The local time now.
        /// </summary>
        public static DateTime GetStateCurrentDateTime(string state)
        {
            return DateTime.Now;
        }

        /// <summary>
        /// Rounds half away from zero, e.g. 2.5 gives 3.
        /// </summary>
        public static int RoundPlus(double value)
        {
            return (int)Math.Round(value, MidpointRounding.AwayFromZero);
        }
    }

    public class AddressData
    {
        public string AddressLine { get; set; }
        public string Suburb { get; set; }
        public string PostCode { get; set; }
        public string State { get; set; }
        public string Country { get; set; }

        /// <summary>
        /// The non-empty parts joined by ", ", e.g. "1 Main Street, Melbourne, VIC, 3000, Australia".
        /// </summary>
        public string AddressToString => string.Join(", ", new[] { AddressLine, Suburb, State, PostCode, Country }.Where(x => !string.IsNullOrWhiteSpace(x)));
    }
}
