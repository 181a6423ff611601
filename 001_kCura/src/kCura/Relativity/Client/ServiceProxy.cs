using kCura.Relativity.Client.Proxy;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// WCF service based proxy class providing for pluggable ways to create/use a WCF service and call methods on it.
	/// </summary>
	/// <typeparam name="T"><see cref="ServiceContractAttribute"/> indicated Class (e.g. an interface type) whose methods a proxy will expose.</typeparam>
	internal abstract class ServiceProxy<T> : ICommunicationObject, IDisposable, IServiceProxy
	{
		#region "Instance Fields"

		internal EndpointType _activeEndpointType;
		internal ChannelFactory<T> _channel;
		internal string _certificateFindValue;
		internal bool _certificateValidation;
		internal List<EndpointType> _desiredEndpoints;
		internal bool _disposed;
		internal string _host;
		internal string _password;
		internal string _userName;
		internal string _scheme;
		internal string _httpPort;
		internal string _httpsPort;
		internal Dictionary<String, Dictionary<EndpointType, Exception>> _schemeToEndpointTypeToExceptionMapping;
		internal T _service;
		internal string _servicesPath;
		internal Dictionary<EndpointType, String> _typeToBindingMapping;
		internal Dictionary<EndpointType, String> _typeToMetadataSchemeMapping;
		internal Dictionary<EndpointType, String> _typeToSVCMapping;

		#endregion "Instance Fields"

		#region "Constant Fields"

		internal static readonly string DEFAULT_BINDING_NAMESPACE = "http://services.example/Relativity.SDK/03/2012";
		internal static readonly string DEFAULT_EMPTY_PASS = "pass";
		internal static readonly string DEFAULT_EMPTY_USER = "user";
		internal static readonly string ENDPOINT_TYPE_COLLECTION_INVALID = "The desired endpoint type collection contained no useable endpoint types.";
		internal static readonly string ENDPOINT_TYPE_INVALID_FORMATTER = "The endpoint of type {0} cannot be used to create a client.";
		internal static readonly string INVALID_METADATA_ENDPOINT_SCHEME = "Invalid scheme specified for the metadataEndpoint. Must be either http, https, net.pipe, or net.tcp.";
		internal static readonly string NO_CERTIFICATE_FIND_VALUE_SUPPLIED_FOR_SINGLE_MESSAGE = "The desired EndpointType '{0}' requires a CertificateFindValue, but none was supplied.";
		internal static readonly string SERVICES_API_PATH = "/Relativity.Services/";
		internal static readonly string SPECIFY_ONE_ENDPOINTTYPE_MSG = "Must specify at least one EndpointType value.";

		internal static readonly EndpointType[] NON_AUTHENTICATION_ENDPOINTTYPE_COLLECTION = new[]
			{
				EndpointType.IntegratedNetNamedPipe,
				EndpointType.IntegratedNetTCP,
				EndpointType.IntegratedHTTPS,
				EndpointType.IntegratedHTTP,
				EndpointType.UserNamePasswordHTTP,
			};

		internal static readonly EndpointType[] USERNAME_PASSWORD_ENDPOINTTYPE_COLLECTION = new[]
			{
				EndpointType.UserNamePasswordNetTCP,
				EndpointType.UserNamePasswordHTTPS,
				EndpointType.UserNamePasswordHTTP,
				EndpointType.UserNamePasswordNetNamedPipe,
			};

		internal static readonly EndpointType[] WINAUTH_ENDPOINTTYPE_COLLECTION = new[]
			{
				EndpointType.IntegratedNetNamedPipe,
				EndpointType.IntegratedNetTCP,
				EndpointType.IntegratedHTTPS,
				EndpointType.IntegratedHTTP,
			};

		#endregion "Constant Fields"

		#region "Contructors"

		// Deliberately hidden
		protected ServiceProxy()
		{ }

		#endregion "Contructors"

		#region "Protected Members"

		#region "Interface Implementations"

		/// <summary>
		/// Causes a communication object to transition immediately from its current state into the closed state.
		/// </summary>
		public abstract void Abort();

		/// <summary>
		/// Causes a communication object to transition from its current state into the closed state.
		/// </summary>
		public abstract void Close();

		/// <summary>
		/// Causes a communication object to transition from its current state into the closed state.
		/// </summary>
		/// <param name="timeout">The <see cref="TimeSpan"/> that specifies how long the close operation has to complete before timing out.</param>
		public abstract void Close(TimeSpan timeout);

		/// <summary>
		/// Begins an asynchronous operation to close a communication-oriented object.
		/// </summary>
		/// <returns>An <see cref="IAsyncResult"/> that references the asynchronous closure.</returns>
		public abstract IAsyncResult BeginClose(AsyncCallback callback, object state);

		/// <summary>
		/// Begins an asynchronous operation to close a communication-oriented object within a specified interval of time.
		/// </summary>
		/// <param name="timeout">The <see cref="TimeSpan"/> that specifies how long the send operation has to complete before timing out.</param>
		/// <returns>An <see cref="IAsyncResult"/> that references the asynchronous closure.</returns>
		public abstract IAsyncResult BeginClose(TimeSpan timeout, AsyncCallback callback, object state);

		/// <summary>
		/// Ends an asynchronous operation to close a communication object.
		/// </summary>
		/// <param name="result">The pending asynchronous operation that is to complete.</param>
		public abstract void EndClose(IAsyncResult result);

		/// <summary>
		/// Causes a communication object to transition from the created state into the opened state.
		/// </summary>
		public abstract void Open();

		/// <summary>
		/// Causes a communication object to transition from the created state into the opened state within a specified interval of time.
		/// </summary>
		/// <param name="timeout">The interval of time allowed for the communication object to transition to the opened state.</param>
		public abstract void Open(TimeSpan timeout);

		/// <summary>
		/// Begins an asynchronous operation to open a communication-oriented object.
		/// </summary>
		/// <returns>An <see cref="IAsyncResult"/> that references the asynchronous opening.</returns>
		public abstract IAsyncResult BeginOpen(AsyncCallback callback, object state);

		/// <summary>
		/// Begins an asynchronous operation to open a communication-oriented object within a specified interval of time.
		/// </summary>
		/// <param name="timeout">The <see cref="TimeSpan"/> that specifies how long the send operation has to complete before timing out.</param>
		/// <returns>An <see cref="IAsyncResult"/> that references the asynchronous creation and opening.</returns>
		public abstract IAsyncResult BeginOpen(TimeSpan timeout, AsyncCallback callback, object state);

		/// <summary>
		/// Ends an asynchronous operation to open a communication object.
		/// </summary>
		/// <param name="result">The pending asynchronous operation that is to complete.</param>
		public abstract void EndOpen(IAsyncResult result);

		/// <summary>
		/// Gets the current state of the communication-oriented object.
		/// </summary>
		public abstract CommunicationState State { get; }

		/// <summary>
		/// Occurs after a <see cref="ICommunicationObject">communication object</see> has entered the <see cref="CommunicationState.Closed"/> state, which means that the communication object has released all resources and is no longer usable.
		/// </summary>
		public abstract event EventHandler Closed;

		/// <summary>
		/// Occurs when a <see cref="ICommunicationObject">communication object</see> enters the <see cref="CommunicationState.Closing"/> state.
		/// </summary>
		public abstract event EventHandler Closing;

		/// <summary>
		/// Occurs when the <see cref="ICommunicationObject">communication object</see> enters the <see cref="CommunicationState.Faulted"/> state.
		/// </summary>
		public abstract event EventHandler Faulted;

		/// <summary>
		/// Occurs when a <see cref="ICommunicationObject">communication object</see> enters the <see cref="CommunicationState.Opened"/> state, which is when the communication object is ready to send and receive messages.
		/// </summary>
		public abstract event EventHandler Opened;

		/// <summary>
		/// Occurs after the <see cref="ICommunicationObject">communication object</see> is in the Created state but before the communication object transitions to the opened state.
		/// </summary>
		public abstract event EventHandler Opening;

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public abstract void Dispose();

		#endregion "Interface Implementations"

		#region "Binding Names"

		/// <summary>
		///  Gets the binding name for a message level WCF security binding that uses http and passes Windows credentials.
		/// </summary>
		protected internal abstract string T_HTTP_WINAUTH { get; }

		/// <summary>
		/// Gets the binding name for a transport level WCF security binding that uses http and passes Windows credentials.
		/// </summary>
		protected internal abstract string T_HTTP_WINAUTH_SVC { get; }

		/// <summary>
		/// Gets the binding name for a transport level WCF security binding that uses https and passes a username and password.
		/// </summary>
		protected internal abstract string T_HTTPS { get; }

		/// <summary>
		/// Gets the binding name for a transport level WCF security binding that uses https and passes a username and password.
		/// </summary>
		protected internal abstract string T_HTTPS_SVC { get; }

		/// <summary>
		/// Gets the binding name for a message level WCF security binding that uses tcp and passes a username and password.
		/// </summary>
		protected internal abstract string T_NETTCP_FORMS_SVC { get; }

		/// <summary>
		/// Gets the binding name for a transport level WCF security binding that uses named pipes and passes a username and password.
		/// </summary>
		protected internal abstract string T_NETNAMEDPIPE_FORMS { get; }

		/// <summary>
		/// Gets the binding name for a transport level WCF security binding that uses named pipes and passes Windows credentials.
		/// </summary>
		protected internal abstract string T_NETNAMEDPIPE_WINAUTH { get; }

		/// <summary>
		/// Gets the binding name for a transport level WCF security binding that uses tcp and passes a username and password.
		/// </summary>
		protected internal abstract string T_NETTCP_FORMS { get; }

		/// <summary>
		/// Gets the binding name for a message level WCF security binding that uses tcp and passes Windows credentials.
		/// </summary>
		protected internal abstract string T_NETTCP_WINAUTH { get; }

		/// <summary>
		/// Gets the binding name for a message level WCF security binding that uses named pipes and passes a username and password.
		/// </summary>
		protected internal abstract string T_NET_HTTP_SVC { get; }

		/// <summary>
		/// Gets the binding name for a message level WCF security binding that uses named pipes and passes Windows credentials.
		/// </summary>
		protected internal abstract string T_NET_HTTPS_SVC { get; }

		/// <summary>
		/// Gets the binding name for a transport level WCF security binding that uses tcp and passes Windows credentials.
		/// </summary>
		protected internal abstract string T_NETTCP_WINAUTH_SVC { get; }

		/// <summary>
		/// Gets the binding name for a message level WCF security binding that uses http and passes a username and password.
		/// </summary>
		protected internal abstract string T_HTTP { get; }

		/// <summary>
		/// Gets the binding name for a message level WCF security binding that uses http and passes a username and password.
		/// </summary>
		protected internal abstract string T_HTTP_SVC { get; }

		#endregion "Binding Names"

		#region "Properties"

		/// <summary>
		/// Gets active endpoint type
		/// </summary>
		[Obsolete("This has been deprecated.")]
		public EndpointType ActiveEndpointType
		{
			get { return _activeEndpointType; }
		}

		/// <summary>
		/// Gets the default API path
		/// </summary>
		public string DefaultServiceAPIPath
		{
			get { return ServiceProxy<T>.SERVICES_API_PATH; }
		}

		///<summary>
		/// Gets the exceptions received when utilizing the desired endpoint types to build metadata URIs.
		///</summary>
		public System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<EndpointType, Exception>> EndpointTypeExceptions
		{
			get { return _schemeToEndpointTypeToExceptionMapping; }
		}

		public System.Uri MetadataEndpoint
		{
			get { return new System.Uri(CreateStringForMetadataEndpoint()); }
		}

		#endregion "Properties"

		#region "Methods"

		/// <summary>
		/// Adds the passed in desired endpoint type to the list of desired endpoint types in order to supply a way around search timeouts.
		/// </summary>
		protected internal void AddDesiredEndpointType(EndpointType desiredEndpoint)
		{
			if (!_desiredEndpoints.Contains(desiredEndpoint))
			{
				_desiredEndpoints.Add(desiredEndpoint);
			}
		}

		/// <summary>
		/// Adds each of the passed in desired endpoint types to the list of desired endpoint types in order to supply a way around search timeouts.
		/// </summary>
		protected internal void AddDesiredEndpointTypes(System.Collections.Generic.IEnumerable<EndpointType> desiredEndpoints)
		{
			if (desiredEndpoints == null)
			{
				throw new ArgumentNullException("desiredEndpoints");
			}

			if (!System.Linq.Enumerable.Any<EndpointType>(desiredEndpoints))
			{
				throw new ArgumentException(SPECIFY_ONE_ENDPOINTTYPE_MSG, "desiredEndpoints");
			}

			if (System.Linq.Enumerable.Contains(desiredEndpoints, EndpointType.Invalid))
			{
				throw new InvalidOperationException(String.Format(ENDPOINT_TYPE_INVALID_FORMATTER, EndpointType.Invalid));
			}

			foreach (EndpointType desiredEndpoint in desiredEndpoints)
			{
				AddDesiredEndpointType(desiredEndpoint);
			}
		}

		/// <summary>
		/// Populates the dictionary that map <see cref="EndpointType"/> instances to binding names and metadata service names.
		/// </summary>
		protected internal virtual void BuildDictionaryMappings()
		{
			// The binding names as configured in ChannelFactoryHelpers.SvcConfigurationSectionForTesting.
			// These estatblish a mapping from the EndpointType to its corresponding  <binding/> "name" attribute as configured
			// in the configuration at ChannelFactoryHelpers.SvcConfigurationSectionForTesting. This is so that given an
			// EndpointType, a particular <binding/> may be retrieved.
			_typeToBindingMapping = new System.Collections.Generic.Dictionary<EndpointType, System.String>();
			_typeToBindingMapping.Add(EndpointType.IntegratedHTTP, T_HTTP_WINAUTH); // Message/Integrated
			_typeToBindingMapping.Add(EndpointType.IntegratedHTTPS, T_HTTPS); // Transport/UserNamePassword
			_typeToBindingMapping.Add(EndpointType.IntegratedNetNamedPipe, T_NETNAMEDPIPE_WINAUTH); // Transport/Integrated
			_typeToBindingMapping.Add(EndpointType.IntegratedNetTCP, T_NETTCP_WINAUTH); // Transport/Integrated
			_typeToBindingMapping.Add(EndpointType.UserNamePasswordHTTP, T_HTTP); // Message/UserNamePassword
			_typeToBindingMapping.Add(EndpointType.UserNamePasswordHTTPS, T_HTTPS); // Transport/UserNamePassword
			_typeToBindingMapping.Add(EndpointType.UserNamePasswordNetTCP, T_NETTCP_FORMS); // Transport/UserNamePassword
			_typeToBindingMapping.Add(EndpointType.UserNamePasswordNetNamedPipe, T_NETNAMEDPIPE_FORMS); // Transport/UserNamePassword

			// This establishes a mapping from the EndpointType to its corresponding binding name as configured in the registry.
			// This is so that we can use HTTP when authenticating and then use NetTcp when using the returned security token.
			_typeToSVCMapping = new System.Collections.Generic.Dictionary<EndpointType, System.String>();
			_typeToSVCMapping.Add(EndpointType.IntegratedHTTP, T_HTTP_WINAUTH_SVC); // Message/Integrated
			_typeToSVCMapping.Add(EndpointType.IntegratedHTTPS, T_HTTPS_SVC); // Transport/Integrated
			_typeToSVCMapping.Add(EndpointType.IntegratedNetNamedPipe, T_NET_HTTPS_SVC); // Message/Integrated
			_typeToSVCMapping.Add(EndpointType.IntegratedNetTCP, T_NETTCP_WINAUTH_SVC); // Transport/Integrated
			_typeToSVCMapping.Add(EndpointType.UserNamePasswordHTTP, T_HTTP_SVC); // Message/UsernamePassword
			_typeToSVCMapping.Add(EndpointType.UserNamePasswordHTTPS, T_HTTPS_SVC); // Transport/Integrated
			_typeToSVCMapping.Add(EndpointType.UserNamePasswordNetTCP, T_NETTCP_FORMS_SVC); // Message/UsernamePassword
			_typeToSVCMapping.Add(EndpointType.UserNamePasswordNetNamedPipe, T_NET_HTTP_SVC); // Message/UsernamePassword
		}

		/// <summary>
		/// Builds the WCF service metadata URI from the Uri for the Relativity server, the relative path for the metadata endpoint, and the type of endpoint.
		/// </summary>
		/// <param name="endpoint">The EndpointType instance corresponding to a supported end point to use with WCF services.</param>
		/// <returns>The string containing the http/https URL.</returns>
		/// <exception cref="InvalidOperationException"><paramref name="endpoint"/> was not a valid EndpointType instance.</exception>
		protected internal Uri BuildMetadataURIFromEndpointType(EndpointType endpoint)
		{
			if (_typeToSVCMapping.ContainsKey(endpoint) && _typeToMetadataSchemeMapping.ContainsKey(endpoint))
			{
				_scheme = _typeToMetadataSchemeMapping[endpoint];
				return new Uri(CreateStringForMetadataEndpoint() + _typeToSVCMapping[endpoint]);
			}

			throw new InvalidOperationException(String.Format(ENDPOINT_TYPE_INVALID_FORMATTER, endpoint));
		}

		internal static IEnumerable<EndpointType> CertificateFindValueEndpointTypes
		{
			get
			{
				yield return EndpointType.UserNamePasswordNetTCP;
				yield return EndpointType.UserNamePasswordHTTP;
			}
		}

		/// <summary>
		/// Creates and configures the underlying <see cref="ChannelFactory{T}"/> based on the passed in <see cref="System.ServiceModel.Description.ServiceEndpoint"/>.
		/// </summary>
		/// <param name="serviceEndpoint">The ServiceEndpoint instance used to retrieve the binding necessary to build the ChannelFactory.</param>
		/// <param name="userName">Valid Relativity user name.</param>
		/// <param name="password">The password corresponding to the passed in Relativity username.</param>
		/// <returns>True on success, otherwise false.</returns>
		protected internal virtual bool ConfigureProxyFromEndpoint(ServiceEndpoint serviceEndpoint, string userName, string password)
		{
			if (serviceEndpoint.Binding.Name.Equals(T_HTTPS))
			{
				WS2007HttpBinding updatedBinding =
					UpdateBindingSettings(serviceEndpoint.Binding as WS2007HttpBinding);

				_channel = new ChannelFactory<T>(updatedBinding, serviceEndpoint.Address);

				// force the credential username to the default, ensuring that we do not utilize the one used when selecting the endpoint
				_channel.Credentials.UserName.UserName = DEFAULT_EMPTY_USER;
				_service = _channel.CreateChannel();

				_activeEndpointType = EndpointType.UserNamePasswordHTTPS;
				return true;
			}

			if (serviceEndpoint.Binding.Name.Equals(T_HTTP))
			{
				EnsureCertificateFindValueForEndpointType(EndpointType.UserNamePasswordHTTP, CertificateFindValueEndpointTypes);

				WS2007HttpBinding updatedBinding = UpdateBindingSettings(serviceEndpoint.Binding as WS2007HttpBinding);
				// Hack : Mono client on OSX currently not parsing the Client Certificate Reference inside the target DNS element of the EndpointReferenceExtensionElement inside the Configuration Identity element inside Endpoint Element.
				var address = new EndpointAddress(serviceEndpoint.Address.Uri, EndpointIdentity.CreateDnsIdentity(_certificateFindValue));
				_channel = new ChannelFactory<T>(updatedBinding, address);

				UpdateDisableCertificateValidationFlag();

				// force the credential username to the default, ensuring that we do not utilize the one used when selecting the endpoint
				_channel.Credentials.UserName.UserName = DEFAULT_EMPTY_USER;
				_service = _channel.CreateChannel();

				_activeEndpointType = EndpointType.UserNamePasswordHTTP;
				return true;
			}

			if (serviceEndpoint.Binding.Name.Equals(T_HTTP_WINAUTH))
			{
				WS2007HttpBinding updatedBinding = UpdateBindingSettings(serviceEndpoint.Binding as WS2007HttpBinding);
				_channel = new ChannelFactory<T>(updatedBinding, serviceEndpoint.Address);

				_service = _channel.CreateChannel();
				_activeEndpointType = EndpointType.IntegratedHTTP;
				return true;
			}

			if (serviceEndpoint.Binding.Name.Equals(T_NETNAMEDPIPE_FORMS) || serviceEndpoint.Binding.Name.Equals(T_NETNAMEDPIPE_WINAUTH))
			{
				NetNamedPipeBinding updatedBinding =
					UpdateBindingSettings(serviceEndpoint.Binding as NetNamedPipeBinding);

				_channel = new ChannelFactory<T>(updatedBinding, serviceEndpoint.Address);

				_service = _channel.CreateChannel();

				_activeEndpointType = serviceEndpoint.Binding.Name.Equals(T_NETNAMEDPIPE_FORMS)
										   ? EndpointType.UserNamePasswordNetNamedPipe
										   : EndpointType.IntegratedNetNamedPipe;
				return true;
			}

			if (serviceEndpoint.Binding.Name.Equals(T_NETTCP_FORMS) || serviceEndpoint.Binding.Name.Equals(T_NETTCP_WINAUTH))
			{
				NetTcpBinding updatedBinding = UpdateBindingSettings(serviceEndpoint.Binding as NetTcpBinding);
				_channel = new ChannelFactory<T>(updatedBinding, serviceEndpoint.Address);

				_service = _channel.CreateChannel();

				_activeEndpointType = serviceEndpoint.Binding.Name.Equals(T_NETTCP_FORMS)
										   ? EndpointType.UserNamePasswordNetTCP
										   : EndpointType.IntegratedNetTCP;
				return true;
			}

			_activeEndpointType = EndpointType.Invalid;
			_channel = null;
			_service = default(T);

			return false;
		}

		/// <summary>
		/// Iterates over the desired endpoints attempting to build <see cref="ChannelFactory{T}"/> instances and failing over to next desired endpoint upon failure until <see cref="_channel"/> is built.
		/// </summary>
		/// <exception cref="EndpointTypeCollectionInvalidException">No usable endpoints could be built from the list of desired endpoints.</exception>
		protected internal bool CreateProxy()
		{
			_schemeToEndpointTypeToExceptionMapping["http"] = new System.Collections.Generic.Dictionary<EndpointType, Exception>();
			_schemeToEndpointTypeToExceptionMapping["https"] = new System.Collections.Generic.Dictionary<EndpointType, Exception>();
			_schemeToEndpointTypeToExceptionMapping["net.pipe"] = new System.Collections.Generic.Dictionary<EndpointType, Exception>();
			_schemeToEndpointTypeToExceptionMapping["net.tcp"] = new System.Collections.Generic.Dictionary<EndpointType, Exception>();
			foreach (EndpointType desiredEndpoint in _desiredEndpoints)
			{
				Uri metadataEndpoint = BuildMetadataURIFromEndpointType(desiredEndpoint);

				try
				{
					if (SelectDesiredEndpoint(metadataEndpoint, desiredEndpoint, _userName, _password))
					{
						UpdateMaxItemsInObjectGraph();
						return true;
					}
				}
				catch (Exception exception)
				{
					this._schemeToEndpointTypeToExceptionMapping[_scheme][desiredEndpoint] = exception;
				}
			}

			throw new EndpointTypeCollectionInvalidException(ServiceProxy<T>.ENDPOINT_TYPE_COLLECTION_INVALID, _desiredEndpoints,
				_schemeToEndpointTypeToExceptionMapping);
		}

		/// <summary>
		/// Constructs the string for the metadata endpoint.
		/// </summary>
		/// <returns>The string for the metadata endpoint.</returns>
		protected internal string CreateStringForMetadataEndpoint()
		{
			string port = GetPortFromScheme(_scheme);
			return string.Format("{0}://{1}{2}{3}", _scheme, _host, port, _servicesPath);
		}

		/// <summary>
		///  Pulls the hostname from the provided serverName string argument and places it into the appropriate dictionary entry. Places default entries into other dictionaries.
		/// </summary>
		protected internal void DeconstructHostToMetadataEndpoint(string serverName)
		{
			if (string.IsNullOrEmpty(serverName))
			{
				throw new ArgumentNullException("serverName");
			}

			_scheme = "https";
			_servicesPath = DefaultServiceAPIPath;
			_httpPort = string.Empty;
			_httpsPort = string.Empty;
			_host = serverName;
		}

		/// <summary>
		/// Pulls apart the Uri provided and places each portion of the Uri into a different hash with the scheme being the key.
		/// </summary>
		protected internal void DeconstructMetadataEndpoint(Uri metadataEndpoint)
		{
			if (metadataEndpoint == null)
			{
				throw new ArgumentNullException("metadataEndpoint");
			}

			_scheme = metadataEndpoint.Scheme;

			if (!_scheme.Equals("http") && !_scheme.Equals("https") &&
				 !_scheme.Equals("net.pipe") && !_scheme.Equals("net.tcp"))
			{
				throw new ArgumentException(INVALID_METADATA_ENDPOINT_SCHEME, "metadataEndpoint");
			}

			_servicesPath = metadataEndpoint.AbsolutePath;
			if (!_servicesPath.EndsWith("/"))
			{
				_servicesPath += "/";
			}

			if (_scheme.Equals("http"))
			{
				_httpPort = string.Format(":{0}", metadataEndpoint.Port);
				_httpsPort = string.Empty;
			}
			else if (_scheme.Equals("https"))
			{
				_httpPort = string.Empty;
				_httpsPort = string.Format(":{0}", metadataEndpoint.Port);
			}

			_host = metadataEndpoint.Host;
		}

		/// <summary>
		///  Throws CertificateFindValueNotSuppliedException if the passed endpoint type is found in certificateFindValEndpoints but _certificateFindValue is blank.
		/// </summary>
		protected internal void EnsureCertificateFindValueForEndpointType(EndpointType endpointType, IEnumerable<EndpointType> certificateFindValEndpoints)
		{
			if (string.IsNullOrWhiteSpace(_certificateFindValue) && System.Linq.Enumerable.Contains(certificateFindValEndpoints, endpointType))
			{
				throw new CertificateFindValueNotSuppliedException(String.Format(NO_CERTIFICATE_FIND_VALUE_SUPPLIED_FOR_SINGLE_MESSAGE, endpointType), endpointType);
			}
		}

		/// <summary>
		/// Retrieves the port number from the correct Dictionary based on the provided scheme.
		/// </summary>
		protected internal string GetPortFromScheme(string scheme)
		{
			if (_scheme.Equals("http"))
			{
				return _httpPort;
			}

			if (_scheme.Equals("https"))
			{
				return _httpsPort;
			}

			return string.Empty;
		}

		/// <summary>
		/// Performs common setup/initialization duties. Assigns passed in values to relevant members and initializes other default data structures and state.
		/// </summary>
		/// <param name="desiredEndpoints">Must contain at least one EndpointType.</param>
		/// <param name="userName">Must not be null or empty.</param>
		/// <param name="password">Null, empty, or whitespace allowed.</param>
		protected internal void Initialize(System.Collections.Generic.IEnumerable<EndpointType> desiredEndpoints, string userName, string password)
		{
			if (string.IsNullOrEmpty(userName))
			{
				throw new ArgumentNullException("userName");
			}

			_disposed = false;
			_desiredEndpoints.Clear();
			AddDesiredEndpointTypes(desiredEndpoints);
			_password = password;
			_userName = userName;

			CreateProxy();
		}

		protected internal void InitializeDataStructures()
		{
			_activeEndpointType = EndpointType.Invalid;
			_desiredEndpoints = new System.Collections.Generic.List<EndpointType>();
			_schemeToEndpointTypeToExceptionMapping = new System.Collections.Generic.Dictionary<string, Dictionary<EndpointType, Exception>>();
			_host = string.Empty;
			_scheme = string.Empty;
			_servicesPath = string.Empty;

			// This establishes a mapping from the EndpointType to its corresponding scheme.
			// This is so that we can create proper uris.
			_typeToMetadataSchemeMapping = new System.Collections.Generic.Dictionary<EndpointType, System.String>();
			_typeToMetadataSchemeMapping.Add(EndpointType.IntegratedHTTP, "http");
			_typeToMetadataSchemeMapping.Add(EndpointType.IntegratedHTTPS, "https");
			_typeToMetadataSchemeMapping.Add(EndpointType.IntegratedNetNamedPipe, "net.pipe");
			_typeToMetadataSchemeMapping.Add(EndpointType.IntegratedNetTCP, "net.tcp");
			_typeToMetadataSchemeMapping.Add(EndpointType.UserNamePasswordHTTP, "http");
			_typeToMetadataSchemeMapping.Add(EndpointType.UserNamePasswordHTTPS, "https");
			_typeToMetadataSchemeMapping.Add(EndpointType.UserNamePasswordNetTCP, "net.tcp");
			_typeToMetadataSchemeMapping.Add(EndpointType.UserNamePasswordNetNamedPipe, "net.pipe");

			// These estatblish a mapping from the EndpointType to its corresponding  <binding/> "name" attribute and services virtual application path as configured
			// in the configuration at ChannelFactoryHelpers.SvcConfigurationSectionForTesting. This is so that given an
			// EndpointType, a particular <binding/> may be retrieved.
			BuildDictionaryMappings();
		}

		/// <summary>
		/// Retrieves the service endpoints from the metadata endpoint and configures the proxy from the one whose binding matches the desired endpoint type.
		/// </summary>
		protected internal bool SelectDesiredEndpoint(Uri metadataEndpoint, EndpointType desiredEndpoint, string userName, string password)
		{
			if (desiredEndpoint == EndpointType.Invalid)
			{
				throw new InvalidOperationException(String.Format(ENDPOINT_TYPE_INVALID_FORMATTER, EndpointType.Invalid));
			}

			System.ServiceModel.Description.ServiceEndpoint[] serviceEndpoints = MetadataClientHelper.GetEndpoints(metadataEndpoint.ToString(), typeof(T));

			string desiredBindingName = _typeToBindingMapping[desiredEndpoint];
			ServiceEndpoint possibleSe = System.Linq.Enumerable.SingleOrDefault(serviceEndpoints, se => se.Binding.Name.Equals(desiredBindingName));

			return possibleSe != null && ConfigureProxyFromEndpoint(possibleSe, userName, password);
		}

		/// <summary>
		/// Sets the <see cref="_certificateFindValue"/> member iff passed in string is not an empty or whitespace string.
		/// </summary>
		/// <param name="certFindVal">The string to set <see cref="_certificateFindValue"/> to, provided it is not empty or whitespace.</param>
		protected internal void SetCertificateFindValue(string certFindVal)
		{
			if (!string.IsNullOrWhiteSpace(certFindVal))
			{
				_certificateFindValue = certFindVal;
			}
		}

		/// <summary>
		/// Sets the <see cref="_certificateValidation"/> member to the passed in value.
		/// </summary>
		/// <param name="certValidation"><see cref="bool">Boolean</see> to be used for <see cref="_certificateValidation"/> member value.</param>
		protected internal void SetCertificateValidationFlag(bool certValidation)
		{
			_certificateValidation = certValidation;
		}

		/// <summary>
		/// Switches the scheme of the metadata endpoint being built by swapping http and https. Ignored when the scheme is not one of those two options.
		/// </summary>
		protected internal void SwitchUriSchemes()
		{
			if (_scheme.Equals("http", StringComparison.InvariantCultureIgnoreCase))
			{
				_scheme = "https";
			}
			else if (_scheme.Equals("https", StringComparison.InvariantCultureIgnoreCase))
			{
				_scheme = "http";
			}
		}

		/// <summary>
		/// Queries the passed in <see cref="ChannelFactory{T}"/> and disables certificate chain trust checking if <see cref="_certificateValidation"/> is false.
		/// </summary>
		protected internal void UpdateDisableCertificateValidationFlag()
		{
			if (!_certificateValidation)
			{
				_channel.Credentials.ServiceCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.None;
			}
		}

		/// <summary>
		/// Alters the item count on the DataContractSerializerOperationBehavior so that large object scans may be performed. 
		/// </summary>
		protected internal void UpdateMaxItemsInObjectGraph()
		{
			foreach (System.ServiceModel.Description.OperationDescription operation in _channel.Endpoint.Contract.Operations)
			{
				System.ServiceModel.Description.DataContractSerializerOperationBehavior behavior = operation.Behaviors.Find<System.ServiceModel.Description.DataContractSerializerOperationBehavior>();
				behavior.MaxItemsInObjectGraph = System.Int32.MaxValue;
			}
		}

		protected internal abstract NetNamedPipeBinding UpdateBindingSettings(NetNamedPipeBinding binding);

		protected internal abstract NetTcpBinding UpdateBindingSettings(NetTcpBinding binding);

		protected internal abstract WS2007HttpBinding UpdateBindingSettings(WS2007HttpBinding binding);

		#endregion "Methods"

		#endregion "Protected Members"
	}
}
