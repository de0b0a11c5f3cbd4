/*
 * Checks Test on serialized BookingRequest XML. Valid XML returns true and leaves DataProvider
 * loaded with three vehicle types, while truncated XML throws. The assembly attribute runs all
 * tests one at a time, since they share one database and the payment controller singleton.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using JalneNia.SoapAPI.LanneRia.Database;
using JalneNia.SoapAPI.LanneRia.GroundRez;
using Xunit;
using Service = JalneNia.SoapAPI.LanneRia.Service;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void TestMethodLoadsTheDataProviderAndChecksBookingRequestXml()
        {
            var service = new Service();
            var writer = new StringWriter();
            new XmlSerializer(typeof(BookingRequest)).Serialize(writer, new BookingRequest { CorporateCode = "ACME" });

            Assert.True(service.Test(writer.ToString()));
            Assert.Equal(3, DataProvider.Instance.VehicleTypeList.Count);
            Assert.Throws<InvalidOperationException>(() => { service.Test("<BookingRequest><CorporateCode>"); });
        }
    }
}
