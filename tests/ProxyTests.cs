using System;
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
            string url = settings.Settings.Get("JalneNia_SoapAPI_LanneRia_GroundRez_Service").Value.ValueXml.InnerText;
            var request = Pricing("ACME", new[] { VehicleTypes.Sedan, VehicleTypes.SUV }, Collins, Flight("QF", "400"));

            // Under Mono the client's first use switches its domain to System.Web's configuration,
            // which outside a web host holds none of the tests' settings, so it runs in a domain of
            // its own.
            var domain = AppDomain.CreateDomain("proxy", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                var client = (ProxyClient)domain.CreateInstanceAndUnwrap(typeof(ProxyClient).Assembly.FullName, typeof(ProxyClient).FullName);
                Assert.Equal(new[] { 62m, 85m }, client.GetPricingInfo(url, request, false).Select(p => p.TotalCost));

                var reply = client.GetPricingInfo(url, request, true);
                Assert.Equal(new[] { "Sedan", "SUV" }, reply.Select(p => p.VehicleType));
                Assert.Equal(new[] { 62m, 85m }, reply.Select(p => p.TotalCost));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        public class ProxyClient : MarshalByRefObject
        {
            /// <summary>
            /// The reply of GetPricingInfo, or with async of GetPricingInfoAsync through its
            /// Completed event; null when that event does not come within 30 s.
            /// </summary>
            public ProvidersPricing[] GetPricingInfo(string url, PricingRequest request, bool async)
            {
                var client = new Service { Url = url };
                if (!async)
                {
                    return client.GetPricingInfo(request);
                }
                GetPricingInfoCompletedEventArgs completed = null;
                var done = new ManualResetEventSlim();
                client.GetPricingInfoCompleted += (sender, e) => { completed = e; done.Set(); };
                client.GetPricingInfoAsync(request);
                return done.Wait(30000) ? completed.Result : null;
            }
        }
    }
}
