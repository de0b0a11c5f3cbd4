/*
 * Sets the web application up once at start. It loads the settings first, because the rolling log
 * files are named from them. It then points logging at the log4Net extension and sets the global
 * "user" log property to empty. It fetches the data provider instance only after logging is ready.
 */
using System;

namespace JalneNia.SoapAPI.LanneRia
{
	public class Global : System.Web.HttpApplication
	{
		protected void Application_Start(object sender, EventArgs e)
		{
            Tools.Settings settings = Tools.Settings.Instance;

            SLib.Logger.LogWrapperManager.Configure("SLib.Logger.Standard.Log4Net.Extention", null, null, true);
			SLib.TDLogConfigurator.ExtendRollingFileAppenders(settings.LogFileName);
            SLib.Logger.Log4NetExtentionManager.SetGlobalContextProperty("user", string.Empty);
            Database.DataProvider datap = Database.DataProvider.Instance;
        }

        protected void Session_Start(object sender, EventArgs e)
		{

		}

		protected void Application_BeginRequest(object sender, EventArgs e)
		{

		}

		protected void Application_AuthenticateRequest(object sender, EventArgs e)
		{

		}

		protected void Application_Error(object sender, EventArgs e)
		{

		}

		protected void Session_End(object sender, EventArgs e)
		{

		}

		protected void Application_End(object sender, EventArgs e)
		{

		}
	}
}
