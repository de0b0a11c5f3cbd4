/*
 * Exercises the service's Book call end to end and reads back what it saved, using Db queries
 * keyed on the booking number. The places, passengers and Sedan all come from the Requests
 * helpers. The prices rest on the same rates the pricing tests use. The card tests depend on the
 * shared SecurePayAPIController singleton, which declines payments until ApprovePayments is set.
 * The one test that sets it resets it in a finally block, so later tests see declines again.
 */
using System.Linq;
using JalneNia.SoapAPI.LanneRia.GroundRez;
using JalneNia.WinForms.Common.CardPaymentViaSecurePay;
using Xunit;
using static Tests.Requests;
using Service = JalneNia.SoapAPI.LanneRia.Service;

namespace Tests
{
    public class BookingTests
    {
        /// <summary>
        /// Columns are read by position in this order: index 3 is QuoteToClient and index 7 is
        /// RefCreditCard.
        /// </summary>
        private const string BookingSql = "SELECT Id, RefClient, RefBookingStatus, QuoteToClient, LevyAmount, NoOfPax, RefSupplier, RefCreditCard FROM Booking WHERE BookingNumber = @value";
        /// <summary>
        /// Ordered by Id, so the responses appear in the order the charges were made.
        /// </summary>
        private const string ResponsesSql = "SELECT r.TransactionAmount, r.successful, r.RefCreditCard FROM CreditCardResponse r JOIN Booking b ON b.Id = r.TransactionObjectID WHERE b.BookingNumber = @value ORDER BY r.Id";

        /// <summary>
        /// Counts every booking of one client's account, which lets a test show that a refused
        /// booking was not saved.
        /// </summary>
        private const string ClientBookingsSql = "SELECT COUNT(*) FROM Booking b JOIN Client c ON c.Id = b.RefClient WHERE c.ExternalAccountNo = @value";

        private static readonly Address Swan = Street("2 Swan Street", "Richmond", "VIC", "3121");

        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own Service.
        /// </summary>
        private readonly Service m_Service = new Service();

        [Fact]
        public void BookSavesTheBookingWithItsPointsPassengersAndSundries()
        {
            var request = Booking("ACME", null, Collins, Swan, Flight("QF", "400"));
            request.LimoTaxiInformation[0].StopInfo[1].PickUpPassengers = new[] { new Passenger { Name = "Sam Lee" } };
            request.LimoTaxiInformation[0].StopInfo[1].Luggage = 4;
            // Single also asserts that the one LimoTaxi entry gives exactly one reply.
            var reply = m_Service.Book(request).Single();

            Assert.Null(reply.Errors);
            // Base 50 + one stop 10 + parking 10 + levy 2; the levy is stored apart.
            Assert.Equal(72m, reply.Charges.Total);
            var booking = Db.Rows(BookingSql, reply.ConfirmationNo).Single();
            // Skip(1) drops the Id, which differs on each run, and Take(6) stops before
            // RefCreditCard. The literals' types must match what the reader returns, since a boxed
            // 1 does not equal a boxed 1L. The quote of 70 is the total of 72 less the levy of 2.
            Assert.Equal(new object[] { 1L, 1L, 70m, 2m, 2, 1L }, booking.Skip(1).Take(6));
            var points = Db.Rows("SELECT p.AddressLine, p.SpecialInstructions FROM BookingPoint p JOIN Booking b ON b.Id = p.RefBooking WHERE b.BookingNumber = @value ORDER BY p.Id", reply.ConfirmationNo);
            Assert.Equal(new[] { "1 Collins Street", "2 Swan Street", "MEL" }, points.Select(r => r[0]));
            // Index 1 is the Swan Street stop, with the one pickup passenger and four bags set
            // above; Trim leaves out any padding around the text.
            Assert.Equal("Pickup: 1 pax  Luggage: 4", ((string)points[1][1]).Trim());
            var passengers = Db.Rows("SELECT p.PassengerFirstName, p.PassengerPhoneNo, p.PassengerUnder18 FROM BookingPassenger p JOIN Booking b ON b.Id = p.RefBooking WHERE b.BookingNumber = @value ORDER BY p.Id", reply.ConfirmationNo);
            Assert.Equal(new object[] { "Ann", "0400000001", false }, passengers[0]);
            // Tom has no mobile, so the phone column holds DBNull, which is mapped to null for the
            // comparison; IsChild gives PassengerUnder18 true.
            Assert.Equal(new object[] { "Tom", null, true }, passengers[1].Select(v => v is System.DBNull ? null : v));
            // Two sundries are saved, ordered by RefSundry: sundry 5 at 0 and sundry 10 at 10.
            Assert.Equal(new[] { new object[] { 5L, 0m }, new object[] { 10L, 10m } }, Db.Rows("SELECT s.RefSundry, s.Amount FROM BookingSundry s JOIN Booking b ON b.Id = s.RefBooking WHERE b.BookingNumber = @value ORDER BY s.RefSundry", reply.ConfirmationNo));
        }

        [Fact]
        public void CardOfAnOrdinaryClientIsTokenisedAndSavedButNotCharged()
        {
            var reply = m_Service.Book(Booking("ACME", Card(), Collins, Flight("QF", "400"))).Single();

            Assert.Null(reply.Errors);
            // ACME is an ordinary client. The card is saved on the booking and linked to the first
            // passenger. The month of 12/30 is not stored as plain 12, and no CreditCardResponse
            // row exists, so nothing was charged.
            var card = Db.Rows("SELECT c.CRNNumber, c.ExpiryMonth, c.RefPassenger, p.PassengerFirstName FROM CreditCard c JOIN Booking b ON b.RefCreditCard = c.Id JOIN BookingPassenger p ON p.Id = c.RefPassenger WHERE b.BookingNumber = @value", reply.ConfirmationNo).Single();
            Assert.IsType<string>(card[0]);
            Assert.NotEqual("12", card[1]);
            Assert.Equal("Ann", card[3]);
            Assert.Empty(Db.Rows(ResponsesSql, reply.ConfirmationNo));
        }

        [Fact]
        public void ControlledAccountsPayByCardOnceAndOnlyWhenApproved()
        {
            // Without a card, a controlled account is refused outright.
            var error = m_Service.Book(Booking("CTRL", null, Collins, Flight("QF", "400"))).Single().Errors.Single();
            Assert.Contains("Credit card needed for controlled account", error.Description);

            // Taken before the declined booking, so the count after it can show nothing was saved.
            long bookings = Db.Count(ClientBookingsSql, "CTRL");
            error = m_Service.Book(Booking("CTRL", Card(), Collins, Flight("QF", "400"))).Single().Errors.Single();
            // ApprovePayments is still false here, so the payment is declined and the booking is
            // not kept.
            Assert.Contains("Unable to process credit card: Payment not made!", error.Description);
            Assert.Equal(bookings, Db.Count(ClientBookingsSql, "CTRL"));

            SecurePayAPIController.Instance.ApprovePayments = true;
            try
            {
                var reply = m_Service.Book(Booking("CTRL", Card(), Collins, Flight("QF", "400"))).Single();
                Assert.Null(reply.Errors);
                var response = Db.Rows(ResponsesSql, reply.ConfirmationNo).Single();
                // 62 is the Sedan price from Collins Street to the flight, as in the pricing
                // tests. The response's card must be the one saved on the booking, in column 7.
                Assert.Equal(62m, response[0]);
                Assert.Equal(true, response[1]);
                Assert.Equal(Db.Rows(BookingSql, reply.ConfirmationNo).Single()[7], response[2]);

                // Amended with a stop, only what is still owing is charged.
                var amended = Booking("CTRL", Card(), Collins, Swan, Flight("QF", "400"));
                amended.LimoTaxiInformation[0].OriginalConfirmationNo = reply.ConfirmationNo;
                Assert.Null(m_Service.Book(amended).Single().Errors);
                // The amendment adds one stop at 10. So a second response of 10 follows the first
                // 62, rather than a fresh charge for the new total.
                Assert.Equal(new object[] { 62m, 10m }, Db.Rows(ResponsesSql, reply.ConfirmationNo).Select(r => r[0]));
            }
            finally
            {
                // Reset even when an assert fails, since the singleton outlives this test and the
                // other card tests expect declines.
                SecurePayAPIController.Instance.ApprovePayments = false;
            }
        }

        [Fact]
        public void OriginalConfirmationNoUpdatesThatBooking()
        {
            var first = m_Service.Book(Booking("ACME", null, Collins, Flight("QF", "400"))).Single();
            var amended = Booking("ACME", null, Collins, Swan, Flight("QF", "400"));
            amended.LimoTaxiInformation[0].OriginalConfirmationNo = first.ConfirmationNo;
            // Only Ann is kept, so the saved passengers must shrink from two to one.
            amended.PassengerInformation = amended.PassengerInformation.Take(1).ToArray();

            var reply = m_Service.Book(amended).Single();

            Assert.Equal(first.ConfirmationNo, reply.ConfirmationNo);
            // Column 3 is QuoteToClient; 70 is the amended price with its stop, less the levy.
            Assert.Equal(70m, Db.Rows(BookingSql, reply.ConfirmationNo).Single()[3]);
            // Three points rather than five, so the amendment replaces the first booking's two
            // points instead of adding to them.
            Assert.Equal(3, Db.Count("SELECT COUNT(*) FROM BookingPoint p JOIN Booking b ON b.Id = p.RefBooking WHERE b.BookingNumber = @value", reply.ConfirmationNo));
            Assert.Equal(1, Db.Count("SELECT COUNT(*) FROM BookingPassenger p JOIN Booking b ON b.Id = p.RefBooking WHERE b.BookingNumber = @value", reply.ConfirmationNo));
        }

        [Theory]
        [InlineData("01/20", "Credit card error: expired")]
        [InlineData("1230", "Credit card error: invalid expiry date: 1230")]
        public void BadCardExpiriesAreRefused(string expires, string message)
        {
            // 01/20 is a past month and year and is refused as expired. 1230 has no slash and is
            // refused as an invalid expiry.
            var error = m_Service.Book(Booking("ACME", Card(expires), Collins, Flight("QF", "400"))).Single().Errors.Single();
            Assert.Contains(message, error.Description);
        }
    }
}
