/*
 * Checks CancelBooking against bookings the same tests first make through Book. A cancel must name
 * a booking of the same client. On success, the booking is marked Cancelled with a cancel number
 * and the booker's name. A refusal leaves the booking Booked, and the reply still echoes the
 * request's identifiers.
 */
using System.Linq;
using JalneNia.SoapAPI.LanneRia.GroundRez;
using Xunit;
using static Tests.Requests;
using Service = JalneNia.SoapAPI.LanneRia.Service;

namespace Tests
{
    public class CancelTests
    {
        private readonly Service m_Service = new Service();

        private static CancelRequest Cancel(string client, string confirmationNo)
        {
            // Platform 3, provider 7 and request 31 are fixed, so a reply can be checked for
            // echoing them back.
            return new CancelRequest
            {
                CorporateCode = client,
                ConfirmationNo = confirmationNo,
                BookingPlatformId = 3,
                FulfillmentProviderId = 7,
                SoapRequestID = 31,
                BookerInformation = new Booker { Name = "Jo Booker", Phone = "0390000001", Email = "jo@example.com" },
            };
        }

        [Fact]
        public void CancelBookingCancelsASavedBooking()
        {
            var booking = m_Service.Book(Booking("ACME", null, Collins, Flight("QF", "400"))).Single();

            var reply = m_Service.CancelBooking(Cancel("ACME", booking.ConfirmationNo));

            Assert.True(reply.CancelSuccessful);
            Assert.Null(reply.Errors);
            // The cancel number is the booking number with C in front.
            Assert.Equal("C" + booking.ConfirmationNo, reply.CancelConfirmationNumber);
            Assert.Equal(new object[] { "Cancelled", "C" + booking.ConfirmationNo, "Jo Booker" },
                Db.Rows("SELECT s.Description, b.CancelNumber, b.CancelledBy FROM Booking b JOIN BookingStatus s ON s.Id = b.RefBookingStatus WHERE b.BookingNumber = @value", booking.ConfirmationNo).Single());
        }

        [Fact]
        public void UnknownBookingOfTheClientIsNotCancelled()
        {
            var booking = m_Service.Book(Booking("ACME", null, Collins, Flight("QF", "400"))).Single();

            // One number that no booking has, and one real booking under another client; both must
            // fail the same way.
            foreach (var request in new[] { Cancel("ACME", "LR0"), Cancel("RELAX", booking.ConfirmationNo) })
            {
                var reply = m_Service.CancelBooking(request);

                Assert.False(reply.CancelSuccessful);
                // The identifiers are echoed even when the cancel is refused.
                Assert.Equal(new[] { 3, 7 }, new[] { reply.BookingPlatformId, reply.FulfillmentProviderId });
                Assert.Equal(31, reply.SoapRequestID);
                Assert.Contains("No booking with that number for this client", reply.Errors.Single().Description);
                Assert.Contains("03 9000 0000", reply.Errors.Single().Description);
            }
            // Neither refusal changed the booking's status.
            Assert.Equal("Booked", Db.Rows("SELECT s.Description FROM Booking b JOIN BookingStatus s ON s.Id = b.RefBookingStatus WHERE b.BookingNumber = @value", booking.ConfirmationNo).Single()[0]);
        }
    }
}
