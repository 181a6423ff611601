/*
 * Builds the WCF channel factory for the sign-in service. The constructor copies certificate, UPN
 * identity and send-timeout settings into the base proxy, then loads the service-file and binding
 * maps for the authentication service type. The T_ properties supply the per-transport names the
 * base class works with: those ending in _SVC name service files, and the rest name endpoint
 * bindings. ConfigureProxyFromEndpoint matches an endpoint's binding name against those binding
 * names and creates _channel for the first match, so the values stored by the constructor must
 * already be set when it runs.
 */
using System;
using System.ServiceModel;
using System.Xml;
using System.ServiceModel.Description;
using Relativity.SDK.Services.Interfaces;

namespace kCura.Relativity.Client
{
    internal class AuthenticationProxy : RSAPIClientProxy<IAuthentication>
    {
        #region Private Fields

        /// <summary>
        /// Service file names returned by the *_SVC properties. The user/password HTTP and HTTPS
        /// entries hold the same value, and AUTHENTICATION_NET_WINAUTH_SVC serves both named-pipe
        /// and TCP Windows sign-in.
        /// </summary>
        private const string AUTHENTICATION_FORMS_SVC = "Authentication.svc";
        private const string AUTHENTICATION_WINAUTH_HTTP_SVC = "AuthenticationWinAuthHTTP.Svc";
        private const string AUTHENTICATION_HTTPS_SVC = "Authentication.svc";
        private const string AUTHENTICATION_NET_FORMS_SVC = "AuthenticationnetNamedPipe_Forms_I";
        private const string AUTHENTICATION_NET_WINAUTH_SVC = "AuthenticationNetTCPWinAuth.svc";
        private const string AUTHENTICATION_NETTCP_FORMS_SVC = "AuthenticationNetTCPForms.svc";

        //winauth
        private const string AUTHENTICATION_SVC = "AuthenticationWinAuth.svc";

        //endpoints
        private const string AUTHENTICATION_HTTP_FORMS = "http_Forms_IAuthentication";
        /// <summary>
        /// Binding names compared case-sensitively against ServiceEndpoint.Binding.Name in
        /// ConfigureProxyFromEndpoint, where the first equal name decides the branch.
        /// </summary>
        private const string AUTHENTICATION_WINAUTH_HTTP = "http_WinAuth_IAuthentication";
        private const string AUTHENTICATION_HTTPS_FORMS = "https_Forms_IAuthentication";
        private const string AUTHENTICATION_WINAUTH_HTTPS = "https_WinAuth_IAuthentication";
        private const string AUTHENTICATION_NETNAMEDPIPE_FORMS = "netNamedPipe_Forms_IAuthentication";
        private const string AUTHENTICATION_NETNAMEDPIPE_WINAUTH = "netNamedPipe_WinAuth_IAuthentication";
        private const string AUTHENTICATION_NETTCP_HTTP_FORMS = "netTCP_Forms_IAuthentication";
        private const string AUTHENTICATION_NETTCP_HTTP_WINAUTH = "netTCP_WinAuth_IAuthentication";

        #endregion Private Fields

        /// <summary>
        /// Every setter reads from settings, so a null settings object throws before either map is
        /// built. Unlike the other proxies, this one also stores the UPN identity, which the
        /// Windows HTTPS branch reads later.
        /// </summary>
        public AuthenticationProxy(RSAPIClientSettings settings)
        {
            SetCertificateFindValue(settings.CertificateFindValue);
            SetCertificateValidationFlag(settings.CertificateValidation);
            SetUpnIdentity(settings.UpnIdentity);
            SetSendTimeout(settings.SendTimeout);
            // Both maps are keyed by the authentication service type, the same value
            // ProxyServiceType returns.
            _typeToSVCMapping = GetTypeToSVCDictionary(ServiceType.Authentication);
            _typeToBindingMapping = GetTypeToBindingDictionary(ServiceType.Authentication);
        }

        #region Protected properties

        protected internal override ServiceType ProxyServiceType
        {
            get
            {
                return ServiceType.Authentication;
            }
        }

        protected internal override string T_WINAUTH_HTTP_SVC
        {
            get { return AUTHENTICATION_WINAUTH_HTTP_SVC; }
        }

        protected internal override string T_WINAUTH_HTTP
        {
            get { return AUTHENTICATION_WINAUTH_HTTP; }
        }

        protected internal override string T_WINAUTH_HTTPS_SVC
        {
            get { return AUTHENTICATION_SVC; }
        }

        protected internal override string T_WINAUTH_HTTPS
        {
            get { return AUTHENTICATION_WINAUTH_HTTPS; }
        }

        /// <summary>
        /// Named-pipe and TCP Windows sign-in both return the same service file,
        /// AuthenticationNetTCPWinAuth.svc.
        /// </summary>
        protected internal override string T_WINAUTH_NETNAMEDPIPE_SVC
        {
            get { return AUTHENTICATION_NET_WINAUTH_SVC; }
        }

        protected internal override string T_WINAUTH_NETNAMEDPIPE
        {
            get { return AUTHENTICATION_NETNAMEDPIPE_WINAUTH; }
        }

        protected internal override string T_WINAUTH_NETTCP_SVC
        {
            get { return AUTHENTICATION_NET_WINAUTH_SVC; }
        }

        protected internal override string T_WINAUTH_NETTCP
        {
            get { return AUTHENTICATION_NETTCP_HTTP_WINAUTH; }
        }

        protected internal override string T_USERPASS_HTTP_SVC
        {
            get { return AUTHENTICATION_FORMS_SVC; }
        }

        protected internal override string T_USERPASS_HTTPS
        {
            get { return AUTHENTICATION_HTTPS_FORMS; }
        }

        protected internal override string T_USERPASS_HTTPS_SVC
        {
            get { return AUTHENTICATION_HTTPS_SVC; }
        }

        protected internal override string T_USERPASS_HTTP
        {
            get { return AUTHENTICATION_HTTP_FORMS; }
        }

        protected internal override string T_USERPASS_NETNAMEDPIPE_SVC
        {
            get { return AUTHENTICATION_NET_FORMS_SVC; }
        }

        protected internal override string T_USERPASS_NETNAMEDPIPE
        {
            get { return AUTHENTICATION_NETNAMEDPIPE_FORMS; }
        }

        protected internal override string T_USERPASS_NETTCP_SVC
        {
            get { return AUTHENTICATION_NETTCP_FORMS_SVC; }
        }

        protected internal override string T_USERPASS_NETTCP
        {
            get { return AUTHENTICATION_NETTCP_HTTP_FORMS; }
        }

        #endregion Protected properties

        #region Protected methods

        /// <summary>
        /// Tests the binding name against each known name in turn and returns true after the first
        /// match has set _channel; it returns false with _channel cleared when none matches.
        /// User/password HTTP, HTTPS and TCP branches set the client user name to
        /// DEFAULT_EMPTY_USER, while the Windows branches leave credentials untouched.
        /// </summary>
        protected internal override bool ConfigureProxyFromEndpoint(ServiceEndpoint serviceEndpoint, SchemeAndAuthType schemeAndAuthType, XmlElement settingsXml)
        {
            if (serviceEndpoint.Binding.Name.Equals(T_WINAUTH_HTTPS))
            {
                var binding = UpdateBindingSettings(serviceEndpoint.Binding as WS2007HttpBinding, settingsXml);
                EndpointAddress ea = null;
                // When _upnIdentity is null, empty or whitespace, the endpoint URI is paired with
                // an SPN identity built from an empty string; otherwise it gets a UPN identity
                // from the settings.
                if (string.IsNullOrWhiteSpace(_upnIdentity))
                    ea = new EndpointAddress(serviceEndpoint.Address.Uri, EndpointIdentity.CreateSpnIdentity(string.Empty));
                else
                    ea = new EndpointAddress(serviceEndpoint.Address.Uri, EndpointIdentity.CreateUpnIdentity(_upnIdentity));
                _channel = new ChannelFactory<IAuthentication>(binding, ea);
                return true;
            }
            if (serviceEndpoint.Binding.Name.Equals(T_USERPASS_HTTPS))
            {
                var binding = UpdateBindingSettings(serviceEndpoint.Binding as WS2007HttpBinding, settingsXml);
                _channel = new ChannelFactory<IAuthentication>(binding, serviceEndpoint.Address);
                _channel.Credentials.UserName.UserName = DEFAULT_EMPTY_USER;
                return true;
            }
            if (serviceEndpoint.Binding.Name.Equals(T_USERPASS_HTTP))
            {
                // Factory creation is left to ConfigureHTTPProxyFromEndpoint, and the next line
                // relies on that call having assigned _channel.
                ConfigureHTTPProxyFromEndpoint(serviceEndpoint, schemeAndAuthType, settingsXml);
                _channel.Credentials.UserName.UserName = DEFAULT_EMPTY_USER;
                return true;
            }
            if (serviceEndpoint.Binding.Name.Equals(T_WINAUTH_HTTP))
            {
                var binding = UpdateBindingSettings(serviceEndpoint.Binding as WS2007HttpBinding, settingsXml);
                _channel = new ChannelFactory<IAuthentication>(binding, serviceEndpoint.Address);
                return true;
            }
            // Both named-pipe bindings share one path, so named-pipe user/password sign-in does
            // not get DEFAULT_EMPTY_USER here.
            if (serviceEndpoint.Binding.Name.Equals(T_USERPASS_NETNAMEDPIPE) || serviceEndpoint.Binding.Name.Equals(T_WINAUTH_NETNAMEDPIPE))
            {
                var binding = UpdateBindingSettings(serviceEndpoint.Binding as NetNamedPipeBinding, settingsXml);
                _channel = new ChannelFactory<IAuthentication>(binding, serviceEndpoint.Address);
                return true;
            }
            if (serviceEndpoint.Binding.Name.Equals(T_WINAUTH_NETTCP))
            {
                var binding = UpdateBindingSettings(serviceEndpoint.Binding as NetTcpBinding, settingsXml);
                _channel = new ChannelFactory<IAuthentication>(binding, serviceEndpoint.Address);
                return true;
            }
            if (serviceEndpoint.Binding.Name.Equals(T_USERPASS_NETTCP))
            {
                // The direct cast requires this binding to be a NetTcpBinding, otherwise an
                // InvalidCastException is thrown. Its security mode goes to the certificate check
                // together with the scheme and address before the binding is updated.
                EnsureCertificateFindValueForEndpointType(_certificateFindValue, schemeAndAuthType, serviceEndpoint.Address.Uri, ((NetTcpBinding)serviceEndpoint.Binding).Security.Mode);
                var binding = UpdateBindingSettings(serviceEndpoint.Binding as NetTcpBinding, settingsXml);
                EndpointAddress ea = null;
                // With a non-blank certificate find value, the address keeps its URI but gains a
                // DNS identity equal to that value, and UpdateDisableCertificateValidationFlag
                // runs after the factory exists. With a blank value, the configured address is
                // used as it is and that call is skipped.
                if (string.IsNullOrWhiteSpace(_certificateFindValue))
                    ea = serviceEndpoint.Address;
                else
                    ea = new EndpointAddress(serviceEndpoint.Address.Uri, EndpointIdentity.CreateDnsIdentity(_certificateFindValue));
                _channel = new ChannelFactory<IAuthentication>(binding, ea);
                _channel.Credentials.UserName.UserName = DEFAULT_EMPTY_USER;
                if (!string.IsNullOrWhiteSpace(_certificateFindValue))
                    UpdateDisableCertificateValidationFlag();

                return true;
            }
            // Clearing _channel means a failed match never leaves a factory from an earlier call
            // in place.
            _channel = null;
            return false;
        }

        #endregion Protected methods
    }
}
