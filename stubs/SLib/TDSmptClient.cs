// Stand-in for the maker's SLib library (not to be had): the SMTP settings used to send e-mail.
namespace SLib
{
    public static class TDSmptClient
    {
        public static string SMTPHost { get; set; }

        public static int SMTPPort { get; set; }

        public static string Login { get; set; }

        public static string Password { get; set; }

        public static bool EnableSSL { get; set; }

        public static string FromAddress { get; set; }

        public static string FromName { get; set; }
    }
}
