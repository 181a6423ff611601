/*
 * Supplies the record-editing proxy's service file and binding names for each transport and
 * sign-in mode. Its constructor copies certificate and send-timeout settings into the base proxy
 * before loading the data-manipulation service and binding maps. No channel is built in this
 * class; it only answers the name properties the base class reads, and ProxyServiceType matches
 * the maps' service type. Unlike the sign-in proxy, it stores no UPN identity.
 */
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Security.Cryptography.X509Certificates;
using Relativity.SDK.Services.Interfaces;

namespace kCura.Relativity.Client
{
	internal class DataManipulationProxy : RSAPIClientProxy<IDataManipulation>
	{
		#region Private Fields

		/// <summary>
		/// Named-pipe and TCP Windows sign-in share DataManipulationNetWinAuth.svc.
		/// </summary>
		private const string DATAMANIPULATION_FORMS_SVC = "DataManipulationForms.svc";
		private const string DATAMANIPULATION_HTTP_WINAUTH_SVC = "DataManipulationWinAuthHTTP.Svc";
		private const string DATAMANIPULATION_HTTPS_SVC = "DataManipulation.svc";
		private const string DATAMANIPULATION_NET_FORMS_SVC = "DataManipulationNetForms.svc";
		private const string DATAMANIPULATION_NETTCP_FORMS_SVC = "DataManipulationNetTCPForms.svc";
		private const string DATAMANIPULATION_NET_WINAUTH_SVC = "DataManipulationNetWinAuth.svc"; //for net namedpipe and net tcp

		//endpoints
		private const string DATAMANIPULATION_HTTP = "http_IDataManipulation";
		private const string DATAMANIPULATION_HTTP_WINAUTH = "http_WinAuth_IDataManipulation";
		/// <summary>
		/// One HTTPS binding name serves both sign-in modes, so the HTTPS binding name alone does
		/// not tell Windows sign-in from user/password sign-in.
		/// </summary>
		private const string DATAMANIPULATION_HTTPS = "https_IDataManipulation";
		private const string DATAMANIPULATION_NETNAMEDPIPE_FORMS = "netNamedPipe_Forms_IDataManipulation";
		private const string DATAMANIPULATION_NETNAMEDPIPE_WINAUTH = "netNamedPipe_WinAuth_IDataManipulation";
		private const string DATAMANIPULATION_NETTCP_FORMS = "netTCP_Forms_IDataManipulation";
		private const string DATAMANIPULATION_NETTCP_WINAUTH = "netTCP_WinAuth_IDataManipulation";

		#endregion Private Fields

		/// <summary>
		/// A null settings object throws on the first property read, before either map is assigned.
		/// </summary>
		public DataManipulationProxy(RSAPIClientSettings settings)
		{
			SetCertificateFindValue(settings.CertificateFindValue);
			SetCertificateValidationFlag(settings.CertificateValidation);
			SetSendTimeout(settings.SendTimeout);
			_typeToSVCMapping = GetTypeToSVCDictionary(ServiceType.DataManipulation);
			_typeToBindingMapping = GetTypeToBindingDictionary(ServiceType.DataManipulation);
		}

		#region Protected properties

		protected internal override ServiceType ProxyServiceType
		{
			get
			{
				return ServiceType.DataManipulation;
			}
		}

		protected internal override string T_WINAUTH_HTTP_SVC
		{
			get { return DATAMANIPULATION_HTTP_WINAUTH_SVC; }
		}

		protected internal override string T_WINAUTH_HTTP
		{
			get { return DATAMANIPULATION_HTTP_WINAUTH; }
		}

		protected internal override string T_WINAUTH_HTTPS_SVC
		{
			get { return DATAMANIPULATION_HTTPS_SVC; }
		}

		/// <summary>
		/// Returns the same name as T_USERPASS_HTTPS, and the Windows and user/password HTTPS
		/// service files are also the same.
		/// </summary>
		protected internal override string T_WINAUTH_HTTPS
		{
			get { return DATAMANIPULATION_HTTPS; }
		}

		protected internal override string T_WINAUTH_NETNAMEDPIPE_SVC
		{
			get { return DATAMANIPULATION_NET_WINAUTH_SVC; }
		}

		protected internal override string T_WINAUTH_NETNAMEDPIPE
		{
			get { return DATAMANIPULATION_NETNAMEDPIPE_WINAUTH; }
		}

		protected internal override string T_WINAUTH_NETTCP_SVC
		{
			get { return DATAMANIPULATION_NET_WINAUTH_SVC; }
		}

		protected internal override string T_WINAUTH_NETTCP
		{
			get { return DATAMANIPULATION_NETTCP_WINAUTH; }
		}

		protected internal override string T_USERPASS_HTTP_SVC
		{
			get { return DATAMANIPULATION_FORMS_SVC; }
		}

		protected internal override string T_USERPASS_HTTPS
		{
			get { return DATAMANIPULATION_HTTPS; }
		}

		protected internal override string T_USERPASS_HTTPS_SVC
		{
			get { return DATAMANIPULATION_HTTPS_SVC; }
		}

		protected internal override string T_USERPASS_HTTP
		{
			get { return DATAMANIPULATION_HTTP; }
		}

		protected internal override string T_USERPASS_NETNAMEDPIPE_SVC
		{
			get { return DATAMANIPULATION_NET_FORMS_SVC; }
		}

		protected internal override string T_USERPASS_NETNAMEDPIPE
		{
			get { return DATAMANIPULATION_NETNAMEDPIPE_FORMS; }
		}

		protected internal override string T_USERPASS_NETTCP_SVC
		{
			get { return DATAMANIPULATION_NETTCP_FORMS_SVC; }
		}

		protected internal override string T_USERPASS_NETTCP
		{
			get { return DATAMANIPULATION_NETTCP_FORMS; }
		}

		#endregion Protected properties
	}
}
