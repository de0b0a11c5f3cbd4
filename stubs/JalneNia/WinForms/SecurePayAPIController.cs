// Stand-in for the maker's SecurePay card gateway client (a billing service, not rebuilt): a plain
// stand-in that tokenises and registers cards and answers every payment unpaid, unless a test's own
// call has set ApprovePayments.
using System;
using JalneNia.CommonClasses.Proxy;

namespace JalneNia.WinForms.Common.CardPaymentViaSecurePay
{
    public class SecurePayAPIController
    {
        public static SecurePayAPIController Instance { get; } = new SecurePayAPIController();

        /// <summary>
        /// Set only by a test's own call; nothing else approves a payment.
        /// </summary>
        public bool ApprovePayments { get; set; }

        /// <summary>
        /// A new token for the card, with the request's expiry.
        /// </summary>
        public TokenisedCard RetriveToken(CardTokenRequest request)
        {
            return new TokenisedCard
            {
                Token = Guid.NewGuid().ToString("N"),
                ExpiryMonth = request.ExpiryMonth.ToString("00"),
                ExpiryYear = request.ExpiryYear.ToString("00"),
                SaveCardForFuture = request.SaveForFuture,
                CardHolderDetail = request.CardHolderDetail,
                APIClient = request.APIClient,
            };
        }

        public TokenisedCard RegisterPaymentInstrument(TokenisedCard tokenisedCard)
        {
            return tokenisedCard;
        }

        /// <summary>
        /// Unpaid (no Payment) unless approved; approved, the amount in cents with code "00".
        /// </summary>
        public PaymentResponse CreatePayment(PaymentRequest request)
        {
            if (!ApprovePayments)
            {
                return new PaymentResponse();
            }
            return new PaymentResponse
            {
                Payment = new Payment
                {
                    BankTransactionId = Guid.NewGuid().ToString("N"),
                    GatewayResponseCode = "00",
                    GatewayResponseMessage = "Approved",
                    Status = "paid",
                    CreatedAt = DateTime.Now.ToString("s"),
                    Amount = (long)Math.Round(request.AmountToCharge * 100),
                },
            };
        }
    }
}
