using System.Web;
using System.Web.Configuration;

namespace Relativity.CustomPages
{
    public sealed class Constants
    {
        // Name of Relativity Session cookie
        internal const string RELATIVITY_COOKIE_NAME = "ASP.NET_SessionId";

        // URL path to redirect to if the session doesn't authenticate, on the request's own host
        internal static string RedirectPath
        {
            get
            {
                if (_redirectPath == null)
                {
                    return GetRedirectPath(HttpContext.Current.Request.Url);
                }
                return _redirectPath;
            }
        }

        // Gets the Session Timeout from the Web.config file.
        internal static int SessionTimeout
        {
            get
            {
                if (_sessionTimeout == -1)
                {
                    _sessionTimeout = GetSessionTimeoutFromConfig();
                }
                return _sessionTimeout;
            }
        }

        public Constants()
        {
        }

        #region Private and Protected Methods

        protected internal Constants(string path, int sessionTimeout)
        {
            _redirectPath = path;
            _sessionTimeout = sessionTimeout;
        }

        //Create the url to redirect to for this instance
        private static string GetRedirectPath(System.Uri reqUrl)
        {
            return string.Format("{0}://{1}/Relativity/Login.aspx", reqUrl.Scheme, reqUrl.Host);
        }

        // Gets the Relativity session timeout value from the web.config
        private static int GetSessionTimeoutFromConfig()
        {
            System.Web.Configuration.SessionStateSection ss = (System.Web.Configuration.SessionStateSection)System.Web.Configuration.WebConfigurationManager.GetWebApplicationSection("system.web/sessionState");
            return System.Convert.ToInt32(ss.Timeout.TotalMinutes);
        }

        private static string _redirectPath = null;
        private static int _sessionTimeout = -1;

        #endregion

    }
}
