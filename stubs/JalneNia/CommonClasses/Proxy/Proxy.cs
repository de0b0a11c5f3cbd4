// Stand-in for the maker's JalneNia.CommonClasses.Proxy library (not to be had): the card gateway's
// requests and answers.
namespace JalneNia.CommonClasses.Proxy
{
    public class APIClient
    {
        public string APIKey { get; set; }
        public string MerchantAccount { get; set; }
        public string ClientKey { get; set; }
        public string PublicKey { get; set; }
        public string Certificate { get; set; }
        public string ClientId { get; set; }
        public string MerchantCode { get; set; }
        public string ClientSecret { get; set; }
    }

    public class CardHolderDetail
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string FrequentFlyerNumber { get; set; }
        public long? RefTitle { get; set; }
        public bool IsDefault { get; set; }
        public bool IsRequiredTaxInvoice { get; set; }
    }

    public class CardTokenRequest
    {
        public string CVV { get; set; }
        public int ExpiryMonth { get; set; }
        public int ExpiryYear { get; set; }
        public string Instrument { get; set; }
        public bool SaveForFuture { get; set; }
        public CardHolderDetail CardHolderDetail { get; set; }
        public APIClient APIClient { get; set; }
    }

    public class UIComponentRequest
    {
        public string CustomerCode { get; set; }
        public string ClientIP { get; set; }
    }

    public class TokenisedCard
    {
        public string Token { get; set; }
        public string Scheme { get; set; }
        public string PAN { get; set; }
        public string ExpiryMonth { get; set; }
        public string ExpiryYear { get; set; }
        public bool IsNew { get; set; }
        public bool SaveCardForFuture { get; set; }
        public CardHolderDetail CardHolderDetail { get; set; }
        public APIClient APIClient { get; set; }
        public UIComponentRequest UIComponentRequest { get; set; }
    }

    public class PaymentRequest
    {
        public string Token { get; set; }
        public string OrderID { get; set; }
        public decimal AmountToCharge { get; set; }
        public string CustomerCode { get; set; }
        public string CurrencyCode { get; set; }
        public string ClientIP { get; set; }
        public string IdempotencyKey { get; set; }
        public CardHolderDetail CardHolderDetail { get; set; }
        public APIClient APIClient { get; set; }
    }

    public class PaymentResponse
    {
        /// <summary>
        /// Null when no payment was made.
        /// </summary>
        public Payment Payment { get; set; }
    }

    public class Payment
    {
        public string BankTransactionId { get; set; }
        public string GatewayResponseCode { get; set; }
        public string GatewayResponseMessage { get; set; }
        public string ErrorCode { get; set; }
        public string Status { get; set; }
        public string CreatedAt { get; set; }

        /// <summary>
        /// In cents.
        /// </summary>
        public long Amount { get; set; }
    }
}
