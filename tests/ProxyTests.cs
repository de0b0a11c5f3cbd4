using System.Configuration;
using System.Linq;
using System.Threading;
using JalneNia.SoapAPI.LanneRia.GroundRez;
using Xunit;
using static Tests.Requests;

namespace Tests
{
    /// <summary>
    /// The generated client against the service that start.sh runs, at the endpoint of App.config.
    /// </summary>
    public class ProxyTests
    {
        [Fact]
        public void ProxyQuotesFromTheRunningServiceSyncAndAsync()
        {
            // Mono's settings provider reads only the entry assembly's config, and a test domain has
            // none, so the application setting is read from the tests' config here.
            var settings = (ClientSettingsSection)ConfigurationManager.GetSection("applicationSettings/JalneNia.SoapAPI.LanneRia.Properties.Settings");
            var client = new Service { Url = settings.Settings.Get("JalneNia_SoapAPI_LanneRia_GroundRez_Service").Value.ValueXml.InnerText };
            var request = Pricing("ACME", new[] { VehicleTypes.Sedan, VehicleTypes.SUV }, Collins, Flight("QF", "400"));

            Assert.Equal(new[] { 62m, 83m }, client.GetPricingInfo(request).Select(p => p.TotalCost));

            GetPricingInfoCompletedEventArgs completed = null;
            var done = new ManualResetEventSlim();
            client.GetPricingInfoCompleted += (sender, e) => { completed = e; done.Set(); };
            client.GetPricingInfoAsync(request);
            Assert.True(done.Wait(30000));
            Assert.Equal(new[] { "Sedan", "SUV" }, completed.Result.Select(p => p.VehicleType));
            Assert.Equal(new[] { 62m, 83m }, completed.Result.Select(p => p.TotalCost));
        }
    }
}
