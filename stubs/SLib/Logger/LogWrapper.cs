// Stand-in for the maker's SLib.Logger library (not to be had): logging handed on to log4net.
using System;
using log4net;
using log4net.Config;

namespace SLib.Logger
{
    public interface ILogWrapper
    {
        void Debug(object message);

        void Info(object message);

        void Warn(object message);

        void Error(object message);

        void Error(object message, Exception exception);

        void DebugFormat(string format, params object[] args);
    }

    public static class LogWrapperManager
    {
        public static ILogWrapper GetLogWrapper(Type type, object owner = null)
        {
            return new LogWrapper(LogManager.GetLogger(type));
        }

        /// <summary>
        /// Configures log4net from the log4net section of the config file.
        /// </summary>
        public static void Configure(string extension, object repository, object configuration, bool watch)
        {
            XmlConfigurator.Configure();
        }

        private class LogWrapper : ILogWrapper
        {
            private readonly ILog m_Log;

            public LogWrapper(ILog log)
            {
                m_Log = log;
            }

            public void Debug(object message) => m_Log.Debug(message);

            public void Info(object message) => m_Log.Info(message);

            public void Warn(object message) => m_Log.Warn(message);

            public void Error(object message) => m_Log.Error(message);

            public void Error(object message, Exception exception) => m_Log.Error(message, exception);

            public void DebugFormat(string format, params object[] args) => m_Log.DebugFormat(format, args);
        }
    }

    public static class Log4NetExtentionManager
    {
        public static void SetGlobalContextProperty(string name, object value)
        {
            GlobalContext.Properties[name] = value;
        }
    }
}
