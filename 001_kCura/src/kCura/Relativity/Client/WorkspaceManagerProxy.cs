/*
 * Gives the shared client proxy base the workspace-manager service's names. For every login method
 * and transport, one override returns the .svc file and another the endpoint name. The constructor
 * pushes certificate and send-timeout settings into the base and fills the .svc and binding
 * dictionaries for ServiceType.WorkspaceManager, the type ProxyServiceType reports. Overrides
 * share constants exactly as in SetExecutorProxy.
 */
using System.Net.Security;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Relativity.SDK.Services.Interfaces;

namespace kCura.Relativity.Client
{
    internal class WorkspaceManagerProxy : RSAPIClientProxy<IWorkspaceManager>
    {
        #region /// Constants ///

        /// <summary>
        /// Six .svc names serve eight .svc overrides. WorkspaceManager.svc answers HTTPS for both
        /// logins and the net WinAuth file serves pipe and TCP.
        /// </summary>
        private const string WORKSPACE_FORMS_SVC = "WorkspaceManagerForms.svc";
        private const string WORKSPACE_HTTP_WINAUTH_SVC = "WorkspaceManagerWinAuthHTTP.Svc";
        private const string WORKSPACE_HTTPS_SVC = "WorkspaceManager.svc";
        private const string WORKSPACE_NET_FORMS_SVC = "WorkspaceManagerNetForms.svc";
        private const string WORKSPACE_NETTCP_FORMS_SVC = "WorkspaceManagerNetTCPForms.svc";
        private const string WORKSPACE_NET_WINAUTH_SVC = "WorkspaceManagerNetWinAuth.svc";

        /// <summary>
        /// Seven endpoint names serve eight overrides because HTTPS has one name for both login
        /// methods.
        /// </summary>
        private const string WORKSPACE_HTTP = "http_IWorkspaceManager";
        private const string WORKSPACE_HTTP_WINAUTH = "http_WinAuth_IWorkspaceManager";
        private const string WORKSPACE_HTTPS = "https_IWorkspaceManager";
        private const string WORKSPACE_NETNAMEDPIPE_FORMS = "netNamedPipe_Forms_IWorkspaceManager";
        private const string WORKSPACE_NETNAMEDPIPE_WINAUTH = "netNamedPipe_WinAuth_IWorkspaceManager";
        private const string WORKSPACE_NETTCP_FORMS = "netTCP_Forms_IWorkspaceManager";
        private const string WORKSPACE_NETTCP_WINAUTH = "netTCP_WinAuth_IWorkspaceManager";
        #endregion

        #region /// Constructor ///

        /// <summary>
        /// Settings are read first, so a null argument throws here. The dictionaries are built
        /// last, for ServiceType.WorkspaceManager.
        /// </summary>
        public WorkspaceManagerProxy(RSAPIClientSettings settings)
        {
            SetCertificateFindValue(settings.CertificateFindValue);
            SetCertificateValidationFlag(settings.CertificateValidation);
            SetSendTimeout(settings.SendTimeout);
            _typeToSVCMapping = GetTypeToSVCDictionary(ServiceType.WorkspaceManager);
            _typeToBindingMapping = GetTypeToBindingDictionary(ServiceType.WorkspaceManager);
        }

        #endregion
        
        #region /// Load Based ///

        #region /// Service name implementation ///

        /// <summary>
        /// Keep in step with the ServiceType passed to the two dictionary builders in the
        /// constructor.
        /// </summary>
        protected internal override ServiceType ProxyServiceType
        {
            get { return ServiceType.WorkspaceManager; }
        }

        #endregion

       

        #region /// WINAUTH Credentials ///

        #region /// HTTPS WINAUTH Credentials ///

        protected internal override string T_WINAUTH_HTTP_SVC 
        {			
			get { return WORKSPACE_HTTP_WINAUTH_SVC; }
        }

        protected internal override string T_WINAUTH_HTTP
        {
			get { return WORKSPACE_HTTP_WINAUTH; }
		}

        protected internal override string T_WINAUTH_HTTPS_SVC 
        {			
			get { return WORKSPACE_HTTPS_SVC; }
        }

        /// <summary>
        /// Same constant as T_USERPASS_HTTPS, so renaming the HTTPS endpoint changes it for WinAuth
        /// and username logins alike.
        /// </summary>
        protected internal override string T_WINAUTH_HTTPS
        {
			get { return WORKSPACE_HTTPS; }
		}

        #endregion

        #region /// Net Named Pipe WINAUTH Credentials ///

        protected internal override string T_WINAUTH_NETNAMEDPIPE_SVC
        {			
			get { return WORKSPACE_NET_WINAUTH_SVC; }
        }

        protected internal override string T_WINAUTH_NETNAMEDPIPE
        {
			get { return WORKSPACE_NETNAMEDPIPE_WINAUTH; }
		}

        #endregion

        #region /// NET TCP WINAUTH Credentials ///

        /// <summary>
        /// Shares WORKSPACE_NET_WINAUTH_SVC with the named-pipe override; only the endpoint names
        /// tell pipe and TCP apart.
        /// </summary>
        protected internal override string T_WINAUTH_NETTCP_SVC 
        {			
			get { return WORKSPACE_NET_WINAUTH_SVC; }
        }

        protected internal override string T_WINAUTH_NETTCP 
        {
			get { return WORKSPACE_NETTCP_WINAUTH; }
		}

        #endregion

        #endregion

        #region /// USERNAME & PASSWORD ///

        #region /// HTTPS Username & Password ///

        protected internal override string T_USERPASS_HTTP_SVC 
		{			
			get { return WORKSPACE_FORMS_SVC; }
		}

		protected internal override string T_USERPASS_HTTPS
        { 
			get { return WORKSPACE_HTTPS; }
        }

        protected internal override string T_USERPASS_HTTPS_SVC
        { 
			get { return WORKSPACE_HTTPS_SVC; }
        }

		protected internal override string T_USERPASS_HTTP
		{
			get { return WORKSPACE_HTTP; }
		}

		#endregion

		#region /// Net Named Pipe Username & Password ///

		protected internal override string T_USERPASS_NETNAMEDPIPE_SVC 
		{			
			get { return WORKSPACE_NET_FORMS_SVC; }
        }

        protected internal override string T_USERPASS_NETNAMEDPIPE
        { 
			get { return WORKSPACE_NETNAMEDPIPE_FORMS; }
        }

		#endregion

		#region /// NET TCP Username & Password ///

		protected internal override string T_USERPASS_NETTCP_SVC 
		{			
			get { return WORKSPACE_NETTCP_FORMS_SVC; }
        }

        protected internal override string T_USERPASS_NETTCP
        { 
			get { return WORKSPACE_NETTCP_FORMS; }
        }

        #endregion
        #endregion
        #endregion
    }
}
