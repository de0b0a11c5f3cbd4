// Stand-in for the maker's SLib library (not to be had): points log4net's rolling file appenders
// at the file named in the settings.
using System.Linq;
using log4net;
using log4net.Appender;

namespace SLib
{
    public static class TDLogConfigurator
    {
        public static void ExtendRollingFileAppenders(string file)
        {
            if (string.IsNullOrEmpty(file))
            {
                return;
            }
            foreach (var appender in LogManager.GetAllRepositories().SelectMany(r => r.GetAppenders()).OfType<RollingFileAppender>())
            {
                appender.File = file;
                appender.ActivateOptions();
            }
        }
    }
}
