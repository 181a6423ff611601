/*
 * Builds and caches WCF channel factories for one service contract T, and runs caller code through
 * a channel opened from them with the needed SOAP headers attached. Use checks the URI scheme,
 * then GetChannelFactory looks in a static pool keyed by URI and authentication method. On a miss
 * it downloads the service metadata, picks the endpoint whose binding name matches the scheme and
 * authentication pair, and ConfigureProxyFromEndpoint turns it into a factory with server-supplied
 * limits and client overrides applied. Each built factory gets a behavior whose event hands
 * replies to a handler that reads the server's configuration hash, and a changed hash evicts the
 * pooled factory so a later call rebuilds it. On any failure Use aborts the channel, drops the
 * cached hash and the pooled factory, and rethrows, turning a DNS identity mismatch into a
 * certificate-specific exception.
 */
#region

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;

#endregion

namespace kCura.Relativity.Client
{
	/// <summary>
	///     Base class for all RSAPI clients
	/// </summary>
	/// <typeparam name="T">Type of proxy to connect to</typeparam>
	internal abstract class RSAPIClientProxy<T> : IDisposable
	{
		/// <summary>
		/// Channel created from _channel for the current Use call; Use's finally block resets it to
		/// null, so it only holds a value while a call is running.
		/// </summary>
		internal IClientChannel _proxy;
		/// <summary>
		/// Factory this instance works with; GetChannelFactory fills it from the pool or by
		/// building a new one, and Dispose closes it and sets it to null.
		/// </summary>
		internal ChannelFactory<T> _channel;
		/// <summary>
		/// Shared by every instance with the same T, since static fields of a generic class exist
		/// once per closed type. Keyed by URI plus authentication method; entries leave it when a
		/// call fails, when the server's configuration hash changes, and in Dispose.
		/// </summary>
		internal static ConcurrentDictionary<UriAndAuthType, ChannelFactory<T>> _channelPool = new ConcurrentDictionary<UriAndAuthType, ChannelFactory<T>>();

		/// <summary>
		/// Last configuration hash each server URI reported, keyed by URI alone. It stays null
		/// until the first reply carrying the hash header, so every reader checks for null first.
		/// </summary>
		internal static ConcurrentDictionary<Uri,int?> _serverConfigurationHashOnClient;

		private const string APPLICATION_ID = "ApplicationID";
		private const string DEVICE_ID = "DeviceID";
		private const string IMPLICIT_LOGIN_HEADER_NAME = "ImplicitLogin";
		private const string AUTHENTICATION_TOKEN_HEADER_NAME = "AuthenticationToken";
		public const string UPGRADE_LOGIN_HEADER_NAME = "UpgradeLogin";
		internal Dictionary<EndpointTypes, string> _typeToMetadataSchemeMapping;
		/// <summary>
		/// Scheme and authentication pair to metadata file name, as built by
		/// GetTypeToSVCDictionary; BuildMetadataURIFromEndpointType reads it.
		/// </summary>
		internal ConcurrentDictionary<SchemeAndAuthType, string> _typeToSVCMapping;
		/// <summary>
		/// Scheme and authentication pair to expected binding name, as built by
		/// GetTypeToBindingDictionary; SelectDesiredEndpoint indexes it directly, so a missing pair
		/// throws there.
		/// </summary>
		internal ConcurrentDictionary<SchemeAndAuthType, string> _typeToBindingMapping;
		internal string _scheme;
		internal Dictionary<string, Dictionary<SchemeAndAuthType, Exception>> _schemeToEndpointTypeToExceptionMapping;
		/// <summary>
		/// DNS identity given to HTTP username/password endpoints; when blank, the metadata address
		/// is used unchanged. EnsureCertificateFindValueForEndpointType requires or forbids it
		/// depending on the server's security mode.
		/// </summary>
		internal string _certificateFindValue;
		/// <summary>
		/// When false, UpdateDisableCertificateValidationFlag turns off service certificate
		/// validation on HTTP username/password and net.tcp username/password factories.
		/// </summary>
		internal bool _certificateValidation;
		internal string _upnIdentity;
		/// <summary>
		/// Client-side send timeout; when set, it wins over the server's SendTimeout setting in
		/// every UpdateBindingSettings overload.
		/// </summary>
		internal TimeSpan? _sendTimeout;

		/// <summary>
		/// Sent as a header only by the WorkspaceManagerProxy type, and only when not blank.
		/// </summary>
		internal string AuthenticationToken { get; set; }

		protected internal abstract ServiceType ProxyServiceType { get; }

		#region Endpoint Prefixes

		//Name per svc/wsdl
		protected internal abstract string T_WINAUTH_HTTP_SVC { get; }

		//Name per BindingConfiguration
		protected internal abstract string T_WINAUTH_HTTP { get; }

		//Name per svc/wsdl
		protected internal abstract string T_WINAUTH_HTTPS_SVC { get; }

		//Name per BindingConfiguration
		protected internal abstract string T_WINAUTH_HTTPS { get; }

		//Name per svc/wsdl
		protected internal abstract string T_WINAUTH_NETNAMEDPIPE_SVC { get; }

		//Name per BindingConfiguration
		protected internal abstract string T_WINAUTH_NETNAMEDPIPE { get; }

		//Name per svc/wsdl
		protected internal abstract string T_WINAUTH_NETTCP_SVC { get; }

		//Name per BindingConfiguration
		protected internal abstract string T_WINAUTH_NETTCP { get; }

		//Name per svc/wsdl
		protected internal abstract string T_USERPASS_HTTP_SVC { get; }

		//Name per BindingConfiguration
		protected internal abstract string T_USERPASS_HTTP { get; }

		//Name per svc/wsdl
		protected internal abstract string T_USERPASS_HTTPS_SVC { get; }

		//Name per BindingConfiguration
		protected internal abstract string T_USERPASS_HTTPS { get; }

		//Name per svc/wsdl
		protected internal abstract string T_USERPASS_NETNAMEDPIPE_SVC { get; }

		//Name per BindingConfiguration
		protected internal abstract string T_USERPASS_NETNAMEDPIPE { get; }

		//Name per svc/wsdl
		protected internal abstract string T_USERPASS_NETTCP_SVC { get; }

		//Name per BindingConfiguration
		protected internal abstract string T_USERPASS_NETTCP { get; }

		#endregion

		
		
		#region Constants

		/// <summary>
		/// User name assigned to the factory credentials for HTTPS endpoints of either
		/// authentication kind, HTTP username/password and net.tcp username/password endpoints.
		/// </summary>
		internal const string DEFAULT_EMPTY_USER = "user";
		internal const string INVALID_METADATA_ENDPOINT_SCHEME = "Invalid scheme specified for the Endpoint. Must be either http, https, net.pipe, or net.tcp.";
		private const string ENDPOINT_TYPE_INVALID_FORMATTER = "The endpoint of type {0} cannot be used to create a client.";
		private const string ENDPOINT_TYPE_COLLECTION_INVALID = "The desired Scheme '{0}', and Authentication Type '{1}' was not useable.";

		private const string NO_CERTIFICATE_FIND_VALUE_SUPPLIED_FOR_SINGLE_MESSAGE_ON_CLIENT =
			"The desired Scheme '{0}', Authentication Type '{1}', and Address '{2}' require a CertificateFindValue on the client, but none was supplied.";

		private const string NO_CERTIFICATE_FIND_VALUE_SUPPLIED_FOR_SINGLE_MESSAGE_ON_SERVER =
			"The desired Scheme '{0}', Authentication Type '{1}', and Address '{2}' require a CertificateFindValue on the server, but none was supplied.";

		private const string DEFAULT_BINDING_NAMESPACE = "http://services.kcura.com/Relativity.SDK/03/2012";

		/// <summary>
		/// The named groups capture the identity the client expected and the one the server
		/// offered; the backreference requires the server's value to appear again later in the same
		/// message.
		/// </summary>
		private const string INVALID_CERTIFICATE_FIND_VALUE_REGEX =
			"Identity check failed for outgoing message. The expected DNS identity of the remote endpoint was '(?<userVal>.*)' but the remote endpoint provided DNS claim '(?<serverVal>.*)'. If this is a legitimate remote endpoint, you can fix the problem by explicitly specifying DNS identity '\\k<serverVal>' as the Identity property of EndpointAddress when creating channel proxy.";

		private const string INVALID_CERTIFICATE_FIND_VALUE_SERVERVAL_GROUP_NAME = "serverVal";
		private const string INVALID_CERTIFICATE_FIND_VALUE_USERVAL_GROUP_NAME = "userVal";

		private const string INVALID_CERTIFICATE_FIND_VALUE_MESSAGE_FORMATTER = "The supplied CertificateFindValue '{0}' does not match the server-defined value '{1}'.";

		internal const string NETPIPE = "net.pipe";
		internal const string NETTCP = "net.tcp";
		internal const string HTTP = "http";
		internal const string HTTPS = "https";

		internal const string AUTHENTICATION_SERVICE_NAME = "Authentication";
		internal const string DATAMANIPULATION_SERVICE_NAME = "DataManipulation";
		internal const string SETEXECUTOR_SERVICE_NAME = "SetExecutor";
		internal const string FILETRANSFER_SERVICE_NAME = "FileTransfer";
		internal const string WORKSPACE_SERVICE_NAME = "WorkspaceManager";

		internal const string WINAUTH_HTTP_SVC = "WinAuthHTTP.Svc";
		internal const string WINAUTH_HTTPS_SVC = "WinAuth.svc";
		internal const string WINAUTH_NETNAMEDPIPE_SVC = "NetWinAuth.svc";
		internal const string WINAUTH_NETTCP_SVC = "NetTCPWinAuth.svc";

		internal const string FORMS_HTTP_SVC = "Forms.svc";
		internal const string FORMS_HTTPS_SVC = ".svc";
		internal const string FORMS_NETNAMEDPIPE_SVC = "NetForms.svc";
		internal const string FORMS_NETTCP_SVC = "NetTCPForms.svc";

		internal const string WINAUTH_HTTP = "http_WinAuth_I";
		internal const string WINAUTH_HTTPS = "https_WinAuth_I";
		internal const string WINAUTH_NETNAMEDPIPE = "netNamedPipe_WinAuth_I";
		internal const string WINAUTH_NETTCP = "netTCP_WinAuth_I";

		internal const string FORMS_HTTP = "http_Forms_I";
		internal const string FORMS2_HTTP = "http_I";
		internal const string FORMS_HTTPS = "https_Forms_I";
		internal const string FORMS2_HTTPS = "https_I";
		internal const string FORMS_NETNAMEDPIPE = "netNamedPipe_Forms_I";
		internal const string FORMS_NETTCP = "netTCP_Forms_I";

		/// <summary>
		/// Yields three scheme and authentication pairs; each enumeration produces new instances.
		/// </summary>
		internal static IEnumerable<SchemeAndAuthType> CertificateFindValueEndpointTypes
		{
			get
			{
				yield return new SchemeAndAuthType(HTTP, AuthenticationMethod.UsernamePassword);
				yield return new SchemeAndAuthType(NETTCP, AuthenticationMethod.UsernamePassword);
				yield return new SchemeAndAuthType(NETTCP, AuthenticationMethod.Integrated);
			}
		}

		#endregion

		#region Auth

		/// <summary>
		/// Tries to get or build the factory for this URI and pair and reports the outcome instead
		/// of throwing: any exception, such as a missing certificate value or an unusable endpoint,
		/// becomes Success false with its message. A factory built here is pooled, so a later Use
		/// for the same key reuses it.
		/// </summary>
		public OperationResult ValidateEndpoint(Uri endpointUri, SchemeAndAuthType schemeAndAuthType)
		{
			OperationResult result = new OperationResult();
			try
			{
				GetChannelFactory(endpointUri, schemeAndAuthType);
				result.Success = true;
			}
			catch (Exception ex)
			{
				result.Success = false;
				result.Message = ex.Message;
			}
			return result;
		}

		/// <summary>
		/// On a pool hit _channel becomes the pooled factory; on a miss TryGetValue sets _channel
		/// to null and SelectDesiredEndpoint assigns the new one. Only a factory that was
		/// configured is pooled.
		/// </summary>
		protected void GetChannelFactory(Uri endpointUri, SchemeAndAuthType endpointType)
		{
			UriAndAuthType activeUriAndAuthType = new UriAndAuthType(endpointUri,endpointType.AuthMethod);
			if (!_channelPool.TryGetValue(activeUriAndAuthType, out _channel))
			{
				if (SelectDesiredEndpoint(endpointUri, endpointType))
				{
					// Both steps change the factory's endpoint description, so they run before the
					// factory is shared through the pool and before any channel is created from
					// it.
					UpdateMaxItemsInObjectGraph();
					SetConfigurationHashBehavior(activeUriAndAuthType);
					// If another thread added the same key first, TryAdd returns false and this
					// instance keeps using its own unpooled factory.
					_channelPool.TryAdd(activeUriAndAuthType,_channel);
				}
				
			}
		}
		/// <summary>
		/// Runs codeBlock against a freshly opened channel inside an OperationContextScope, so the
		/// headers added here go out with every call the block makes on that channel. The optional
		/// identifiers and flags only add headers; empty strings and false add none.
		/// </summary>
		public void Use(UseServiceDelegate<T> codeBlock, Uri endpointUri, SchemeAndAuthType endpointType, string applicationId = "", string deviceId = "", bool isImplicitLogin = false, bool isUpgradeLogin = false)
		{
			try
			{
				// Only the four known schemes are accepted; anything else fails before the pool is
				// consulted, and the thrown exception goes through the same cleanup as any other
				// failure.
				if (!endpointUri.Scheme.Equals(HTTP) && !endpointUri.Scheme.Equals(HTTPS) && !endpointUri.Scheme.Equals(NETPIPE) && !endpointUri.Scheme.Equals(NETTCP))
				{
					throw new Exception(INVALID_METADATA_ENDPOINT_SCHEME);
				}
				GetChannelFactory(endpointUri, endpointType);
				// If the cast yields null, the block is skipped and the method returns without
				// running codeBlock.
				_proxy = _channel.CreateChannel() as IClientChannel;
				if (_proxy != null)
				{
					_proxy.Open();
					// OperationContext.Current is only set inside this scope, so every header
					// helper must be called within it.
					using (new OperationContextScope(_proxy))
					{
						AddAuditData(applicationId, deviceId);
						if (isImplicitLogin)
						{
							AddImplicitLoginHeader();
						}
						// Exact type comparison: only WorkspaceManagerProxy itself sends the
						// token, not a type derived from it.
						if (GetType() == typeof(WorkspaceManagerProxy))
						{
							//This is a known issue.
							//If you are submitting username/password No problem, if not, then pass along the authentication you have.
							AddAuthenticationHeader();
						}
						if (isUpgradeLogin)
						{
							AddUpgradeLoginHeader();
						}
						codeBlock((T) _proxy);
					}
					_proxy.Close();
				}
				return;
			}
			catch (Exception ex)
			{
				// The operation name reported is the name of the method behind the first delegate
				// in codeBlock's invocation list.
				RaiseFailureEvent(ProxyServiceType, codeBlock.GetInvocationList()[0].Method.Name, ex);
				if (_proxy != null)
				{
					_proxy.Abort();
				}

				int? hashFromMemory;
				//On connection issues (network/server/webserver fault) get rid of the cached serviceconfigurationhash.
				if(_serverConfigurationHashOnClient != null)
					_serverConfigurationHashOnClient.TryRemove(endpointUri, out hashFromMemory);
				
				// Dispose closes the factory and removes every pool entry holding it; the
				// TryRemove below also clears the key for this URI and method, so the next call
				// rebuilds from metadata.
				Dispose();
				ChannelFactory<T> removingChannel;
				if (_channelPool != null)
				{
					var removingUriAndAuthType = new UriAndAuthType(endpointUri, endpointType.AuthMethod);
					_channelPool.TryRemove(removingUriAndAuthType, out removingChannel);
				}
				// Only message security failures are examined further; every other exception is
				// rethrown unchanged with its stack.
				if (!(ex is MessageSecurityException))
				{
					throw;
				}
				string userSuppliedValue = null;
				string serverSuppliedValue = null;
				// Example: a message matching the identity regex with expected 'a' and provided
				// 'b' becomes a CertificateFindValueInvalidException saying the supplied value 'a'
				// does not match the server value 'b'.
				GetCertFindValInfoFromExceptionMessage((MessageSecurityException) ex, out userSuppliedValue, out serverSuppliedValue);
				// No regex match leaves both values null, and the original exception is rethrown.
				if ((serverSuppliedValue == null) && (userSuppliedValue == null))
				{
					throw;
				}
				throw new CertificateFindValueInvalidException(string.Format(INVALID_CERTIFICATE_FIND_VALUE_MESSAGE_FORMATTER, userSuppliedValue, serverSuppliedValue),
					serverSuppliedValue, userSuppliedValue);
			}
			finally
			{
				_proxy = null;
			}
		}

		/// <summary>
		/// Header with an empty namespace and the value true; it needs the OperationContextScope
		/// opened in Use.
		/// </summary>
		private void AddImplicitLoginHeader()
		{
			MessageHeader header = MessageHeader.CreateHeader(IMPLICIT_LOGIN_HEADER_NAME, "", true);
			OperationContext.Current.OutgoingMessageHeaders.Add(header);
		}

		/// <summary>
		/// With no token set, no header is added and the call goes out without one.
		/// </summary>
		private void AddAuthenticationHeader()
		{
			if (!string.IsNullOrWhiteSpace(AuthenticationToken))
			{
				MessageHeader header = MessageHeader.CreateHeader(AUTHENTICATION_TOKEN_HEADER_NAME, "", AuthenticationToken);
				OperationContext.Current.OutgoingMessageHeaders.Add(header);
			}
		}

		private void AddUpgradeLoginHeader()
		{
			MessageHeader header = MessageHeader.CreateHeader(UPGRADE_LOGIN_HEADER_NAME, "", true);
			OperationContext.Current.OutgoingMessageHeaders.Add(header);
		}

		/// <summary>
		/// Adds the application and device identifiers as separate headers; each is skipped when
		/// null, empty or whitespace, so the default empty arguments send neither.
		/// </summary>
		private void AddAuditData(string applicationId, string deviceId)
		{
			MessageHeader header = null;
			if (!string.IsNullOrWhiteSpace(applicationId))
			{
				header = MessageHeader.CreateHeader(APPLICATION_ID, "", applicationId);
				OperationContext.Current.OutgoingMessageHeaders.Add(header);
			}
			if (!string.IsNullOrWhiteSpace(deviceId))
			{
				header = MessageHeader.CreateHeader(DEVICE_ID, "", deviceId);
				OperationContext.Current.OutgoingMessageHeaders.Add(header);
			}
		}

		internal event ServiceOperationFailedHandler ServiceOperationFailed;

		/// <summary>
		/// Invokes the handlers only when at least one is subscribed; the event args carry this
		/// proxy's ProxyServiceType.
		/// </summary>
		private void RaiseFailureEvent(ServiceType serviceType, string operationName, Exception ex)
		{
			if (ServiceOperationFailed != null)
			{
				ServiceOperationFailed(this, new ServiceOperationFailedEventArgs(ProxyServiceType, operationName, ex));
			}
		}

		/// <summary>
		/// Matches the metadata endpoint's binding name against the names the subclass supplies and
		/// builds _channel with a binding updated from settingsXml. HTTPS endpoints, HTTP
		/// username/password and net.tcp username/password set the credential user name;
		/// Windows-auth HTTP and named pipe endpoints set no credentials. An unknown name clears
		/// _channel and returns false, which GetChannelFactory treats as nothing to pool.
		/// </summary>
		protected internal virtual bool ConfigureProxyFromEndpoint(ServiceEndpoint serviceEndpoint, SchemeAndAuthType endpointType, XmlElement settingsXml)
		{
			if (serviceEndpoint.Binding.Name.Equals(T_USERPASS_HTTPS) || serviceEndpoint.Binding.Name.Equals(T_WINAUTH_HTTPS))
			{
				WS2007HttpBinding binding = serviceEndpoint.Binding as WS2007HttpBinding;
				binding = UpdateBindingSettings(binding, settingsXml);
				_channel = new ChannelFactory<T>(binding, serviceEndpoint.Address);
				_channel.Credentials.UserName.UserName = DEFAULT_EMPTY_USER;
				return true;
			}
			if (serviceEndpoint.Binding.Name.Equals(T_USERPASS_HTTP))
			{
				// This path also checks and applies the certificate find value, so it may throw
				// CertificateFindValueMissingException.
				ConfigureHTTPProxyFromEndpoint(serviceEndpoint, endpointType, settingsXml);
				_channel.Credentials.UserName.UserName = DEFAULT_EMPTY_USER;
				return true;
			}
			if (serviceEndpoint.Binding.Name.Equals(T_WINAUTH_HTTP))
			{
				WS2007HttpBinding binding = serviceEndpoint.Binding as WS2007HttpBinding;
				binding = UpdateBindingSettings(binding, settingsXml);
				_channel = new ChannelFactory<T>(binding, serviceEndpoint.Address);
				return true;
			}
			if (serviceEndpoint.Binding.Name.Equals(T_USERPASS_NETNAMEDPIPE) || serviceEndpoint.Binding.Name.Equals(T_WINAUTH_NETNAMEDPIPE))
			{
				NetNamedPipeBinding binding = serviceEndpoint.Binding as NetNamedPipeBinding;
				binding = UpdateBindingSettings(binding, settingsXml);
				_channel = new ChannelFactory<T>(binding, serviceEndpoint.Address);
				return true;
			}
			if (serviceEndpoint.Binding.Name.Equals(T_USERPASS_NETTCP) || serviceEndpoint.Binding.Name.Equals(T_WINAUTH_NETTCP))
			{
				NetTcpBinding binding = serviceEndpoint.Binding as NetTcpBinding;
				binding = UpdateBindingSettings(binding, settingsXml);
				_channel = new ChannelFactory<T>(binding, serviceEndpoint.Address);
				// Only the username/password variant gets the user name and may have certificate
				// validation turned off; Windows-auth net.tcp keeps default credentials.
				if (serviceEndpoint.Binding.Name.Equals(T_USERPASS_NETTCP))
				{
					_channel.Credentials.UserName.UserName = DEFAULT_EMPTY_USER;
					UpdateDisableCertificateValidationFlag();
				}
				return true;
			}

			_channel = null;
			return false;
		}

		/// <summary>
		/// Checks the certificate value against the binding's security mode first, so a mismatch
		/// throws before any factory is built. With a value set, the metadata address is replaced
		/// by one that carries that value as its expected DNS identity.
		/// </summary>
		protected internal virtual void ConfigureHTTPProxyFromEndpoint(ServiceEndpoint serviceEndpoint, SchemeAndAuthType endpointType, XmlElement settingsXml)
		{
			EnsureCertificateFindValueForEndpointType(_certificateFindValue, endpointType, serviceEndpoint.Address.Uri, ((WS2007HttpBinding)serviceEndpoint.Binding).Security.Mode);

			WS2007HttpBinding binding = serviceEndpoint.Binding as WS2007HttpBinding;
			binding = UpdateBindingSettings(binding, settingsXml);

			EndpointAddress serviceEndpointAddress = null;
			if (string.IsNullOrWhiteSpace(_certificateFindValue))
			{
				serviceEndpointAddress = serviceEndpoint.Address;
			}
			else
			{
				serviceEndpointAddress = new EndpointAddress(serviceEndpoint.Address.Uri, EndpointIdentity.CreateDnsIdentity(_certificateFindValue));
			}

			_channel = new ChannelFactory<T>(binding, serviceEndpointAddress);
			// Runs after the factory exists because it changes that factory's credentials.
			UpdateDisableCertificateValidationFlag();
		}

		/// <summary>
		/// Requires the client value and the server's security mode to agree: Message, Transport or
		/// TransportWithMessageCredential need a non-blank value, while None forbids one. Other
		/// modes pass without a check. Example: security None with a value set throws the message
		/// saying none was supplied on the server.
		/// </summary>
		protected internal void EnsureCertificateFindValueForEndpointType(string certificateFindValue, SchemeAndAuthType schemeAndAuthType, Uri endpointUri, SecurityMode securityMode)
		{
			if(securityMode == SecurityMode.Message || securityMode == SecurityMode.Transport || securityMode == SecurityMode.TransportWithMessageCredential)
			{
				if (string.IsNullOrWhiteSpace(certificateFindValue))
				{
					throw new CertificateFindValueMissingException(
						string.Format(
							NO_CERTIFICATE_FIND_VALUE_SUPPLIED_FOR_SINGLE_MESSAGE_ON_CLIENT,
							schemeAndAuthType.SchemeType,
							schemeAndAuthType.AuthMethod,
							endpointUri.AbsoluteUri),
							schemeAndAuthType.AuthMethod, endpointUri);
				}
			}
			else if(securityMode == SecurityMode.None && !string.IsNullOrWhiteSpace(certificateFindValue))
			{
				throw new CertificateFindValueMissingException(
					string.Format(
						NO_CERTIFICATE_FIND_VALUE_SUPPLIED_FOR_SINGLE_MESSAGE_ON_SERVER,
						schemeAndAuthType.SchemeType,
						schemeAndAuthType.AuthMethod,
						endpointUri.AbsoluteUri),
					schemeAndAuthType.AuthMethod, endpointUri);
			}
		}

		/// <summary>
		/// Blank input is ignored, so a value once set cannot be cleared through this method.
		/// </summary>
		protected internal void SetCertificateFindValue(string certFindVal)
		{
			if (!string.IsNullOrWhiteSpace(certFindVal))
			{
				_certificateFindValue = certFindVal;
			}
		}

		/// <summary>
		/// Unlike SetCertificateFindValue, only null or empty input is ignored; a whitespace value
		/// is stored.
		/// </summary>
		protected internal void SetUpnIdentity(string upnIdentity)
		{
			if (!string.IsNullOrEmpty(upnIdentity))
			{
				_upnIdentity = upnIdentity;
			}
		}

		protected internal void SetCertificateValidationFlag(bool certValidation)
		{
			_certificateValidation = certValidation;
		}

		/// <summary>
		/// Null removes the client override, so the server's SendTimeout setting applies to
		/// factories built afterwards.
		/// </summary>
		protected internal void SetSendTimeout(TimeSpan? sendTimeout)
		{
			_sendTimeout = sendTimeout;
		}

		/// <summary>
		/// Does nothing when validation is wanted or no factory exists; otherwise it sets
		/// validation mode None on the current factory only.
		/// </summary>
		protected internal void UpdateDisableCertificateValidationFlag()
		{
			if (!_certificateValidation && _channel != null && _channel.Credentials != null)
			{
				_channel.Credentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.None;
			}
		}

		/// <summary>
		/// Replies without the ConfigurationHash header in the default namespace are ignored. The
		/// first hash seen for a URI is stored; a later different hash removes both the stored hash
		/// and the pooled factory for this URI and method, so the next GetChannelFactory rebuilds
		/// from metadata and a later reply stores the new hash. Example: stored 5, reply 7 evicts
		/// both; stored 5, reply 5 does nothing. Nullable.Equals treats two nulls as equal.
		/// </summary>
		private void ClientConfigurationHashEventHandler(ref Message reply,UriAndAuthType activeUriAndAuthType)
		{
			if (reply.Headers.FindHeader("ConfigurationHash", DEFAULT_BINDING_NAMESPACE) > -1)
			{
				int? serverServiceConfigurationHash = reply.Headers.GetHeader<int?>("ConfigurationHash", DEFAULT_BINDING_NAMESPACE);

				if (_serverConfigurationHashOnClient == null)
				{
					// Only the first of concurrent replies sets it, so no cached hash is lost.
					Interlocked.CompareExchange(ref _serverConfigurationHashOnClient, new ConcurrentDictionary<Uri, int?>(), null);
				}

				int? configurationHashOnClient;

				if (!_serverConfigurationHashOnClient.TryGetValue(activeUriAndAuthType.ServiceUri,
				out configurationHashOnClient))
				{
					//Set it the first time, relevant to the timeframe that this app has been running. If its changed on an old client, the additional numbers magically appear.
					_serverConfigurationHashOnClient.TryAdd(activeUriAndAuthType.ServiceUri, serverServiceConfigurationHash);
				}
				else if (!Nullable.Equals(serverServiceConfigurationHash, configurationHashOnClient))
				{
					//Remove the old hash, then the channel.
					int? configHash;
					// The factory this instance already holds is not closed here; only the pool
					// entry goes, so only later lookups get a new one.
					_serverConfigurationHashOnClient.TryRemove(activeUriAndAuthType.ServiceUri, out configHash);
					ChannelFactory<T> removingChannel;
					_channelPool.TryRemove(activeUriAndAuthType, out removingChannel);
				}
			}
		}

		#endregion

		/// <summary>
		/// Joins the endpoint string and the metadata file name for the pair, inserting '/' only
		/// when the endpoint lacks a trailing one. Example: for ServiceType.Authentication with
		/// HTTP and Integrated, the name is 'AuthenticationWinAuthHTTP.Svc', appended after a
		/// single slash. A pair missing from the mapping throws InvalidOperationException naming
		/// the endpoint.
		/// </summary>
		protected internal Uri BuildMetadataURIFromEndpointType(string endpoint, SchemeAndAuthType endpointType)
		{
			if (_typeToSVCMapping.ContainsKey(endpointType))
			{
				if (!endpoint.EndsWith("/"))
				{
					return new Uri(endpoint + "/" + _typeToSVCMapping[endpointType]);
				}
				return new Uri(endpoint + _typeToSVCMapping[endpointType]);
			}
			throw new InvalidOperationException(string.Format(ENDPOINT_TYPE_INVALID_FORMATTER, endpoint));
		}

		#region Wcf Binding Code

		/// <summary>
		/// Downloads metadata from the pair's metadata address, then requires exactly one endpoint
		/// whose binding name equals the mapped name: none throws the 'not useable' message, and
		/// more than one makes SingleOrDefault throw. Missing certificate value errors pass through
		/// unchanged; every other failure, including a pair absent from the binding mapping, is
		/// wrapped in EndpointInvalidException with the original message, method and URI.
		/// </summary>
		private bool SelectDesiredEndpoint(Uri endpointUri, SchemeAndAuthType schemeAndAuthType)
		{
			try
			{
				var result = MetadataHelper.GetEndpoints(BuildMetadataURIFromEndpointType(endpointUri.AbsoluteUri, schemeAndAuthType).ToString(), typeof(T));

				var serviceEndpoints = result.Item1;
				var settingsXml = result.Item2;

				string desiredBindingName = _typeToBindingMapping[schemeAndAuthType];

				ServiceEndpoint desiredEndpoint = serviceEndpoints.SingleOrDefault(se => se.Binding.Name.Equals(desiredBindingName));
				if (desiredEndpoint != null)
				{
					return ConfigureProxyFromEndpoint(desiredEndpoint, schemeAndAuthType, settingsXml);
				}
				throw new Exception(string.Format(ENDPOINT_TYPE_COLLECTION_INVALID, endpointUri.Scheme, schemeAndAuthType.AuthMethod));
			}
			catch (CertificateFindValueMissingException)
			{
				throw;
			}
			catch(Exception ex)
			{
				throw new EndpointInvalidException(ex.Message, schemeAndAuthType.AuthMethod, endpointUri);
			}
		}
		/// <summary>
		/// Raises the serializer's object-graph item limit to Int32.MaxValue on every operation of
		/// the factory's contract.
		/// </summary>
		private void UpdateMaxItemsInObjectGraph()
		{
			foreach (OperationDescription op in _channel.Endpoint.Contract.Operations)
			{
				// Mono's contract descriptions carry no serializer behavior until one is added.
				DataContractSerializerOperationBehavior behavior = op.Behaviors.Find<DataContractSerializerOperationBehavior>();
				if (behavior == null)
				{
					op.Behaviors.Add(behavior = new DataContractSerializerOperationBehavior(op));
				}
				behavior.MaxItemsInObjectGraph = Int32.MaxValue;
			}
		}
		/// <summary>
		/// Attaches a behavior bound to this URI and method and subscribes
		/// ClientConfigurationHashEventHandler to its event, so replies on channels from this
		/// factory feed the hash check.
		/// </summary>
		private void SetConfigurationHashBehavior(UriAndAuthType activeUriAndAuthType)
		{
			ConfigurationHashBehavior configurationHashBehavior = new ConfigurationHashBehavior(activeUriAndAuthType);
			configurationHashBehavior.RaiseClientConfigurationHashFromBehavior +=
				new ConfigurationHashBehavior.RaiseConfigurationHashBehaviorEventHandler(ClientConfigurationHashEventHandler);
			_channel.Endpoint.Behaviors.Add(configurationHashBehavior);
		}
		/// <summary>
		/// Maps each of the 16 scheme and authentication pairs to a metadata file name, formed as
		/// the service type name followed by a suffix. Integrated, Token and Bearer share the
		/// Windows-auth suffixes, username/password uses the forms suffixes, and HTTPS for any
		/// service other than Authentication uses FORMS_HTTPS_SVC for all four methods.
		/// </summary>
		internal static ConcurrentDictionary<SchemeAndAuthType, string> GetTypeToSVCDictionary(ServiceType svcType)
		{
			//Scheme, Auth, Service type => URI endpoint for /mex or /metadata
			ConcurrentDictionary<SchemeAndAuthType, string> dict = new ConcurrentDictionary<SchemeAndAuthType, string>();
			dict.TryAdd(new SchemeAndAuthType(HTTP, AuthenticationMethod.Integrated), svcType + WINAUTH_HTTP_SVC);
			if (svcType.Equals(ServiceType.Authentication))
			{
				dict.TryAdd(new SchemeAndAuthType(HTTPS, AuthenticationMethod.Integrated), svcType + WINAUTH_HTTPS_SVC);
			}
			else
			{
				dict.TryAdd(new SchemeAndAuthType(HTTPS, AuthenticationMethod.Integrated), svcType + FORMS_HTTPS_SVC);
			}
			dict.TryAdd(new SchemeAndAuthType(NETPIPE, AuthenticationMethod.Integrated), svcType + WINAUTH_NETNAMEDPIPE_SVC);
			dict.TryAdd(new SchemeAndAuthType(NETTCP, AuthenticationMethod.Integrated), svcType + WINAUTH_NETTCP_SVC);
			dict.TryAdd(new SchemeAndAuthType(HTTP, AuthenticationMethod.UsernamePassword), svcType + FORMS_HTTP_SVC);
			dict.TryAdd(new SchemeAndAuthType(HTTPS, AuthenticationMethod.UsernamePassword), svcType + FORMS_HTTPS_SVC);
			dict.TryAdd(new SchemeAndAuthType(NETPIPE, AuthenticationMethod.UsernamePassword), svcType + FORMS_NETNAMEDPIPE_SVC);
			dict.TryAdd(new SchemeAndAuthType(NETTCP, AuthenticationMethod.UsernamePassword), svcType + FORMS_NETTCP_SVC);
			dict.TryAdd(new SchemeAndAuthType(HTTP, AuthenticationMethod.Token), svcType + WINAUTH_HTTP_SVC);

			if (svcType.Equals(ServiceType.Authentication))
			{
				dict.TryAdd(new SchemeAndAuthType(HTTPS, AuthenticationMethod.Token), svcType + WINAUTH_HTTPS_SVC);
			}
			else
			{
				dict.TryAdd(new SchemeAndAuthType(HTTPS, AuthenticationMethod.Token), svcType + FORMS_HTTPS_SVC);
			}

			dict.TryAdd(new SchemeAndAuthType(NETPIPE, AuthenticationMethod.Token), svcType + WINAUTH_NETNAMEDPIPE_SVC);
			dict.TryAdd(new SchemeAndAuthType(NETTCP, AuthenticationMethod.Token), svcType + WINAUTH_NETTCP_SVC);

			dict.TryAdd(new SchemeAndAuthType(HTTP, AuthenticationMethod.Bearer), svcType + WINAUTH_HTTP_SVC);

			if (svcType.Equals(ServiceType.Authentication))
			{
				dict.TryAdd(new SchemeAndAuthType(HTTPS, AuthenticationMethod.Bearer), svcType + WINAUTH_HTTPS_SVC);
			}
			else
			{
				dict.TryAdd(new SchemeAndAuthType(HTTPS, AuthenticationMethod.Bearer), svcType + FORMS_HTTPS_SVC);
			}

			dict.TryAdd(new SchemeAndAuthType(NETPIPE, AuthenticationMethod.Bearer), svcType + WINAUTH_NETNAMEDPIPE_SVC);
			dict.TryAdd(new SchemeAndAuthType(NETTCP, AuthenticationMethod.Bearer), svcType + WINAUTH_NETTCP_SVC);

			return dict;
		}

		/// <summary>
		/// Maps the same 16 pairs to the binding name expected in the metadata, formed as a prefix
		/// followed by the service type name, for example 'http_WinAuth_IAuthentication'. For
		/// services other than Authentication, HTTP username/password and every HTTPS pair use the
		/// shorter FORMS2 prefixes. These names must equal the subclass's binding name properties
		/// for ConfigureProxyFromEndpoint to build a factory.
		/// </summary>
		internal static ConcurrentDictionary<SchemeAndAuthType, string> GetTypeToBindingDictionary(ServiceType svcType)
		{
			//Scheme, Auth, Service type => Binding
			ConcurrentDictionary<SchemeAndAuthType, string> dict = new ConcurrentDictionary<SchemeAndAuthType, string>();
			dict.TryAdd(new SchemeAndAuthType(HTTP, AuthenticationMethod.Integrated), WINAUTH_HTTP + svcType);
			if (svcType.Equals(ServiceType.Authentication))
			{
				dict.TryAdd(new SchemeAndAuthType(HTTPS, AuthenticationMethod.Integrated), WINAUTH_HTTPS + svcType);
			}
			else
			{
				dict.TryAdd(new SchemeAndAuthType(HTTPS, AuthenticationMethod.Integrated), FORMS2_HTTPS + svcType);
			}
			dict.TryAdd(new SchemeAndAuthType(NETPIPE, AuthenticationMethod.Integrated), WINAUTH_NETNAMEDPIPE + svcType);
			dict.TryAdd(new SchemeAndAuthType(NETTCP, AuthenticationMethod.Integrated), WINAUTH_NETTCP + svcType);
			if (svcType.Equals(ServiceType.Authentication))
			{
				dict.TryAdd(new SchemeAndAuthType(HTTP, AuthenticationMethod.UsernamePassword), FORMS_HTTP + svcType);
			}
			else
			{
				dict.TryAdd(new SchemeAndAuthType(HTTP, AuthenticationMethod.UsernamePassword), FORMS2_HTTP + svcType);
			}

			if (svcType.Equals(ServiceType.Authentication))
			{
				dict.TryAdd(new SchemeAndAuthType(HTTPS, AuthenticationMethod.UsernamePassword), FORMS_HTTPS + svcType);
			}
			else
			{
				dict.TryAdd(new SchemeAndAuthType(HTTPS, AuthenticationMethod.UsernamePassword), FORMS2_HTTPS + svcType);
			}

			dict.TryAdd(new SchemeAndAuthType(NETPIPE, AuthenticationMethod.UsernamePassword), FORMS_NETNAMEDPIPE + svcType);
			dict.TryAdd(new SchemeAndAuthType(NETTCP, AuthenticationMethod.UsernamePassword), FORMS_NETTCP + svcType);
			dict.TryAdd(new SchemeAndAuthType(HTTP, AuthenticationMethod.Token), WINAUTH_HTTP + svcType);

			if (svcType.Equals(ServiceType.Authentication))
			{
				dict.TryAdd(new SchemeAndAuthType(HTTPS, AuthenticationMethod.Token), WINAUTH_HTTPS + svcType);
			}
			else
			{
				dict.TryAdd(new SchemeAndAuthType(HTTPS, AuthenticationMethod.Token), FORMS2_HTTPS + svcType);
			}

			dict.TryAdd(new SchemeAndAuthType(NETPIPE, AuthenticationMethod.Token), WINAUTH_NETNAMEDPIPE + svcType);
			dict.TryAdd(new SchemeAndAuthType(NETTCP, AuthenticationMethod.Token), WINAUTH_NETTCP + svcType);

			dict.TryAdd(new SchemeAndAuthType(HTTP, AuthenticationMethod.Bearer), WINAUTH_HTTP + svcType);

			if (svcType.Equals(ServiceType.Authentication))
			{
				dict.TryAdd(new SchemeAndAuthType(HTTPS, AuthenticationMethod.Bearer), WINAUTH_HTTPS + svcType);
			}
			else
			{
				dict.TryAdd(new SchemeAndAuthType(HTTPS, AuthenticationMethod.Bearer), FORMS2_HTTPS + svcType);
			}

			dict.TryAdd(new SchemeAndAuthType(NETPIPE, AuthenticationMethod.Bearer), WINAUTH_NETNAMEDPIPE + svcType);
			dict.TryAdd(new SchemeAndAuthType(NETTCP, AuthenticationMethod.Bearer), WINAUTH_NETTCP + svcType);

			return dict;
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Removes every pool entry holding this factory, then closes it, falling back to Abort
		/// when Close throws; an exception from Abort is swallowed. _channel is null afterwards
		/// either way, so a second call does nothing.
		/// </summary>
		public void Dispose()
		{
			if (_channel != null)
			{
				// The pool must not hand the closed factory to a later Use.
				foreach (var pooled in _channelPool.Where(p => p.Value == _channel).ToList())
				{
					ChannelFactory<T> removed;
					_channelPool.TryRemove(pooled.Key, out removed);
				}
				try
				{
					_channel.Close();
				}
				catch (Exception)
				{
					try
					{
						_channel.Abort();
					}
					catch
					{
					}
				}
				finally
				{
					_channel = null;
				}
			}
		}

		#endregion

		#region Binding Settings Helpers

		/// <summary>
		/// Copies only the limits present in the server settings onto the binding and returns the
		/// same instance. Example: client send timeout 2 minutes and server 10 minutes gives a send
		/// timeout of 2 minutes.
		/// </summary>
		protected internal NetNamedPipeBinding UpdateBindingSettings(NetNamedPipeBinding binding, XmlElement settingsXml)
		{
			//NetNamedPipeBinding does not provide access to Idle timeout or reader buffer size value
			var settings = new SettingsConfig(settingsXml);
			if (settings.MaxBufferSize.HasValue)
			{
				binding.MaxBufferSize = settings.MaxBufferSize.Value;
			}
			if (settings.MaxBufferPoolSize.HasValue)
			{
				binding.MaxBufferPoolSize = settings.MaxBufferPoolSize.Value;
			}
			if (settings.MaxReceivedMessageSize.HasValue)
			{
				binding.MaxReceivedMessageSize = settings.MaxReceivedMessageSize.Value;
			}
			if (settings.MaxArrayLength.HasValue)
			{
				binding.ReaderQuotas.MaxArrayLength = settings.MaxArrayLength.Value;
			}
			if (settings.MaxDepth.HasValue)
			{
				binding.ReaderQuotas.MaxDepth = settings.MaxDepth.Value;
			}
			if (settings.MaxStringContentLength.HasValue)
			{
				binding.ReaderQuotas.MaxStringContentLength = settings.MaxStringContentLength.Value;
			}
			if (_sendTimeout.HasValue)
			{
				binding.SendTimeout = _sendTimeout.Value;
			}
			else if (settings.SendTimeout.HasValue)
			{
				binding.SendTimeout = settings.SendTimeout.Value;
			}


			// Every overload sets the same namespace string that the configuration hash header is
			// read from.
			binding.Namespace = DEFAULT_BINDING_NAMESPACE;
			return binding;
		}


		/// <summary>
		/// Same as the named pipe overload, except that the server's SendTimeout also becomes the
		/// reliable-session inactivity timeout. Example: server 10 minutes and client 2 minutes
		/// gives inactivity 10 minutes and send timeout 2 minutes.
		/// </summary>
		protected internal NetTcpBinding UpdateBindingSettings(NetTcpBinding binding, XmlElement settingsXml)
		{
			var settings = new SettingsConfig(settingsXml);
			if (settings.MaxBufferSize.HasValue)
			{
				binding.MaxBufferSize = settings.MaxBufferSize.Value;
			}
			if (settings.MaxBufferPoolSize.HasValue)
			{
				binding.MaxBufferPoolSize = settings.MaxBufferPoolSize.Value;
			}
			if (settings.MaxReceivedMessageSize.HasValue)
			{
				binding.MaxReceivedMessageSize = settings.MaxReceivedMessageSize.Value;
			}
			if (settings.MaxArrayLength.HasValue)
			{
				binding.ReaderQuotas.MaxArrayLength = settings.MaxArrayLength.Value;
			}
			if (settings.MaxDepth.HasValue)
			{
				binding.ReaderQuotas.MaxDepth = settings.MaxDepth.Value;
			}
			if (settings.MaxStringContentLength.HasValue)
			{
				binding.ReaderQuotas.MaxStringContentLength = settings.MaxStringContentLength.Value;
			}
			if (settings.SendTimeout.HasValue)
			{
				binding.ReliableSession.InactivityTimeout = settings.SendTimeout.Value;
			}
			if (_sendTimeout.HasValue)
			{
				binding.SendTimeout = _sendTimeout.Value;
			}
			else if (settings.SendTimeout.HasValue)
			{
				binding.SendTimeout = settings.SendTimeout.Value;
			}

			binding.Namespace = DEFAULT_BINDING_NAMESPACE;
			return binding;
		}


		/// <summary>
		/// Same pattern for HTTP bindings, except that MaxBufferSize is not applied; the server's
		/// SendTimeout again sets the reliable-session inactivity timeout.
		/// </summary>
		protected internal WS2007HttpBinding UpdateBindingSettings(WS2007HttpBinding binding, XmlElement settingsXml)
		{
			var settings = new SettingsConfig(settingsXml);
			if (settings.MaxBufferPoolSize.HasValue)
			{
				binding.MaxBufferPoolSize = settings.MaxBufferPoolSize.Value;
			}
			if (settings.MaxReceivedMessageSize.HasValue)
			{
				binding.MaxReceivedMessageSize = settings.MaxReceivedMessageSize.Value;
			}
			if (settings.MaxArrayLength.HasValue)
			{
				binding.ReaderQuotas.MaxArrayLength = settings.MaxArrayLength.Value;
			}
			if (settings.MaxDepth.HasValue)
			{
				binding.ReaderQuotas.MaxDepth = settings.MaxDepth.Value;
			}
			if (settings.MaxStringContentLength.HasValue)
			{
				binding.ReaderQuotas.MaxStringContentLength = settings.MaxStringContentLength.Value;
			}
			if (settings.SendTimeout.HasValue)
			{
				binding.ReliableSession.InactivityTimeout = settings.SendTimeout.Value;
			}
			if (_sendTimeout.HasValue)
			{
				binding.SendTimeout = _sendTimeout.Value;
			}
			else if (settings.SendTimeout.HasValue)
			{
				binding.SendTimeout = settings.SendTimeout.Value;
			}

			binding.Namespace = DEFAULT_BINDING_NAMESPACE;
			return binding;
		}

		#endregion

		#region Exception Handling Helpers

		/// <summary>
		/// Pulls the expected and provided DNS identities out of the message through the named
		/// groups of the identity regex; if the text does not match, both outputs are null. A match
		/// with empty groups yields empty strings, which Use still treats as a match.
		/// </summary>
		private void GetCertFindValInfoFromExceptionMessage(MessageSecurityException ex, out string userSuppliedValue, out string serverSuppliedValue)
		{
			Regex regex = new Regex(INVALID_CERTIFICATE_FIND_VALUE_REGEX);
			Match match = regex.Match(ex.Message);
			if (match.Success)
			{
				serverSuppliedValue = match.Groups[INVALID_CERTIFICATE_FIND_VALUE_SERVERVAL_GROUP_NAME].Value;
				userSuppliedValue = match.Groups[INVALID_CERTIFICATE_FIND_VALUE_USERVAL_GROUP_NAME].Value;
			}
			else
			{
				serverSuppliedValue = null;
				userSuppliedValue = null;
			}
		}

		#endregion
	}
}
