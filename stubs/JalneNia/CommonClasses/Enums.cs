// Stand-in for the maker's JalneNia.CommonClasses library (not to be had): the enums and the
// parameter sections the project names. Numbers are as stored in the database.
namespace JalneNia.CommonClasses
{
    public enum BookingPointTypeEnum
    {
        Pickup = 1,
        DropOff = 2,
        Stop = 3,
    }

    public enum BookingPointTypes
    {
        Pickup = 1,
        Dropoff = 2,
    }

    public enum MappingType
    {
        VehicleType = 1,
        Suburb = 2,
        Location = 3,
        Port = 4,
    }

    public enum CountryEnum
    {
        Australia = 1,
    }

    public enum CreditCardTransactionObjectEnum
    {
        BookingBalancePayment = 1,
        BookingBalanceCredit = 2,
    }

    public enum CreditCardTransactionStatusEnum
    {
        Open = 1,
    }

    public enum CreditCardPeriodicItemActionEnum
    {
        Sale = 1,
    }

    public enum CreditCardPaymentRestAPIInfoEnum
    {
        IsLive,
        APIWARNINGCODES,
    }

    public static class Parameter
    {
        /// <summary>
        /// The prefix of a parameter's name, as in "BOOKING.TollAPI".
        /// </summary>
        public enum Section
        {
            BOOKING,
            CCAPI,
        }
    }
}
