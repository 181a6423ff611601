/*
 * Supplies the set-executor service's names to the shared client proxy base. For each pairing of
 * login method (WinAuth or username/password) and transport (HTTP, HTTPS, named pipe, TCP), one
 * override returns the .svc file name and another the endpoint name. The constructor copies
 * certificate and send-timeout settings into the base, then builds the type-to-.svc and
 * type-to-binding dictionaries for ServiceType.SetExecutor. That service type must match
 * ProxyServiceType.
 */
using System.Net.Security;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Relativity.SDK.Services.Interfaces;

namespace kCura.Relativity.Client
{
    internal class SetExecutorProxy : RSAPIClientProxy<ISetExecutor>
    {
        #region /// Constants ///

        /// <summary>
        /// These are the .svc file names; several overrides below return the same one.
        /// </summary>
        private const string SETEXECUTOR_FORMS_SVC = "SetExecutorForms.svc";
        private const string SETEXECUTOR_HTTP_WINAUTH_SVC = "SetExecutorWinAuthHTTP.Svc";
        private const string SETEXECUTOR_HTTPS_SVC = "SetExecutor.svc";
        private const string SETEXECUTOR_NET_FORMS_SVC = "SetExecutorNetForms.svc";
        private const string SETEXECUTOR_NETTCP_FORMS_SVC = "SetExecutorNetTCPForms.svc";
        private const string SETEXECUTOR_NET_WINAUTH_SVC = "SetExecutorNetWinAuth.svc";

        /// <summary>
        /// There is one endpoint name per transport and login pairing, except HTTPS, which uses one
        /// name for both logins.
        /// </summary>
        private const string SETEXECUTOR_HTTP = "http_ISetExecutor";
        private const string SETEXECUTOR_HTTP_WINAUTH = "http_WinAuth_ISetExecutor";
        private const string SETEXECUTOR_HTTPS = "https_ISetExecutor";
        private const string SETEXECUTOR_NETNAMEDPIPE_FORMS = "netNamedPipe_Forms_ISetExecutor";
        private const string SETEXECUTOR_NETNAMEDPIPE_WINAUTH = "netNamedPipe_WinAuth_ISetExecutor";
        private const string SETEXECUTOR_NETTCP_FORMS = "netTCP_Forms_ISetExecutor";
        private const string SETEXECUTOR_NETTCP_WINAUTH = "netTCP_WinAuth_ISetExecutor";
        #endregion

        #region /// Constructor ///

        /// <summary>
        /// Every value is read from settings here, so a null argument throws at once. The two
        /// dictionaries are built after the certificate and timeout setters, keyed by
        /// ServiceType.SetExecutor.
        /// </summary>
        public SetExecutorProxy(RSAPIClientSettings settings)
        {
            SetCertificateFindValue(settings.CertificateFindValue);
            SetCertificateValidationFlag(settings.CertificateValidation);
            SetSendTimeout(settings.SendTimeout);
            _typeToSVCMapping = GetTypeToSVCDictionary(ServiceType.SetExecutor);
            _typeToBindingMapping = GetTypeToBindingDictionary(ServiceType.SetExecutor);
        }

        #endregion
        
        #region /// Load Based ///

        #region /// Service name implementation ///

        /// <summary>
        /// Must name the same service type that the constructor passes to both dictionary builders.
        /// </summary>
        protected internal override ServiceType ProxyServiceType
        {
            get { return ServiceType.SetExecutor; }
        }

        #endregion

        #region /// HTTP & WINAUTH ///

        protected internal override string T_WINAUTH_HTTP_SVC 
        {			
            get { return SETEXECUTOR_HTTP_WINAUTH_SVC; }
        }

        protected internal override string T_WINAUTH_HTTP
        {
			get { return SETEXECUTOR_HTTP_WINAUTH; }
		}

		/// <summary>
		/// HTTPS uses one .svc and one endpoint name for both login methods. These WinAuth
		/// overrides return the same constants as T_USERPASS_HTTPS_SVC and T_USERPASS_HTTPS.
		/// </summary>
		protected internal override string T_WINAUTH_HTTPS_SVC 
		{			
			get { return SETEXECUTOR_HTTPS_SVC; }
        }

        protected internal override string T_WINAUTH_HTTPS
        {
			get { return SETEXECUTOR_HTTPS; }
		}

        protected internal override string T_WINAUTH_NETNAMEDPIPE_SVC
		{			
			get { return SETEXECUTOR_NET_WINAUTH_SVC; }
		}

        protected internal override string T_WINAUTH_NETNAMEDPIPE
        {
			get { return SETEXECUTOR_NETNAMEDPIPE_WINAUTH; }
		}

        /// <summary>
        /// Under WinAuth, named pipe and TCP share one .svc file and differ only in endpoint name.
        /// </summary>
        protected internal override string T_WINAUTH_NETTCP_SVC 
		{			
			get { return SETEXECUTOR_NET_WINAUTH_SVC; }
        }

        protected internal override string T_WINAUTH_NETTCP 
		{
			get { return SETEXECUTOR_NETTCP_WINAUTH; }
		}
        #endregion

        #region /// USERNAME & PASSWORD ///

        #region /// HTTPS Username & Password ///

        protected internal override string T_USERPASS_HTTP_SVC 
		{			
			get { return SETEXECUTOR_FORMS_SVC; }
		}

		protected internal override string T_USERPASS_HTTPS
        { 
			get { return SETEXECUTOR_HTTPS; }
        }

        protected internal override string T_USERPASS_HTTPS_SVC
        { 
			get { return SETEXECUTOR_HTTPS_SVC; }
        }

		protected internal override string T_USERPASS_HTTP
		{
			get { return SETEXECUTOR_HTTP; }
		}

		#endregion

		#region /// Net Named Pipe Username & Password ///

		protected internal override string T_USERPASS_NETNAMEDPIPE_SVC 
		{			
			get { return SETEXECUTOR_NET_FORMS_SVC; }
		}

		protected internal override string T_USERPASS_NETNAMEDPIPE
        { 
			get { return SETEXECUTOR_NETNAMEDPIPE_FORMS; }
        }

		#endregion

		#region /// NET TCP Username & Password ///

		protected internal override string T_USERPASS_NETTCP_SVC 
		{			
			get { return SETEXECUTOR_NETTCP_FORMS_SVC; }
        }

        protected internal override string T_USERPASS_NETTCP
        { 
			get { return SETEXECUTOR_NETTCP_FORMS; }
        }

        #endregion
        #endregion
        #endregion
    }
}
