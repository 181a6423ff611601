/*
 * Acts as a single client for several remote services: authentication, artifact data operations,
 * chunked file transfer, queries and scripts, and workspace management. Each operation first makes
 * sure a token exists, logging in implicitly through Login when needed. It then takes a lazily
 * created, cached proxy for the matching SvcType from the private indexer and runs a delegate
 * inside that proxy's Use call, capturing the result in a local. Uploads and downloads go through
 * begin, chunk and complete calls, raising Progress, Cancel, completion and Failure events, and
 * record the last transfer exception for the install and export methods to report. Mutable state
 * shared across calls (the APIOptions token, the login flags and the last transfer exception)
 * makes order matter: setting AuthType clears the token, so the next operation logs in again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using kCura.Relativity.Client.Repositories;
using Relativity.SDK.Services.Interfaces;
using System.Threading.Tasks;

namespace kCura.Relativity.Client
{
	#region "Support Classes"

	/// <summary>
	/// This class represents the Relativity RSAPI client
	/// </summary>
	public sealed class RSAPIClient : IRSAPIClient, IAuthentication, IDataManipulation, IFileTransferService, ISetExecutor, IProcessMonitorable, IDisposable, IWorkspaceManager
	{
		#region Fields

		/// <summary>
		/// Pairs the endpoint's URI scheme with the authentication type and is passed to every
		/// proxy Use call; it is rebuilt whenever the auth type changes, in the constructor, the
		/// AuthType setter, LoginWithCredentials and TokenLogin.
		/// </summary>
		private SchemeAndAuthType _schemeAndAuthType;
		private AuthenticationType _authType;
		/// <summary>
		/// Readonly, but still assignable in constructors: the base constructor stores defaults and
		/// the settings constructor replaces them with non-null settings. The same object is handed
		/// to every proxy and to the client cloned for process monitoring.
		/// </summary>
		private readonly RSAPIClientSettings _rsapiClientSettings;
		/// <summary>
		/// Set lazily by IsLoggedIn once this client's APIOptions carries a non-blank token; only
		/// the AuthType setter resets it to false.
		/// </summary>
		private volatile bool _isLoggedIn = false;
		/// <summary>
		/// Becomes true when ValidateLoginState logs in on the caller's behalf; it is passed to the
		/// login calls and makes Logout refuse to log out this client's own token.
		/// </summary>
		private bool _isImplicitLogin = false;
		/// <summary>
		/// Set only by the internal constructors and forwarded unchanged to every proxy Use call.
		/// </summary>
		private bool _isUpgradeLogin; //Internal flag used by implementing code.
		/// <summary>
		/// Application and device IDs are sent only by LoginWithCredentials; every other proxy call
		/// passes empty strings in their place.
		/// </summary>
		private string _applicationId;
		private string _deviceId;
		/// <summary>
		/// Last exception recorded by HandleFileTransferProxyFailure. Upload and download workflows
		/// reset it to null first and read it afterwards to build an error message, and the
		/// Download overloads compare against it to avoid raising Failure twice.
		/// </summary>
		private Exception _fileTransferFailureException;
		/// <summary>
		/// Created on first read by the APIOptions property with argument -1.
		/// </summary>
		private APIOptions _apiOptions;
		/// <summary>
		/// Holds one proxy per SvcType, created on first use by the indexer, so each proxy's
		/// failure event is subscribed only once.
		/// </summary>
		private Dictionary<SvcType, object> _serviceTypeToProxyMapping;
		private ArtifactTypeNameRetriever _artifactTypeNameRetriever;

		/// <summary>
		/// Format strings used with string.Format to build error Result messages; the file-info
		/// format takes a field name and an exception message, and the others take only a message.
		/// </summary>
		private const string _DEFAULT_FILE_INFO_FORMATTER = "The following error occurred while trying to open the file specified by '{0}': {1}";
		private const string _DEFAULT_DOCUMENT_FIELD_MISSING_FORMATTER = "The '{0}' field must be present to create a document.";
		private const string _DEFAULT_APPLICATION_UPLOAD_FAILED_FORMATTER = "The following error occurred while uploading the application: {0}";
		private const string _DEFAULT_DOCUMENT_NATIVE_UPLOAD_FAILED_FORMATTER = "The following error occurred while uploading the native file: {0}";
		private const string _DEFAULT_APPLICATION_DOWNLOAD_FAILED_FORMATTER = "The following error occurred while downloading the application: {0}";
		/// <summary>
		/// Names of fields that PerformDocumentCreation adds to, or overwrites on, each document
		/// request to pass along the uploaded native file's length, local path, remote path,
		/// repository and simple name.
		/// </summary>
		private const string _DEFAULT_FILE_LENGTH_FIELD_NAME = "__FileLength__";
		private const string _DEFAULT_FULL_FILE_PATH_FIELD_NAME = "__FullFilePath__";
		private const string _DEFAULT_REMOTE_FILE_PATH_FIELD_NAME = "__RemoteFilePath__";
		private const string _DEFAULT_REMOTE_FILE_REPO_FIELD_NAME = "__RemoteFileRepo__";
		private const string _DEFAULT_SIMPLE_FILE_NAME_FIELD_NAME = "__SimpleFileName__";
		/// <summary>
		/// Username sent by Login for IntegratedAuthCredentials, paired with an empty password.
		/// </summary>
		private const string _DEFAULT_EMPTY_USER = "x_DEFAULT_EMPTY_USER_x";
		/// <summary>
		/// PerformDocumentCreation adds this field with the _RSAPI value when missing, keeps an
		/// existing _REST value, and overwrites any other value with _RSAPI.
		/// </summary>
		private const string _EXECUTION_SOURCE_FIELD_NAME = "__ExecutionSource__";
		private const string _RSAPI = "RSAPI";
		private const string _REST = "REST";
		/// <summary>
		/// Messages for ValidateDocumentCreationResultSet when the single-document Create returns
		/// no set, no result list, or a count other than one; {0} receives that count.
		/// </summary>
		private const string _DOCUMENT_CREATION_FAILED_NULL_RESULT_SET = "WARNING: Document Creation failed to return a ResultSet from DataManipulationProxy Create. The document might have been created but the response from RelativityServices failed.";
		private const string _DOCUMENT_CREATION_FAILED_NULL_RESULT = "WARNING: Document Creation failed to return a Result. The document might have been created but the response from RelativityServices failed.";
		private const string _DOCUMENT_CREATION_FAILED_INVALID_RESULTS = "WARNING: Document Creation returned {0} results when 1 was expected. The document might have been created but the response from RelativityServices failed.";

		#endregion //Fields

		/// <summary>
		/// The URI of the endpoint this client connects to.
		/// </summary>
		public Uri EndpointUri { get; set; }

		#region Constructors

		/// <summary>
		/// Constructs an RSAPIClient with a specified endpoint URI.
		/// </summary>
		/// <param name="endpointUri">The URI of the endpoint to connect to,
		/// e.g. http://192.168.1.1/Relativity.Services or http://localhost/Relativity.Services.</param>
		/// <param name="authType">The authentication type used to sign in the client.</param>
		public RSAPIClient(Uri endpointUri, AuthenticationType authType)
		{
			// endpointUri must be non-null, because its Scheme is read to build
			// _schemeAndAuthType.
			EndpointUri = endpointUri;
			_authType = authType;
			// Default settings turn certificate validation on with an empty find value; the
			// settings constructor replaces them only when given non-null settings.
			_rsapiClientSettings = new RSAPIClientSettings { CertificateFindValue = string.Empty, CertificateValidation = true };

			_schemeAndAuthType = new SchemeAndAuthType(endpointUri.Scheme, authType);

			_serviceTypeToProxyMapping = new Dictionary<SvcType, object>();
		}

		/// <summary>
		/// Constructs an RSAPIClient with a specified endpoint URI and RSAPIClient settings.
		/// </summary>
		/// <param name="endpointUri">The URI of the endpoint to connect to,
		/// e.g. http://192.168.1.1/Relativity.Services or http://localhost/Relativity.Services.</param>
		/// <param name="authType">The authentication type used to sign in the client.</param>
		/// <param name="settings">The encapsulation of configurable RSAPIClient properties.</param>
		public RSAPIClient(Uri endpointUri, AuthenticationType authType, RSAPIClientSettings settings)
			: this(endpointUri, authType)
		{
			// A null settings argument keeps the defaults stored by the chained constructor.
			if (settings != null)
			{
				_rsapiClientSettings = settings;
			}
		}

		/// <summary>
		/// This constructor is only for internal use. DO NOT USE!
		/// </summary>
		/// <param name="endpointUri"></param>
		/// <param name="authType"></param>
		/// <param name="isUpgradeLogin"></param>
		internal RSAPIClient(Uri endpointUri, AuthenticationType authType, bool isUpgradeLogin)
			: this(endpointUri, authType)
		{
			// Chains to the base constructor, so defaults are set before the upgrade flag is
			// recorded.
			_isUpgradeLogin = isUpgradeLogin;
		}

		/// <summary>
		/// Chains through the settings constructor, so a null settings argument still falls back to
		/// the defaults.
		/// </summary>
		internal RSAPIClient(Uri endpointUri, AuthenticationType authType, RSAPIClientSettings settings, bool isUpgradeLogin)
			: this(endpointUri, authType, settings)
		{
			_isUpgradeLogin = isUpgradeLogin;
		}
		#endregion

		#region event handling
		
		/// <summary>
		/// Event raised when RSAPIClient service operation fails.
		/// </summary>
		public event RSAPIClientServiceOperationFailedHandler RSAPIClientServiceOperationFailed;
		#endregion

		#region Properties
		/// <summary>
		/// Returns the cached proxy for svcType, creating it on first access with this client's
		/// settings and routing its ServiceOperationFailed event to
		/// RSAPIClientServiceOperationFailed. A SvcType outside the switch is cached as null and
		/// returned as null. Callers cast the result to the concrete proxy type they expect.
		/// </summary>
		object this[SvcType svcType]
		{
			get
			{
				if (!_serviceTypeToProxyMapping.ContainsKey(svcType))
				{
					object retValue = null;
					switch (svcType)
					{
						case SvcType.Authentication:
							retValue = new AuthenticationProxy(_rsapiClientSettings);
							((AuthenticationProxy)retValue).ServiceOperationFailed +=
								ServiceOperationFailedEventHandler;
							break;
						case SvcType.DataManipulation:
							retValue = new DataManipulationProxy(_rsapiClientSettings);
							((DataManipulationProxy)retValue).ServiceOperationFailed +=
								ServiceOperationFailedEventHandler;
							break;
						case SvcType.FileTransfer:
							retValue = new FileTransferKernelProxy(_rsapiClientSettings);
							((FileTransferKernelProxy)retValue).ServiceOperationFailed +=
								ServiceOperationFailedEventHandler;
							break;
						case SvcType.SetExecutor:
							retValue = new SetExecutorProxy(_rsapiClientSettings);
							((SetExecutorProxy)retValue).ServiceOperationFailed +=
								ServiceOperationFailedEventHandler;
							break;
						case SvcType.WorkspaceManager:
							retValue = new WorkspaceManagerProxy(_rsapiClientSettings);
							((WorkspaceManagerProxy)retValue).ServiceOperationFailed +=
								ServiceOperationFailedEventHandler;
							break;
					}
					// The proxy is cached right after its handler is attached, so later lookups
					// reuse it and the event handler is never attached twice.
					_serviceTypeToProxyMapping.Add(svcType, retValue);
				}
				return _serviceTypeToProxyMapping[svcType];
			}
		}

		/// <summary>
		/// Re-raises a proxy failure with this client as sender and new args copying the service
		/// type, operation name and exception; nothing is raised when no handler is attached.
		/// </summary>
		private void ServiceOperationFailedEventHandler(object sender, ServiceOperationFailedEventArgs e)
		{
			if (RSAPIClientServiceOperationFailed != null)
			{
				RSAPIClientServiceOperationFailed(this, new ServiceOperationFailedEventArgs(e.ServiceType, e.OperationName, e.OperationException));
			}
		}
		#endregion

		#region Eddsapi

		/// <summary>
		/// Maps each detail's Id and InputValue to a new RelativityScriptInput, keeping the list
		/// order; an empty list gives an empty result and a null list throws at the foreach.
		/// </summary>
		public List<RelativityScriptInput> ConvertToScriptInputList(List<RelativityScriptInputDetails> inputDetails)
		{
			var list = new List<RelativityScriptInput>();
			foreach (var element in inputDetails)
			{
				list.Add(new RelativityScriptInput(element.Id, element.InputValue));
			}
			return list;
		}
		#endregion

		/// <summary>
		/// Calls the authentication proxy directly with the endpoint and scheme pair; unlike the
		/// data operations it does not log in first.
		/// </summary>
		public OperationResult ValidateEndpoint()
		{
			return ((AuthenticationProxy)this[SvcType.Authentication]).ValidateEndpoint(EndpointUri, _schemeAndAuthType);
		}

		public void Dispose()
		{
		}

        /// <summary>
        /// Access the APIOptions values, suitable for passing to any RSAPI method.
        /// </summary>
        public APIOptions APIOptions
        {
            // Created on first read with argument -1; after assigning null, the next read creates
            // a fresh instance.
            get
            {
                if (_apiOptions == null) _apiOptions = new APIOptions(-1);
                return _apiOptions;
            }
            set
            {
                _apiOptions = value;
            }
        }

        /// <summary>
        /// Looks only at this client's own APIOptions token, not at the APIOptions passed to an
        /// operation. So when this is already true, ValidateLoginState leaves a caller's separate
        /// options unchanged, even if their token is empty.
        /// </summary>
        private bool IsLoggedIn
        {
            get
            {
                // Once a token has been seen the flag stays set until AuthType is set again.
                if (!_isLoggedIn)
                {
                    _isLoggedIn = !string.IsNullOrWhiteSpace(this.APIOptions.Token);
                }
                return _isLoggedIn;
            }
        }

		/// <summary>
		/// Get or set the authentication type for the RSAPIClient.
		/// If the authentication type is being set, the APIOptions.Token value is cleared,
		/// forcing this client instance to log in (again) prior to the next operation invocation.
		/// </summary>
		public AuthenticationType AuthType
		{
			get
			{
				return _authType;
			}
			set
			{
				// Clearing the token and the flag together makes the next ValidateLoginState call
				// Login again with the new authentication type.
				this.APIOptions.Token = "";
				_isLoggedIn = false;
				_authType = value;
				// Built from the current EndpointUri, so a changed endpoint scheme is picked up
				// here.
				_schemeAndAuthType = new SchemeAndAuthType(EndpointUri.Scheme, _authType);
			}
		}

		public RepositoryGroup Repositories
		{
			get
			{
				// Returns a new RepositoryGroup bound to this client on every read.
				return new RepositoryGroup(this);
			}
		}

		/// <summary>
		/// Only LoginWithCredentials sends these values; token login and all other calls send empty
		/// strings.
		/// </summary>
		internal string ApplicationID { get { return _applicationId; } set { _applicationId = value; } }
		internal string DeviceID { get { return _deviceId; } set { _deviceId = value; } }

        /// <summary>
        /// Logs in using the authentication type configured for this RSAPIClient instance.
        /// </summary>
        /// <returns>The credential token generated by the login operation.</returns>
        public string Login()
        {
            // Dispatches on the runtime type of AuthType. Username/password and integrated
            // credentials go through LoginWithCredentials, token credentials through TokenLogin,
            // and a bearer token is returned as it is with no server call. Any other type,
            // including null, throws. The result is then stored as this client's token.
            string retValue = null;
            if (AuthType is UsernamePasswordCredentials) retValue = LoginWithCredentials(((UsernamePasswordCredentials)AuthType).Username, ((UsernamePasswordCredentials)AuthType).Password);
            else if (AuthType is IntegratedAuthCredentials) retValue = LoginWithCredentials(_DEFAULT_EMPTY_USER, string.Empty);
            else if (AuthType is TokenCredentials) retValue = TokenLogin(((TokenCredentials)AuthType).Token);
            else if (AuthType is BearerTokenCredentials) retValue = ((BearerTokenCredentials)AuthType).Token;
            else throw new Exception("AuthenticationType object is missing.");
            this.APIOptions.Token = retValue;
            return retValue;
        }

		public string LoginWithCredentials(string username, string password)
		{
			// When the client was set up for token login, it switches to username/password
			// credentials built from these arguments and rebuilds the scheme pair, so a later
			// implicit Login uses them.
			if (_schemeAndAuthType.AuthMethod == AuthenticationMethod.Token)
			{
				_authType = new UsernamePasswordCredentials(username, password);
				_schemeAndAuthType = new SchemeAndAuthType(_schemeAndAuthType.SchemeType, _authType);
			}

			string token = null;

			((AuthenticationProxy)this[SvcType.Authentication]).Use(
				delegate(IAuthentication serviceProxy)
				{
					token = serviceProxy.LoginWithCredentials(username, password);
				}
				, EndpointUri
				, _schemeAndAuthType
				, _applicationId
				, _deviceId
				, _isImplicitLogin
				, _isUpgradeLogin
				);
			// Storing the token in this client's options makes IsLoggedIn true for later
			// operations.
			this.APIOptions.Token = token;
			return token;
		}

        /// <summary>
        /// Mirrors LoginWithCredentials: a client set up for username/password switches to
        /// TokenCredentials holding sessionToken, and the exchanged token becomes this client's
        /// token.
        /// </summary>
        public string TokenLogin(string sessionToken)
        {
			if (_schemeAndAuthType.AuthMethod == AuthenticationMethod.UsernamePassword)
			{
				_authType = new TokenCredentials(sessionToken);
				_schemeAndAuthType = new SchemeAndAuthType(_schemeAndAuthType.SchemeType, _authType);
			}

			string token = null;

			((AuthenticationProxy)this[SvcType.Authentication]).Use(
				delegate(IAuthentication serviceProxy)
				{
					token = serviceProxy.TokenLogin(sessionToken);
				}
				, EndpointUri
				, _schemeAndAuthType
				, String.Empty
				, String.Empty
				, _isImplicitLogin
				, _isUpgradeLogin
				);
			this.APIOptions.Token = token;
			return token;
		}
        
		[Obsolete("This method is obsolete. Do not use.")]
		public ReadResult GetAuthenticationToken(APIOptions apiOpt, string onBehalfOfUserName)
		{
			ReadResult retVal = null;

			((AuthenticationProxy)this[SvcType.Authentication]).Use(
				delegate(IAuthentication serviceProxy)
				{
					retVal = serviceProxy.GetAuthenticationToken(apiOpt, onBehalfOfUserName);
				}
				, EndpointUri
				, _schemeAndAuthType
				, String.Empty
				, String.Empty
				, false
				, _isUpgradeLogin
				);

			return retVal;
		}

		/// <summary>
		/// The four overloads differ only in which object receives the token. When this client has
		/// no token, each one marks the login as implicit and calls Login, which also writes the
		/// token into this client's APIOptions, so later calls skip the login.
		/// </summary>
		private void ValidateLoginState(APIOptions apiOpt)
		{
			if (!IsLoggedIn)
			{
				_isImplicitLogin = true;
				apiOpt.Token = Login();
            }
		}

		private void ValidateLoginState(FileRequest fileRequest)
		{
			if (!IsLoggedIn)
			{
				_isImplicitLogin = true;
				fileRequest.Token = Login();
			}
		}

		private void ValidateLoginState(UploadRequest uploadRequest)
		{
			if (!IsLoggedIn)
			{
				_isImplicitLogin = true;
				uploadRequest.Token = Login();
			}
		}

		private void ValidateLoginState(DownloadURLRequest downloadURLRequest)
		{
			if (!IsLoggedIn)
			{
				_isImplicitLogin = true;
				downloadURLRequest.Token = Login();
			}
		}

		/// <summary>
		/// Logs in if needed, then asks the service for a new token using the caller's options; the
		/// implicit-login flag is sent as false.
		/// </summary>
		public ReadResult GenerateRelativityAuthenticationToken(APIOptions apiOpt)
		{
			ValidateLoginState(apiOpt);

			ReadResult retVal = null;

			((AuthenticationProxy)this[SvcType.Authentication]).Use(
				delegate(IAuthentication serviceProxy)
				{
					retVal = serviceProxy.GenerateRelativityAuthenticationToken(apiOpt);
				}
				, EndpointUri
				, _schemeAndAuthType
				, String.Empty
				, String.Empty
				, false
				, _isUpgradeLogin
				);

			return retVal;
		}

		/// <summary>
		/// Rejects a null options object. It refuses to log out when the caller's token equals this
		/// client's own token and that token came from an implicit login; otherwise the token is
		/// sent to the service.
		/// </summary>
		public void Logout(APIOptions apiOpt)
		{
			if (apiOpt == null)
        {
				// The string passed is the parameter name reported by the exception.
				throw new ArgumentNullException("APIOptions");
        }
			if (this.APIOptions != null && apiOpt.Token.Equals(this.APIOptions.Token) && _isImplicitLogin)
			{
				throw new Exception("Logout may not be called on a client which has been logged-in implicitly.");
			}
			((AuthenticationProxy)this[SvcType.Authentication]).Use(
				delegate(IAuthentication serviceProxy)
				{
					serviceProxy.Logout(apiOpt);
				}
				, EndpointUri
				, _schemeAndAuthType
				, String.Empty
				, String.Empty
				, false
				, _isUpgradeLogin
				);
		}

		/// <summary>
		/// Splits the requests into documents (type ID 10, or type name "Document" in any case) and
		/// other artifacts. Example: [doc, RDO, doc] gives two PerformDocumentCreation calls, each
		/// uploading its native file and creating one document, then one proxy Create for [RDO];
		/// the merged set lists the RDO result first, then the two document results. An empty list
		/// goes straight to the proxy.
		/// </summary>
		public ResultSet Create(APIOptions apiOpt, List<ArtifactRequest> artifactRequests)
		{
			ValidateLoginState(apiOpt);

			// Type names are filled in from GUIDs before the split, so a document identified only
			// by its GUID still matches the name test below.
			PopulateArtifactTypeNameIfOnlyGuidIsAvailable(apiOpt.WorkspaceID, artifactRequests);

			// A deferred query: it is evaluated again by the Contains test and by the foreach, and
			// it reads only the type ID and type name.
			var documentCreateRequests = artifactRequests.Where((ar) => (ar.ArtifactTypeID.HasValue && ar.ArtifactTypeID.Value == 10) ||
																		(ar.ArtifactTypeName != null && ar.ArtifactTypeName.Equals("Document", StringComparison.CurrentCultureIgnoreCase)));
			// Materialised into a list, because the proxy Create takes a List.
			var nonDocumentCreateRequests = artifactRequests.Where((ar) => !documentCreateRequests.Contains(ar)).ToList();

			List<Result> documentCreateResults = new List<Result>();

			// A non-empty list takes the split path; an empty list skips document handling and is
			// forwarded unchanged.
			if (artifactRequests.Count > 0)
			{
				// create the documents
				foreach (var documentCreateRequest in documentCreateRequests)
				{
					// Local failures in one document become an error Result in the list, so the
					// remaining documents and artifacts are still processed; only
					// communication-level exceptions escape.
					var result = PerformDocumentCreation(apiOpt, documentCreateRequest);
					documentCreateResults.Add(result);
				}

				// create the non document artifacts
				if (nonDocumentCreateRequests.Any())
				{
					ResultSet nonDocumentCreateResults = new ResultSet();

						((DataManipulationProxy)this[SvcType.DataManipulation]).Use(
							delegate(IDataManipulation proxy)
							{
								nonDocumentCreateResults = proxy.Create(apiOpt, nonDocumentCreateRequests);
							}
							, EndpointUri
							, _schemeAndAuthType
							, String.Empty
							, String.Empty
							, false
							, _isUpgradeLogin
							);

					// The document results are appended to the service's set and the overall
					// Success is recomputed from all results.
					return MergeResultListWithResultSetAndUpdateSuccess(nonDocumentCreateResults, documentCreateResults);
				}
				else
				{
					// With only documents, a new Create-type set is the base that the document
					// results are merged into.
					return MergeResultListWithResultSetAndUpdateSuccess(new ResultSet() { ResultSetType = ResultSetType.Create }, documentCreateResults);
				}
			}
			else
			{
				ResultSet retVal = new ResultSet();

					((DataManipulationProxy)this[SvcType.DataManipulation]).Use(
						delegate(IDataManipulation proxy)
						{
							retVal = proxy.Create(apiOpt, artifactRequests);
						}
						, EndpointUri
						, _schemeAndAuthType
						, String.Empty
						, String.Empty
						, false
						, _isUpgradeLogin
						);

				return retVal;
			}
		}

		/// <summary>
		/// Created on first use over an RSAPIArtifactTypeReader that reads through this client; it
		/// is kept so its cache persists across Create calls.
		/// </summary>
		private ArtifactTypeNameRetriever ArtifactTypeNameRetriever
		{
			get
			{
				if (_artifactTypeNameRetriever == null)
				{
					_artifactTypeNameRetriever = new ArtifactTypeNameRetriever(new RSAPIArtifactTypeReader(this));
				}

				return _artifactTypeNameRetriever;
			}
		}

		/// <summary>
		/// Leaves requests untouched for workspace -1. A request with a non-zero type ID is
		/// skipped. Otherwise the name is filled only when it is empty and a GUID exists, for
		/// example ID null, name null, GUID g gives the name looked up for g, while ID 0 with the
		/// name "X" stays as it is.
		/// </summary>
		private void PopulateArtifactTypeNameIfOnlyGuidIsAvailable(int workspaceID, List<ArtifactRequest> requests)
		{
			if (workspaceID == -1) // Application Library is not workspace
			{
				return;
			}

			foreach (var request in requests)
			{
				var artifactTypeId = request.ArtifactTypeID;
				if (artifactTypeId.HasValue && artifactTypeId != 0)
				{
					continue;
				}

				if (string.IsNullOrEmpty(request.ArtifactTypeName))
				{
					if (request.ArtifactTypeGuid.HasValue)
					{
						request.ArtifactTypeName = ArtifactTypeNameRetriever.RetrieveArtifactTypeNameWithCaching(workspaceID, request.ArtifactTypeGuid.Value);
					}
				}
			}
		}

		/// <summary>
		/// Same pattern as the other pass-through operations: log in if needed, run the proxy call
		/// inside Use and return what the proxy produced in place of the pre-built empty value.
		/// </summary>
		public ReadResultSet Read(APIOptions apiOpt, List<ArtifactRequest> artifactRequests)
		{
			ValidateLoginState(apiOpt);

			ReadResultSet retVal = new ReadResultSet();

				((DataManipulationProxy)this[SvcType.DataManipulation]).Use(
					delegate(IDataManipulation proxy)
					{
						retVal = proxy.Read(apiOpt, artifactRequests);
					}
					, EndpointUri
					, _schemeAndAuthType
					, String.Empty
					, String.Empty
					, false
					, _isUpgradeLogin
					);
					return retVal;
		}

		public ResultSet Update(APIOptions apiOpt, List<ArtifactRequest> artifactRequests)
		{
			ValidateLoginState(apiOpt);

			ResultSet retVal = new ResultSet();

				((DataManipulationProxy)this[SvcType.DataManipulation]).Use(
					delegate(IDataManipulation proxy)
					{
						retVal = proxy.Update(apiOpt, artifactRequests);
					}
					, EndpointUri
					, _schemeAndAuthType
					, String.Empty
					, String.Empty
					, false
					, _isUpgradeLogin
					);

			return retVal;
		}

		public ResultSet Delete(APIOptions apiOpt, List<ArtifactRequest> artifactRequests)
		{
			ValidateLoginState(apiOpt);

			ResultSet retVal = new ResultSet();

				((DataManipulationProxy)this[SvcType.DataManipulation]).Use(
					delegate(IDataManipulation proxy)
					{
						retVal = proxy.Delete(apiOpt, artifactRequests);
					}
					, EndpointUri
					, _schemeAndAuthType
					, String.Empty
					, String.Empty
					, false
					, _isUpgradeLogin
					);

			return retVal;
		}

		/// <summary>
		/// An explicit interface implementation, reachable only through an IDataManipulation
		/// reference.
		/// </summary>
		Dictionary<AdminChoice, int> IDataManipulation.GetAdminChoiceTypes(APIOptions apiOpt)
		{
			ValidateLoginState(apiOpt);
			Dictionary<AdminChoice, int> retVal = new Dictionary<AdminChoice, int>();

				((DataManipulationProxy)this[SvcType.DataManipulation]).Use(
					delegate(IDataManipulation proxy)
					{
						retVal = proxy.GetAdminChoiceTypes(apiOpt);
					}
					, EndpointUri
					, _schemeAndAuthType
					, String.Empty
					, String.Empty
					, false
					, _isUpgradeLogin
					);
			return retVal;
		}

		/// <summary>
		/// Applies the template request's field values to the listed artifact IDs in one proxy
		/// call.
		/// </summary>
		public MassEditResult MassEdit(APIOptions apiOpt, ArtifactRequest templateArtifactRequest, List<int> artifactIDs)
		{
			ValidateLoginState(apiOpt);
			MassEditResult retVal = new MassEditResult();

				((DataManipulationProxy)this[SvcType.DataManipulation]).Use(
				delegate(IDataManipulation proxy)
				{
					retVal = proxy.MassEdit(apiOpt, templateArtifactRequest, artifactIDs);
				}
				, EndpointUri
				, _schemeAndAuthType
				, String.Empty
				, String.Empty
				, false
				, _isUpgradeLogin
				);

			return retVal;
		}

		public MassCreateResult MassCreate(APIOptions apiOpt, ArtifactRequest templateArtifactRequest, List<ArtifactRequest> artifactRequests)
		{
			ValidateLoginState(apiOpt);
			MassCreateResult retVal = new MassCreateResult();

				((DataManipulationProxy)this[SvcType.DataManipulation]).Use(
				delegate(IDataManipulation proxy)
				{
					retVal = proxy.MassCreate(apiOpt, templateArtifactRequest, artifactRequests);
				}
				, EndpointUri
				, _schemeAndAuthType
				, String.Empty
				, String.Empty
				, false
				, _isUpgradeLogin
				);
			return retVal;
		}

		public MassCreateResult MassCreateWithDetails(APIOptions apiOpt, ArtifactRequest templateArtifactRequest, List<ArtifactRequest> artifactRequests)
		{
			ValidateLoginState(apiOpt);
			MassCreateResult retVal = new MassCreateResult();

				((DataManipulationProxy)this[SvcType.DataManipulation]).Use(
				delegate(IDataManipulation proxy)
				{
					retVal = proxy.MassCreateWithDetails(apiOpt, templateArtifactRequest, artifactRequests);
				}
					, EndpointUri
					, _schemeAndAuthType
					, String.Empty
					, String.Empty
					, false
					, _isUpgradeLogin
					);
			return retVal;
		}

		public MassCreateResult MassCreateWithAPIParameters(APIOptions apiOpt, ArtifactRequest templateArtifactRequest, List<ArtifactRequest> artifactRequests, List<APIParameters> apiParms)
		{
			// Checks the passed options' token directly instead of calling ValidateLoginState: it
			// logs in whenever that token is blank, even if this client already holds one, and it
			// does not set the implicit-login flag.
			if (string.IsNullOrWhiteSpace(apiOpt.Token)) apiOpt.Token = Login();
			MassCreateResult retVal = new MassCreateResult();
			
			((DataManipulationProxy)this[SvcType.DataManipulation]).Use(
				delegate(IDataManipulation proxy)
				{
					retVal = proxy.MassCreateWithAPIParameters(apiOpt, templateArtifactRequest, artifactRequests, apiParms);
				}
				, EndpointUri
				, _schemeAndAuthType
				, String.Empty
				, String.Empty
				, false
				, _isUpgradeLogin
				);
			return retVal;
		}

		/// <summary>
		/// The mass-delete variants differ only in scope (listed IDs or all, objects or documents)
		/// and in the options type; each is a single proxy call.
		/// </summary>
		public ResultSet MassDelete(APIOptions apiOpt, MassDeleteOptions options, List<int> artifactIDs)
		{
			ValidateLoginState(apiOpt);
			ResultSet retVal = new ResultSet();

				((DataManipulationProxy)this[SvcType.DataManipulation]).Use(
					delegate(IDataManipulation proxy)
					{
						retVal = proxy.MassDelete(apiOpt, options, artifactIDs);
					}
					, EndpointUri
					, _schemeAndAuthType
					, String.Empty
					, String.Empty
					, false
					, _isUpgradeLogin
					);
			return retVal;
		}

		public ResultSet MassDeleteAllObjects(APIOptions apiOpt, MassDeleteOptions options)
		{
			ValidateLoginState(apiOpt);
			ResultSet retVal = new ResultSet();

				((DataManipulationProxy)this[SvcType.DataManipulation]).Use(
					delegate(IDataManipulation proxy)
					{
						retVal = proxy.MassDeleteAllObjects(apiOpt, options);
					}
					, EndpointUri
					, _schemeAndAuthType
					, String.Empty
					, String.Empty
					, false
					, _isUpgradeLogin
					);
			return retVal;
		}

		public ResultSet MassDeleteDocuments(APIOptions apiOpt, DocumentMassDeleteOptions options, List<int> artifactIdentifiers)
		{
			ValidateLoginState(apiOpt);
			ResultSet retVal = new ResultSet();

				((DataManipulationProxy)this[SvcType.DataManipulation]).Use(
					delegate(IDataManipulation proxy)
					{
						retVal = proxy.MassDeleteDocuments(apiOpt, options, artifactIdentifiers);
					}
					, EndpointUri
					, _schemeAndAuthType
					, String.Empty
					, String.Empty
					, false
					, _isUpgradeLogin
					);
					return retVal;
		}

		public ResultSet MassDeleteAllDocuments(APIOptions apiOpt, DocumentMassDeleteOptions options)
		{
			ValidateLoginState(apiOpt);
			ResultSet retVal = new ResultSet();

				((DataManipulationProxy)this[SvcType.DataManipulation]).Use(
				delegate(IDataManipulation proxy)
				{
					retVal = proxy.MassDeleteAllDocuments(apiOpt, options);
				}
				, EndpointUri
				, _schemeAndAuthType
				, String.Empty
				, String.Empty
				, false
				, _isUpgradeLogin
				);
			return retVal;
		}

		/// <summary>
		/// Reads the process state once, then builds a poller over a separate client with the same
		/// endpoint, auth type and settings, whose events reach this client's On* handlers. The
		/// long-running task starts only when that first state read succeeded. The returned result
		/// copies Success, ProcessID and Message from that first read, not from polling.
		/// </summary>
		public ProcessOperationResult MonitorProcessState(APIOptions apiOpt, Guid processID)
		{
			ValidateLoginState(apiOpt);

			ProcessInformation processInfo = GetProcessState(apiOpt, processID);

			IRSAPIClient clonedRSAPIClient = new RSAPIClient(EndpointUri, _authType, _rsapiClientSettings);
			// Assigns the field, not the property; if this client never read APIOptions the field
			// is null, and the clone creates its own options on first read.
			clonedRSAPIClient.APIOptions = this._apiOptions;

			ProcessPollerKernel processPoller = new ProcessPollerKernel(apiOpt, processID, clonedRSAPIClient);

			processPoller.ProcessCancelled += OnProcessCancelled;
			processPoller.ProcessComplete += OnProcessComplete;
			processPoller.ProcessCompleteWithError += OnProcessCompleteWithError;
			processPoller.ProcessFailure += OnProcessFailure;
			processPoller.ProcessProgress += OnProcessProgress;

			// The task is always created, but it is never started when the initial state read
			// failed.
			Task task = new Task(processPoller.RunPolling, TaskCreationOptions.LongRunning);
			if (processInfo.Success)
			{
				task.Start();
			}

			return new ProcessOperationResult { Success = processInfo.Success, ProcessID = processInfo.ProcessID, Message = processInfo.Message };
		}

		public ProcessInformation GetProcessState(APIOptions apiOpt, Guid processID)
		{
			ValidateLoginState(apiOpt);

			ProcessInformation retVal = new ProcessInformation();

				((DataManipulationProxy)this[SvcType.DataManipulation]).Use(
				delegate(IDataManipulation proxy)
				{
					retVal = proxy.GetProcessState(apiOpt, processID);
				}
				, EndpointUri
				, _schemeAndAuthType
				, String.Empty
				, String.Empty
				, false
				, _isUpgradeLogin
				);
			return retVal;
		}

		public ProcessOperationResult FlagProcessForCancellationAsync(APIOptions apiOpt, Guid processID)
		{
			ValidateLoginState(apiOpt);
			ProcessOperationResult retVal = new ProcessOperationResult();

				((DataManipulationProxy)this[SvcType.DataManipulation]).Use(
				delegate(IDataManipulation proxy)
				{
					retVal = proxy.FlagProcessForCancellationAsync(apiOpt, processID);
				}
				, EndpointUri
				, _schemeAndAuthType
				, String.Empty
				, String.Empty
				, false
				, _isUpgradeLogin
				);
			return retVal;
		}

		/// <summary>
		/// Defaults monitorProcess to true; the second login check in the overload does nothing
		/// once a token exists.
		/// </summary>
		public ProcessOperationResult CreateBatchesForBatchSetAsync(APIOptions apiOpt, int batchSetArtifactID)
		{
			ValidateLoginState(apiOpt);
			return CreateBatchesForBatchSetAsync(apiOpt, batchSetArtifactID, true);
		}

		/// <summary>
		/// Starts monitoring only when requested and the service reports success; the returned
		/// value is the batch-creation result, and monitoring results come only through the
		/// Process* events.
		/// </summary>
		public ProcessOperationResult CreateBatchesForBatchSetAsync(APIOptions apiOpt, int batchSetArtifactID, bool monitorProcess)
		{
			ValidateLoginState(apiOpt);
			ProcessOperationResult retVal = new ProcessOperationResult();

				((DataManipulationProxy)this[SvcType.DataManipulation]).Use(
				delegate(IDataManipulation proxy)
				{
					retVal = proxy.CreateBatchesForBatchSetAsync(apiOpt, batchSetArtifactID);
				}
				, EndpointUri
				, _schemeAndAuthType
				, String.Empty
				, String.Empty
				, false
				, _isUpgradeLogin
				);

			// monitor the process, if required
			if (monitorProcess && retVal.Success)
			{
				MonitorProcessState(apiOpt, retVal.ProcessID);
			}

			return retVal;
		}

		public ProcessOperationResult PurgeBatchesOfBatchSetAsync(APIOptions apiOpt, int batchSetArtifactID)
		{
			ValidateLoginState(apiOpt);
			return PurgeBatchesOfBatchSetAsync(apiOpt, batchSetArtifactID, true);
		}

		/// <summary>
		/// Fetches the serial license for the application GUID and password in one proxy call after
		/// the login check.
		/// </summary>
		public SerialLicense GetLicense(APIOptions apiOpt, Guid appGuid, string password)
		{
			ValidateLoginState(apiOpt);
			SerialLicense retVal = new SerialLicense();

			((DataManipulationProxy)this[SvcType.DataManipulation]).Use(
			delegate(IDataManipulation proxy)
			{
				retVal = proxy.GetLicense(apiOpt, appGuid, password);
			}
			, EndpointUri
			, _schemeAndAuthType
			, String.Empty
			, String.Empty
			, false
			, _isUpgradeLogin
			);
			return retVal;
		}

		/// <summary>
		/// Same as CreateBatchesForBatchSetAsync, but purges the batch set's batches; monitoring
		/// starts only when requested and the call succeeds.
		/// </summary>
		public ProcessOperationResult PurgeBatchesOfBatchSetAsync(APIOptions apiOpt, int batchSetArtifactID, bool monitorProcess)
		{
			ValidateLoginState(apiOpt);
			ProcessOperationResult retVal = new ProcessOperationResult();

				((DataManipulationProxy)this[SvcType.DataManipulation]).Use(
				delegate(IDataManipulation proxy)
				{
					retVal = proxy.PurgeBatchesOfBatchSetAsync(apiOpt, batchSetArtifactID);
				}
				, EndpointUri
				, _schemeAndAuthType
				, String.Empty
				, String.Empty
				, false
				, _isUpgradeLogin
				);

			// monitor the process, if required
			if (monitorProcess && retVal.Success)
			{
				MonitorProcessState(apiOpt, retVal.ProcessID);
			}

			return retVal;
		}

		/// <summary>
		/// Uploads the application file first, then installs it by its remote path. The FileInfo
		/// length is read outside any try, so a missing local file throws to the caller.
		/// Communication-level upload errors are rethrown; any other upload error, or a null remote
		/// path, becomes a failed result built from the message.
		/// </summary>
		public ProcessOperationResult InstallApplication(APIOptions apiOpt, AppInstallRequest appInstallRequest)
		{
			ValidateLoginState(apiOpt);
			_fileTransferFailureException = null;
			FileInfo appFileInfo = null;
			appFileInfo = new FileInfo(appInstallRequest.FullFilePath);

			UploadRequest uploadRequest = new UploadRequest(apiOpt);
			uploadRequest.Metadata.FileName = appInstallRequest.FullFilePath;
			uploadRequest.Metadata.FileSize = appFileInfo.Length;
			uploadRequest.Target.FieldName = "Relativity Native";

			string remoteAppFilePath = null;
			try
			{
				remoteAppFilePath = UploadApplication(uploadRequest);
			}
			catch (Exception ex)
			{
				// FaultException derives from CommunicationException and is excluded, so service
				// faults become error results, while dropped channels, other communication errors
				// and timeouts propagate.
				if (ex is System.ServiceModel.ChannelTerminatedException || ex is System.ServiceModel.CommunicationException && !(ex is System.ServiceModel.FaultException) || ex is System.TimeoutException)
				{
					throw;
				}
				return CreateProcessOperationErrorResult(string.Format(_DEFAULT_APPLICATION_UPLOAD_FAILED_FORMATTER, ex.Message));
			}

			// A null path with no exception thrown is reported using the exception recorded by the
			// failure handler, which was reset just before the upload.
			if (remoteAppFilePath == null)
			{
				return CreateProcessOperationErrorResult(string.Format(_DEFAULT_APPLICATION_UPLOAD_FAILED_FORMATTER, _fileTransferFailureException.Message));
			}

			// The remote path is written into the caller's request object before it is sent to the
			// install call.
			appInstallRequest.RemoteFilePath = remoteAppFilePath;

			ProcessOperationResult retVal = new ProcessOperationResult();

				((DataManipulationProxy)this[SvcType.DataManipulation]).Use(
				delegate(IDataManipulation proxy)
				{
					retVal = proxy.InstallApplication(apiOpt, appInstallRequest);
				}
					, EndpointUri
					, _schemeAndAuthType
					, String.Empty
					, String.Empty
					, false
					, _isUpgradeLogin
					);
			return retVal;
		}

		/// <summary>
		/// Uploads each file in list order and stores its remote path on the request. The first
		/// failure returns a response with Success false, the error message and one error result,
		/// and files already uploaded stay uploaded. Once every upload succeeds, all requests go to
		/// the service in a single call.
		/// </summary>
		public ResultSet PushResourceFiles(APIOptions apiOpt, List<ResourceFileRequest> rfPushRequests)
		{
			ValidateLoginState(apiOpt);
			ResultSet response = new ResultSet();
			response.Success = false;
			foreach (ResourceFileRequest currentItem in rfPushRequests)
			{
				_fileTransferFailureException = null;
				FileInfo appFileInfo = null;
				appFileInfo = new FileInfo(currentItem.FullFilePath);

				UploadRequest uploadRequest = new UploadRequest(apiOpt);
				uploadRequest.Metadata.FileName = currentItem.FullFilePath;
				uploadRequest.Metadata.FileSize = appFileInfo.Length;
				uploadRequest.Target.FieldName = "Relativity Native";
				uploadRequest.ArtifactTypeId = 30;

				string remoteAppFilePath = null;
				try
				{
					remoteAppFilePath = UploadApplication(uploadRequest);
				}
				catch (Exception ex)
				{
					// Unlike the install methods, this also rethrows
					// NoConnectionRetriesAvailableException instead of turning it into an error
					// result.
					if (ex is System.ServiceModel.ChannelTerminatedException || ex is System.ServiceModel.CommunicationException && !(ex is System.ServiceModel.FaultException) || ex is System.TimeoutException || ex is NoConnectionRetriesAvailableException)
					{
						throw;
					}
					response.Message = ex.Message;
					response.Results.Add(CreateErrorResult(string.Format(_DEFAULT_APPLICATION_UPLOAD_FAILED_FORMATTER, ex.Message)));
					return response;
				}

				if (remoteAppFilePath == null)
				{
					response.Message = "An unknown error occured durring upload.";
					response.Results.Add(CreateErrorResult(string.Format(_DEFAULT_APPLICATION_UPLOAD_FAILED_FORMATTER, _fileTransferFailureException.Message)));
					return response;
				}

				currentItem.RemoteFilePath = remoteAppFilePath;
			}

			ResultSet retVal = new ResultSet();

				((DataManipulationProxy)this[SvcType.DataManipulation]).Use(
				delegate(IDataManipulation proxy)
				{
					retVal = proxy.PushResourceFiles(apiOpt, rfPushRequests);
				}
					, EndpointUri
					, _schemeAndAuthType
					, String.Empty
					, String.Empty
					, false
					, _isUpgradeLogin
					);
			return retVal;
		}

		// Library applications
		public ResultSet InstallLibraryApplication(APIOptions apiOpt, AppInstallRequest appInstallRequest)
		{
			// Same upload-then-install sequence as InstallApplication, but upload failures return
			// a ResultSet with Success false, the message and one error result instead of a
			// ProcessOperationResult.
			ValidateLoginState(apiOpt);
			ResultSet response = new ResultSet();
			response.Success = false;

			_fileTransferFailureException = null;
			FileInfo appFileInfo = null;
			appFileInfo = new FileInfo(appInstallRequest.FullFilePath);

			UploadRequest uploadRequest = new UploadRequest(apiOpt);
			uploadRequest.Metadata.FileName = appInstallRequest.FullFilePath;
			uploadRequest.Metadata.FileSize = appFileInfo.Length;
			uploadRequest.Target.FieldName = "Relativity Native";

			string remoteAppFilePath = null;
			try
			{
				remoteAppFilePath = UploadApplication(uploadRequest);
			}
			catch (Exception ex)
			{
				if (ex is System.ServiceModel.ChannelTerminatedException || ex is System.ServiceModel.CommunicationException && !(ex is System.ServiceModel.FaultException) || ex is System.TimeoutException)
				{
					throw;
				}
				response.Message = ex.Message;
				response.Results.Add(CreateErrorResult(string.Format(_DEFAULT_APPLICATION_UPLOAD_FAILED_FORMATTER, ex.Message)));
				return response;
			}

			if (remoteAppFilePath == null)
			{
				response.Message = "An unknown error occured durring upload.";
				response.Results.Add(CreateErrorResult(string.Format(_DEFAULT_APPLICATION_UPLOAD_FAILED_FORMATTER, _fileTransferFailureException.Message)));
				return response;
			}

			appInstallRequest.RemoteFilePath = remoteAppFilePath;

			ResultSet retVal = new ResultSet();

				((DataManipulationProxy)this[SvcType.DataManipulation]).Use(
				delegate(IDataManipulation proxy)
				{
					retVal = proxy.InstallLibraryApplication(apiOpt, appInstallRequest);
				}
					, EndpointUri
					, _schemeAndAuthType
					, String.Empty
					, String.Empty
					, false
					, _isUpgradeLogin
					);
			return retVal;
		}

		/// <summary>
		/// The export call returns a file token in the response Message, which is then downloaded
		/// to DestinationPath. On success the export response itself is returned. A thrown error or
		/// a cancelled download, which yields a null response, turns the same response into a
		/// failure.
		/// </summary>
		public ResultSet ExportApplication(APIOptions apiOpt, AppExportRequest appExportRequest)
		{
			ValidateLoginState(apiOpt);
			ResultSet response = new ResultSet();
			response.Success = false;

			_fileTransferFailureException = null;

			FileRequest fileRequest = new FileRequest(apiOpt);
			DownloadResponse downResp = null;
			try
			{
				((DataManipulationProxy)this[SvcType.DataManipulation]).Use(
				delegate(IDataManipulation proxy)
				{
					response = proxy.ExportApplication(apiOpt, appExportRequest);
				}, EndpointUri, _schemeAndAuthType, String.Empty, String.Empty, false, _isUpgradeLogin);

				// The download depends on the export having put the file token in Message; an
				// export failure surfaces when this token is used.
				fileRequest.FileToken = response.Message;
				downResp = Download(fileRequest, appExportRequest.DestinationPath);
			}
			catch (Exception ex)
			{
				if (ex is System.ServiceModel.ChannelTerminatedException || ex is System.ServiceModel.CommunicationException && !(ex is System.ServiceModel.FaultException) || ex is System.TimeoutException || ex is NoConnectionRetriesAvailableException)
				{
					throw;
				}
				response.Success = false;
				response.Message = ex.Message;
				response.Results.Add(CreateErrorResult(string.Format(_DEFAULT_APPLICATION_DOWNLOAD_FAILED_FORMATTER, ex.Message)));
				return response;
			}

			if (downResp == null)
			{
				response.Success = false;
				response.Message = "An unknown error occurred during download.";
				// Falls back to the generic message when no transfer exception was recorded, as
				// happens when the download was cancelled.
				response.Results.Add(CreateErrorResult(string.Format(_DEFAULT_APPLICATION_DOWNLOAD_FAILED_FORMATTER, _fileTransferFailureException == null ? response.Message : _fileTransferFailureException.Message)));
				return response;
			}

			return response;
		}

		public event ProcessCancelEventHandler ProcessCancelled;
		public event ProcessFailureEventHandler ProcessFailure;
		public event ProcessProgressEventHandler ProcessProgress;
		public event ProcessCompleteEventHandler ProcessComplete;
		public event ProcessCompleteWithErrorEventHandler ProcessCompleteWithError;

		/// <summary>
		/// Recording the exception before raising Failure lets the Download overloads recognise it
		/// and skip raising Failure a second time.
		/// </summary>
		private void HandleFileTransferProxyFailure(FailureEventArgs e)
		{
			_fileTransferFailureException = e.Exception;
			if (Failure != null)
			{
				Failure(e);
			}
		}

		/// <summary>
		/// The login check sits inside the try, so a failed implicit login also raises Failure
		/// before being rethrown.
		/// </summary>
		public void Clear(FileRequest fileRequest)
		{
			try
			{
				ValidateLoginState(fileRequest);

					((FileTransferKernelProxy)this[SvcType.FileTransfer]).Use(
					delegate(IFileTransfer proxy)
					{
						proxy.ClearFile(fileRequest);
					}
					, EndpointUri
					, _schemeAndAuthType
					, String.Empty
					, String.Empty
					, false
					, _isUpgradeLogin
					);
				}
				catch (Exception ex)
				{
					HandleFileTransferProxyFailure(new FailureEventArgs(ex, fileRequest.Target));
					throw;
				}
		}

		public KeyValuePair<DownloadResponse, Stream> Download(FileRequest fileRequest)
		{
			try
			{
				ValidateLoginState(fileRequest);

				// The MemoryStream is handed back to the caller unclosed, rewound to its start.
				var outputStream = new MemoryStream();
				// A cancelled download returns nulls here and DownloadToStream has closed the
				// stream, so the method falls through to return a pair of nulls.
				KeyValuePair<DownloadResponse, Stream> returnValue = DownloadToStream(fileRequest, outputStream);
				if (returnValue.Key != null && returnValue.Value != null)
				{
					outputStream.Position = 0;
					return returnValue;
				}
			}
			catch (Exception ex)
			{
				// The exception that DownloadToStream recorded for this call is rethrown as is, so
				// Failure is not raised a second time.
				if (_fileTransferFailureException == ex)
				{
					throw _fileTransferFailureException;
				}
				HandleFileTransferProxyFailure(new FailureEventArgs(ex, fileRequest.Target));
				throw;
			}
			// Reached only when the transfer was cancelled.
			return new KeyValuePair<DownloadResponse, Stream>(null, null);
		}

		/// <summary>
		/// Returns the completed DownloadResponse, or null when cancelled; the output file has
		/// already been created or truncated by then, so a cancelled transfer leaves a partial
		/// file.
		/// </summary>
		public DownloadResponse Download(FileRequest fileRequest, string outputPath)
		{
			try
			{
				ValidateLoginState(fileRequest);

				// Create truncates an existing file, so no old trailing bytes remain. The stream is
				// closed on success and on failure.
				using (FileStream outputStream = File.Open(outputPath, FileMode.Create, FileAccess.Write))
				{
					KeyValuePair<DownloadResponse, Stream> returnValue = DownloadToStream(fileRequest, outputStream);
					if (returnValue.Key != null && returnValue.Value != null)
					{
						return returnValue.Key;
					}
				}
			}
			catch (Exception ex)
			{
				if (_fileTransferFailureException == ex)
				{
					throw _fileTransferFailureException;
				}
				HandleFileTransferProxyFailure(new FailureEventArgs(ex, fileRequest.Target));
				throw;
			}
			return null;
		}

		/// <summary>
		/// Uploads a local file in chunks of the size the server grants. Example: a 2500-byte file
		/// with ActualChunkSize 1000 sends 1000 and 1000 in the loop, then the 500-byte remainder,
		/// then CompleteUpload. When the granted size is at least the file length, one chunk of the
		/// whole file is sent. A cancel request skips CompleteUpload.
		/// </summary>
		public void Upload(UploadRequest uploadRequest)
			{
				FileStream inputStream = null;
				try
				{
				ValidateLoginState(uploadRequest);

				if (!uploadRequest.ChunkSize.HasValue)
				{
					// The requested chunk size defaults to the largest long; the server's
					// ActualChunkSize decides the real size.
					uploadRequest.ChunkSize = Int64.MaxValue;
				}
				inputStream = File.OpenRead(uploadRequest.Metadata.FileName);
				UploadSessionInfo sessionInfo = null;
				FileTransferKernelProxy proxy = ((FileTransferKernelProxy)this[SvcType.FileTransfer]);
				proxy.Use(
					delegate(IFileTransfer ftp)
					{
						sessionInfo = ftp.BeginUpload(uploadRequest);
					}
					, EndpointUri
					, _schemeAndAuthType
					, String.Empty
					, String.Empty
					, false
					, _isUpgradeLogin
					);
				string sessionID = sessionInfo.SessionId;
				long lenFile = inputStream.Length;
				long chunkSizeActual = sessionInfo.ActualChunkSize;
				// Remainder and count come from integer division before the adjustment below; 2500
				// and 1000 give a remainder of 500 and a count of 2.
				long lastPackageSize = lenFile % chunkSizeActual;
				long numChunks = Convert.ToInt64(Math.Floor((decimal)(lenFile / chunkSizeActual)));

				// An empty file lands here too: 0 >= 0 gives one zero-length chunk, and the Length
				// check below then skips the percentage division by zero.
				if (chunkSizeActual >= lenFile)
				{
					chunkSizeActual = lenFile;
					lastPackageSize = 0;
					numChunks = 1;
				}

				long totalBytesTransferred = 0;
				int oldcomplete = 0;
				ProgressEventArgs pevent = new ProgressEventArgs(0, uploadRequest.Target, 0);

				// Each full chunk is read into a fresh buffer and sent in its own Use call, so
				// chunks reach the server in file order.
				for (long i = 0; i <= numChunks - 1; i++)
				{
					byte[] chunk = new byte[chunkSizeActual];
					inputStream.Read(chunk, 0, Convert.ToInt32(chunkSizeActual));

					proxy.Use(
						delegate(IFileTransfer ftp)
						{
							ftp.UploadChunk(sessionID, chunk);
						}
						, EndpointUri
						, _schemeAndAuthType
						, String.Empty
						, String.Empty
						, false
						, _isUpgradeLogin
						);
					if (chunk.Length != 0)
					{
						totalBytesTransferred += chunk.Length;
						// Integer percentage; after the first 1000 bytes of 2500 it is 40, and
						// Progress is raised only when that value changes.
						int complete = (int)Math.Floor((decimal)((totalBytesTransferred * 100) / lenFile));

						if (complete != oldcomplete)
						{
							if (pevent == null)
							{
								pevent = new ProgressEventArgs(complete, uploadRequest.Target, totalBytesTransferred / 1024);
							}
							else
							{
								pevent.PercentComplete = complete;
								pevent.KBytesTransferred = totalBytesTransferred / 1024;
							}
							if (Progress != null)
							{
								Progress.Invoke(pevent);
							}
							oldcomplete = complete;
						}

						// The same ProgressEventArgs object is passed to every Progress handler,
						// so a handler sets CancelTransfer on it to stop the upload; this is
						// checked only after full chunks, not after the remainder.
						if (pevent.CancelTransfer)
						{
							inputStream.Close();
							proxy.Use(
								delegate(IFileTransfer ftp)
								{
									ftp.CancelUpload(sessionID);
								}
								, EndpointUri
								, _schemeAndAuthType
								, String.Empty
								, String.Empty
								, false
								, _isUpgradeLogin
								);
							if (Cancel != null)
							{
								Cancel.Invoke(new CancelEventArgs(uploadRequest.Target));
							}
							return;
						}
					}
				}

				// The remainder chunk raises Progress but does not update oldcomplete or check for
				// cancellation.
				if (lastPackageSize > 0)
				{
					byte[] chunk = new byte[lastPackageSize];
					inputStream.Read(chunk, 0, Convert.ToInt32(lastPackageSize));

					proxy.Use(
					delegate(IFileTransfer ftp)
					{
						ftp.UploadChunk(sessionID, chunk);
					}
					, EndpointUri
					, _schemeAndAuthType
					, String.Empty
					, String.Empty
					, false
					, _isUpgradeLogin
					);

					if (chunk.Length != 0)
					{
						totalBytesTransferred += chunk.Length;
						int complete = (int)Math.Floor((decimal)((totalBytesTransferred * 100) / lenFile));

						if (complete != oldcomplete)
						{
							if (pevent == null)
							{
								pevent = new ProgressEventArgs(complete, uploadRequest.Target, totalBytesTransferred / 1024);
							}
							else
							{
								pevent.PercentComplete = complete;
								pevent.KBytesTransferred = totalBytesTransferred / 1024;
							}
							if (Progress != null)
							{
								Progress.Invoke(pevent);
							}
						}
					}
				}

				// Completing the session passes the upload request again, unlike the document and
				// application helpers, which complete by session ID only.
				proxy.Use(
				delegate(IFileTransfer ftp)
				{
					ftp.CompleteUpload(sessionID, uploadRequest);
				}
				, EndpointUri
				, _schemeAndAuthType
				, String.Empty
				, String.Empty
				, false
				, _isUpgradeLogin
				);

				inputStream.Close();
				if (UploadComplete != null)
				{
					UploadComplete(new UploadCompleteEventArgs(uploadRequest.Target));
				}
			}
				catch (Exception ex)
				{
					// The input stream is closed before Failure is raised and the exception is
					// rethrown.
					if (inputStream != null)
					{
						inputStream.Close();
					}
					HandleFileTransferProxyFailure(new FailureEventArgs(ex, uploadRequest.Target));
					throw;
				}
		}

		/// <summary>
		/// Logs in through the request object if needed, then asks the file-transfer service for a
		/// download URL.
		/// </summary>
		public DownloadURLResponse GetFileFieldDownloadURL(DownloadURLRequest downloadUrlRequest)
		{
			ValidateLoginState(downloadUrlRequest);

			DownloadURLResponse retVal = new DownloadURLResponse();

			((FileTransferKernelProxy)this[SvcType.FileTransfer]).Use(
					delegate(IFileTransfer proxy)
					{
						retVal = proxy.GetFileFieldDownloadURL(downloadUrlRequest);
					}
						, EndpointUri
						, _schemeAndAuthType
						, String.Empty
						, String.Empty
						, false
						, _isUpgradeLogin
						);

			return retVal;
		}

		public event CancelEventHandler Cancel;
		public event DownloadCompleteEventHandler DownloadComplete;
		public event FailureEventHandler Failure;
		public event ProgressEventHandler Progress;
		public event UploadCompleteEventHandler UploadComplete;

		/// <summary>
		/// length defaults to 0 and is passed to the service unchanged.
		/// </summary>
		public QueryResult Query(APIOptions apiOpt, Query queryObject, int length = 0)
		{
			ValidateLoginState(apiOpt);
			QueryResult retVal = null;

				((SetExecutorProxy)this[SvcType.SetExecutor]).Use(
					delegate(ISetExecutor proxy)
					{
						retVal = proxy.Query(apiOpt, queryObject, length);
					}
					, EndpointUri
					, _schemeAndAuthType
					, String.Empty
					, String.Empty
					, false
					, _isUpgradeLogin
					);
					return retVal;
		}


		/// <summary>
		/// Continues an earlier query through its query token, starting at start and returning up
		/// to length items.
		/// </summary>
		public QueryResult QuerySubset(APIOptions apiOpt, string queryToken, int start, int length)
		{
			ValidateLoginState(apiOpt);
			QueryResult retVal = null;
			
			((SetExecutorProxy)this[SvcType.SetExecutor]).Use(
					delegate(ISetExecutor proxy)
					{
						retVal = proxy.QuerySubset(apiOpt, queryToken, start, length);
					}
					, EndpointUri
					, _schemeAndAuthType
					, String.Empty
					, String.Empty
					, false
					, _isUpgradeLogin
					);

			return retVal;
		}

		/// <summary>
		/// Sends all commands in one call; transType is passed unchanged to the service.
		/// </summary>
		public ExecuteBatchResultSet ExecuteBatch(APIOptions apiOpt, List<Command> commands, TransactionType transType)
		{
			ValidateLoginState(apiOpt);
			ExecuteBatchResultSet retVal = new ExecuteBatchResultSet();

			((SetExecutorProxy)this[SvcType.SetExecutor]).Use(
				delegate(ISetExecutor proxy)
				{
					retVal = proxy.ExecuteBatch(apiOpt, commands, transType);
				}
					, EndpointUri
					, _schemeAndAuthType
					, String.Empty
					, String.Empty
					, false
					, _isUpgradeLogin
					);
			return retVal;
		}

		/// <summary>
		/// Runs the script with inputs, which ConvertToScriptInputList can build from
		/// GetRelativityScriptInputs results.
		/// </summary>
		public RelativityScriptResult ExecuteRelativityScript(APIOptions apiOpt, int scriptArtifactID, List<RelativityScriptInput> inputs)
		{
			ValidateLoginState(apiOpt);
			RelativityScriptResult scriptResult = new RelativityScriptResult();

			((SetExecutorProxy)this[SvcType.SetExecutor]).Use(
				delegate(ISetExecutor proxy)
				{
					scriptResult = proxy.ExecuteRelativityScript(apiOpt, scriptArtifactID, inputs);
				}
					, EndpointUri
					, _schemeAndAuthType
					, String.Empty
					, String.Empty
					, false
					, _isUpgradeLogin
					);
			return scriptResult;
		}

		public List<RelativityScriptInputDetails> GetRelativityScriptInputs(APIOptions apiOpt, int scriptArtifactID)
		{
			ValidateLoginState(apiOpt);
			List<RelativityScriptInputDetails> scriptResult = new List<RelativityScriptInputDetails>();

			((SetExecutorProxy)this[SvcType.SetExecutor]).Use(
				delegate(ISetExecutor proxy)
				{
					scriptResult = proxy.GetRelativityScriptInputs(apiOpt, scriptArtifactID);
				}
					, EndpointUri
					, _schemeAndAuthType
					, String.Empty
					, String.Empty
					, false
					, _isUpgradeLogin
					);
			return scriptResult;
		}

		/// <summary>
		/// Each poller handler forwards its event with this client as sender. When that particular
		/// event has no handler, it asks StopPollingIfNoListener, which stops the poller only if
		/// none of the five Process* events has a handler. Example: with only ProcessComplete
		/// handled, a progress event is dropped and polling continues.
		/// </summary>
		private void OnProcessCancelled(object sender, ProcessCancelEventArgs eventArgs)
		{
			if (ProcessCancelled != null)
			{
				ProcessCancelled(this, eventArgs);
			}
			else
			{
				StopPollingIfNoListener(sender);
			}
		}

		private void OnProcessFailure(object sender, ProcessFailureEventArgs eventArgs)
		{
			if (ProcessFailure != null)
			{
				ProcessFailure(this, eventArgs);
			}
			else
			{
				StopPollingIfNoListener(sender);
			}
		}

		private void OnProcessProgress(object sender, ProcessProgressEventArgs eventArgs)
		{
			if (ProcessProgress != null)
			{
				ProcessProgress(this, eventArgs);
			}
			else
			{
				StopPollingIfNoListener(sender);
			}
		}

		private void OnProcessComplete(object sender, ProcessCompleteEventArgs eventArgs)
		{
			if (ProcessComplete != null)
			{
				ProcessComplete(this, eventArgs);
			}
			else
			{
				StopPollingIfNoListener(sender);
			}
		}

		private void OnProcessCompleteWithError(object sender, ProcessCompleteWithErrorEventArgs eventArgs)
		{
			if (ProcessCompleteWithError != null)
			{
				ProcessCompleteWithError(this, eventArgs);
			}
			else
			{
				StopPollingIfNoListener(sender);
			}
		}

		/// <summary>
		/// Stops the poller only when every Process* event lacks a handler and the sender is a
		/// ProcessPollerKernel.
		/// </summary>
		private void StopPollingIfNoListener(object sender)
		{
			if (this.ProcessCancelled == null &&
				this.ProcessFailure == null &&
				this.ProcessProgress == null &&
				this.ProcessComplete == null &&
				this.ProcessCompleteWithError == null)
			{
				ProcessPollerKernel processPoller = sender as ProcessPollerKernel;
				if (processPoller != null)
				{
					processPoller.StopPolling = true;
				}
			}
		}

		/// <summary>
		/// Opens a download session whose info gives the chunk count, chunk size and total size,
		/// fetches chunks by index and writes them to outputStream in order, then completes the
		/// session. Cancellation through the shared ProgressEventArgs closes the caller's stream
		/// and returns a pair of nulls. Any exception is recorded, Failure is raised, and the
		/// exception is rethrown.
		/// </summary>
		private KeyValuePair<DownloadResponse, Stream> DownloadToStream(FileRequest fileRequest, Stream outputStream)
		{
			try
			{

				DownloadResponse downResp;
				if (!fileRequest.ChunkSize.HasValue)
				{
					fileRequest.ChunkSize = Int64.MaxValue;
				}
				DownloadSessionInfo sessionInfo = null;
				FileTransferKernelProxy proxy = ((FileTransferKernelProxy)this[SvcType.FileTransfer]);
				proxy.Use(
					delegate(IFileTransfer ftp)
					{
						sessionInfo = ftp.BeginDownload(fileRequest);
					}
					, EndpointUri
					, _schemeAndAuthType
					, String.Empty
					, String.Empty
					, false
					, _isUpgradeLogin
					);

				long totalBytesTransferred = 0;
				int oldcomplete = 0;
				ProgressEventArgs pevent = new ProgressEventArgs(0, fileRequest.Target, 0);

				for (int i = 0; i <= sessionInfo.ChunkCount - 1; i++)
				{
					byte[] chunk = null;
					proxy.Use(
						delegate(IFileTransfer ftp)
						{
							chunk = ftp.DownloadChunk(sessionInfo.SessionId, i, sessionInfo.ActualChunkSize);
						}
						, EndpointUri
						, _schemeAndAuthType
						, String.Empty
						, String.Empty
						, false
						, _isUpgradeLogin
						);
					// Chunks are written as they arrive, so a failure partway leaves the earlier
					// chunks in the stream.
					outputStream.Write(chunk, 0, chunk.Length);

					if (chunk.Length != 0)
					{
						totalBytesTransferred += chunk.Length;
						// The percentage is relative to the server's TotalFileSize, not to the
						// bytes requested.
						int complete = (int)Math.Floor((decimal)((totalBytesTransferred * 100) / sessionInfo.TotalFileSize));

						if (complete != oldcomplete)
						{
							if (pevent == null)
							{
								pevent = new ProgressEventArgs(complete, fileRequest.Target, totalBytesTransferred / 1024);
							}
							else
							{
								pevent.PercentComplete = complete;
								pevent.KBytesTransferred = totalBytesTransferred / 1024;
							}
							if (Progress != null)
							{
								Progress.Invoke(pevent);
							}
							oldcomplete = complete;
						}

						if (pevent.CancelTransfer)
						{
							outputStream.Close();
							proxy.Use(
								delegate(IFileTransfer ftp)
								{
									ftp.CancelDownload(sessionInfo.SessionId);
								}
								, EndpointUri
								, _schemeAndAuthType
								, String.Empty
								, String.Empty
								, false
								, _isUpgradeLogin
								);
							if (Cancel != null)
							{
								Cancel.Invoke(new CancelEventArgs(fileRequest.Target));
							}
							return new KeyValuePair<DownloadResponse, Stream>(null, null);
						}
					}
				}

				downResp = null;
				proxy.Use(
					delegate(IFileTransfer ftp)
					{
						downResp = ftp.CompleteDownload(sessionInfo.SessionId);
					}
					, EndpointUri
					, _schemeAndAuthType
					, String.Empty
					, String.Empty
					, false
					, _isUpgradeLogin
					);

				if (DownloadComplete != null)
				{
					DownloadComplete(new DownloadCompleteEventArgs(fileRequest.Target));
				}
				// The stream is returned unrewound; the memory overload resets its position.
				return new KeyValuePair<DownloadResponse, Stream>(downResp, outputStream);
			}
			catch (Exception ex)
			{
				HandleFileTransferProxyFailure(new FailureEventArgs(ex, fileRequest.Target));
				throw;
			}
		}

		/// <summary>
		/// Modifies and returns the set it receives: document results are appended after the
		/// existing results, then Success is recomputed from the full list.
		/// </summary>
		private ResultSet MergeResultListWithResultSetAndUpdateSuccess(ResultSet nonDocumentCreateResults, IEnumerable<Result> documentCreateResults)
		{
			ResultSet resultSet = nonDocumentCreateResults;

			// merge the document results into the nondocuments to produce a result set
			resultSet.Results.AddRange(documentCreateResults);

			resultSet.UpdateSuccessFromResults();

			return resultSet;
		}

		/// <summary>
		/// Needs exactly one "Relativity Native File Location" field, matched case-insensitively;
		/// when it is missing the result is an error and nothing is uploaded, and more than one
		/// match makes SingleOrDefault throw. The native file is uploaded, five file-detail fields
		/// and the execution source are set, and the request is created alone and checked.
		/// </summary>
		private Result PerformDocumentCreation(APIOptions apiOpt, ArtifactRequest documentCreateRequest)
		{
			var nativeFileLoc = documentCreateRequest.Fields.SingleOrDefault((f) => f.Name != null && f.Name.Equals("Relativity Native File Location", StringComparison.CurrentCultureIgnoreCase));

			if (nativeFileLoc == null)
			{
				return CreateErrorResult(string.Format(_DEFAULT_DOCUMENT_FIELD_MISSING_FORMATTER, "Relativity Native File Location"));
			}

			_fileTransferFailureException = null;

			FileInfo fileInfo = null;

			try
			{
				// A null field value makes ToString throw inside the try, so it becomes an error
				// result like a malformed path.
				fileInfo = new FileInfo(nativeFileLoc.Value.ToString());
			}
			catch (Exception ex)
			{
				return CreateErrorResult(string.Format(_DEFAULT_FILE_INFO_FORMATTER, "Relativity Native File Location", ex.Message));
			}

			var uploadRequest = new UploadRequest(apiOpt);

			uploadRequest.Metadata.FileName = nativeFileLoc.Value.ToString();
			uploadRequest.Metadata.FileSize = fileInfo.Length;
			uploadRequest.Target.FieldName = "Relativity Native";

			Tuple<string, string> fileRemoteProperties = null;
			try
			{
				fileRemoteProperties = UploadDocument(uploadRequest);
			}
			catch (Exception ex)
			{
				// Only communication-level exceptions escape; any other upload error becomes this
				// document's error Result so the other requests continue.
				if (ex is System.ServiceModel.ChannelTerminatedException || ex is System.ServiceModel.CommunicationException && !(ex is System.ServiceModel.FaultException) || ex is System.TimeoutException)
				{
					throw;
				}
				return CreateErrorResult(string.Format(_DEFAULT_DOCUMENT_NATIVE_UPLOAD_FAILED_FORMATTER, ex.Message));
			}

			// Unlike the native-location lookup, these field names are matched with case-sensitive
			// Equals.
			var fileLengthField = documentCreateRequest.Fields.SingleOrDefault((f) => f.Name != null && f.Name.Equals(_DEFAULT_FILE_LENGTH_FIELD_NAME));

			if (fileLengthField == null)
			{
				// The long file length is narrowed to int for the field value.
				documentCreateRequest.Fields.Add(new Field(_DEFAULT_FILE_LENGTH_FIELD_NAME, (int)(fileInfo.Length)));
			}
			else
			{
				fileLengthField.Value = (int)(fileInfo.Length);
			}

			var fullFilePathField = documentCreateRequest.Fields.SingleOrDefault((f) => f.Name != null && f.Name.Equals(_DEFAULT_FULL_FILE_PATH_FIELD_NAME));

			if (fullFilePathField == null)
			{
				documentCreateRequest.Fields.Add(new Field(_DEFAULT_FULL_FILE_PATH_FIELD_NAME, nativeFileLoc.Value.ToString()));
			}
			else
			{
				fullFilePathField.Value = nativeFileLoc.Value.ToString();
			}

			var remoteFilePathField = documentCreateRequest.Fields.SingleOrDefault((f) => f.Name != null && f.Name.Equals(_DEFAULT_REMOTE_FILE_PATH_FIELD_NAME));

			if (remoteFilePathField == null)
			{
				documentCreateRequest.Fields.Add(new Field(_DEFAULT_REMOTE_FILE_PATH_FIELD_NAME, fileRemoteProperties.Item1));
			}
			else
			{
				remoteFilePathField.Value = fileRemoteProperties.Item1;
			}

			var remoteFileRepoField = documentCreateRequest.Fields.SingleOrDefault((f) => f.Name != null && f.Name.Equals(_DEFAULT_REMOTE_FILE_REPO_FIELD_NAME));

			if (remoteFileRepoField == null)
			{
				documentCreateRequest.Fields.Add(new Field(_DEFAULT_REMOTE_FILE_REPO_FIELD_NAME, fileRemoteProperties.Item2));
			}
			else
			{
				remoteFileRepoField.Value = fileRemoteProperties.Item2;
			}

			var simpleFileNameField = documentCreateRequest.Fields.SingleOrDefault((f) => f.Name != null && f.Name.Equals(_DEFAULT_SIMPLE_FILE_NAME_FIELD_NAME));

			if (simpleFileNameField == null)
			{
				documentCreateRequest.Fields.Add(new Field(_DEFAULT_SIMPLE_FILE_NAME_FIELD_NAME, fileInfo.Name));
			}
			else
			{
				simpleFileNameField.Value = fileInfo.Name;
			}

			var executionSourceField = documentCreateRequest.Fields.SingleOrDefault(f => f.Name != null && f.Name.Equals(_EXECUTION_SOURCE_FIELD_NAME));

			// Keeps a caller-supplied _REST value and otherwise forces _RSAPI.
			if (executionSourceField == null) documentCreateRequest.Fields.Add(new Field(_EXECUTION_SOURCE_FIELD_NAME, _RSAPI));
			else if (!executionSourceField.Value.Equals(_REST)) executionSourceField.Value = _RSAPI;
			
			var artifactReqList = new List<ArtifactRequest>(new [] { documentCreateRequest });

			ResultSet retVal = new ResultSet();

				((DataManipulationProxy)this[SvcType.DataManipulation]).Use(
				delegate(IDataManipulation proxy)
				{
					retVal = proxy.Create(apiOpt, artifactReqList);
				}
					, EndpointUri
					, _schemeAndAuthType
					, String.Empty
					, String.Empty
					, false
					, _isUpgradeLogin
					);

			// The Create response becomes a single Result: the service's own when exactly one
			// comes back, otherwise a failure carrying a warning.
			return ValidateDocumentCreationResultSet(retVal, documentCreateRequest);
		}

		/// <summary>
		/// The default result is a failure whose MetaDataArtifact carries the request's fields, so
		/// the caller can see what was sent. When exactly one result comes back it is returned
		/// unchanged.
		/// </summary>
		private Result ValidateDocumentCreationResultSet(ResultSet resultSet, ArtifactRequest documentCreateRequest)
		{
			var validatedResult = new Result
			{
				Success = false,
				MetaDataArtifact = new Artifact { Fields = documentCreateRequest.Fields }
			};

			if (resultSet == null)
			{
				validatedResult.Message = _DOCUMENT_CREATION_FAILED_NULL_RESULT_SET;
			}
			else if (resultSet.Results == null)
			{
				validatedResult.Message = _DOCUMENT_CREATION_FAILED_NULL_RESULT;
			}
			else if (resultSet.Results.Count != 1)
			{
				validatedResult.Message = string.Format(_DOCUMENT_CREATION_FAILED_INVALID_RESULTS, resultSet.Results.Count);
			}
			else
			{
				validatedResult = resultSet.Results.First();
			}

			return validatedResult;
		}

		private ProcessOperationResult CreateProcessOperationErrorResult(string message)
		{
			return new ProcessOperationResult()
			{
				Message = message,
				Success = false
			};
		}

		private Result CreateErrorResult(string message)
		{
			return new Result()
			{
				Message = message,
				Success = false
			};
		}

		/// <summary>
		/// Same chunk arithmetic and Progress reporting as Upload, but it uses the document upload
		/// session, has no cancellation check, and returns the server's remote file name. A target
		/// workspace of -1 sets isEDDSApplication before the session starts.
		/// </summary>
		private string UploadApplication(UploadRequest uploadRequest)
		{
			FileStream inputStream = null;
			try
			{
				if (uploadRequest.Target.WorkspaceId == -1)
				{
					uploadRequest.isEDDSApplication = true;
				}

				if (!uploadRequest.ChunkSize.HasValue)
				{
					uploadRequest.ChunkSize = Int64.MaxValue;
				}
				inputStream = File.OpenRead(uploadRequest.Metadata.FileName);
				UploadSessionInfo sessionInfo = null;
				FileTransferKernelProxy proxy = ((FileTransferKernelProxy)this[SvcType.FileTransfer]);

				proxy.Use(
					delegate(IFileTransfer ftp)
					{
						sessionInfo = ftp.BeginDocumentUpload(uploadRequest);
					}
					, EndpointUri
					, _schemeAndAuthType
					, String.Empty
					, String.Empty
					, false
					, _isUpgradeLogin
					);

				string sessionID = sessionInfo.SessionId;
				long lenFile = inputStream.Length;
				long chunkSizeActual = sessionInfo.ActualChunkSize;
				long lastPackageSize = lenFile % chunkSizeActual;
				long numChunks = Convert.ToInt64(Math.Floor((decimal)(lenFile / chunkSizeActual)));

				// A file no larger than the granted chunk size is sent as one chunk with no
				// remainder, as in Upload.
				if (chunkSizeActual >= lenFile)
				{
					chunkSizeActual = lenFile;
					lastPackageSize = 0;
					numChunks = 1;
				}

				long totalBytesTransferred = 0;
				int oldcomplete = 0;
				ProgressEventArgs pevent = new ProgressEventArgs(0, uploadRequest.Target, 0);

				for (long i = 0; i <= numChunks - 1; i++)
				{
					byte[] chunk = new byte[chunkSizeActual];
					inputStream.Read(chunk, 0, Convert.ToInt32(chunkSizeActual));
					proxy.Use(
						delegate(IFileTransfer ftp)
						{
							ftp.UploadChunk(sessionID, chunk);
						}
						, EndpointUri
						, _schemeAndAuthType
						, String.Empty
						, String.Empty
						, false
						, _isUpgradeLogin
						);
					if (chunk.Length != 0)
					{
						totalBytesTransferred += chunk.Length;
						int complete = (int)Math.Floor((decimal)((totalBytesTransferred * 100) / lenFile));

						if (complete != oldcomplete)
						{
							if (pevent == null)
							{
								pevent = new ProgressEventArgs(complete, uploadRequest.Target, totalBytesTransferred / 1024);
							}
							else
							{
								pevent.PercentComplete = complete;
								pevent.KBytesTransferred = totalBytesTransferred / 1024;
							}
							if (Progress != null)
							{
								Progress.Invoke(pevent);
							}
							oldcomplete = complete;
						}
					}
				}

				if (lastPackageSize > 0)
				{
					byte[] chunk = new byte[lastPackageSize];
					inputStream.Read(chunk, 0, Convert.ToInt32(lastPackageSize));
					proxy.Use(
						delegate(IFileTransfer ftp)
						{
							ftp.UploadChunk(sessionID, chunk);
						}
						, EndpointUri
						, _schemeAndAuthType
						, String.Empty
						, String.Empty
						, false
						, _isUpgradeLogin
						);
					if (chunk.Length != 0)
					{
						totalBytesTransferred += chunk.Length;
						int complete = (int)Math.Floor((decimal)((totalBytesTransferred * 100) / lenFile));

						if (complete != oldcomplete)
						{
							if (pevent == null)
							{
								pevent = new ProgressEventArgs(complete, uploadRequest.Target, totalBytesTransferred / 1024);
							}
							else
							{
								pevent.PercentComplete = complete;
								pevent.KBytesTransferred = totalBytesTransferred / 1024;
							}
							if (Progress != null)
							{
								Progress.Invoke(pevent);
							}
						}
					}
				}

				proxy.Use(
					delegate(IFileTransfer ftp)
					{
						ftp.CompleteDocumentUpload(sessionID);
					}
					, EndpointUri
					, _schemeAndAuthType
					, String.Empty
					, String.Empty
					, false
					, _isUpgradeLogin
					);

				inputStream.Close();
				if (UploadComplete != null)
				{
					UploadComplete(new UploadCompleteEventArgs(uploadRequest.Target));
				}
				// The remote name comes from the session info returned when the upload began, not
				// from the completion call.
				return sessionInfo.RemoteFullFileName;
			}
			catch (Exception ex)
			{
				if (inputStream != null)
				{
					inputStream.Close();
				}
				HandleFileTransferProxyFailure(new FailureEventArgs(ex, uploadRequest.Target));
				throw;
			}
		}

		/// <summary>
		/// Same upload sequence as UploadApplication without the workspace flag; it returns the
		/// remote file name and remote repository, which PerformDocumentCreation stores in the
		/// remote path and repository fields.
		/// </summary>
		private Tuple<string, string> UploadDocument(UploadRequest uploadRequest)
		{
			FileStream inputStream = null;
			try
			{
				if (!uploadRequest.ChunkSize.HasValue)
				{
					uploadRequest.ChunkSize = Int64.MaxValue;
				}
				inputStream = File.OpenRead(uploadRequest.Metadata.FileName);
				UploadSessionInfo sessionInfo = null;
				FileTransferKernelProxy proxy = ((FileTransferKernelProxy)this[SvcType.FileTransfer]);

				proxy.Use(
					delegate(IFileTransfer ftp)
					{
						sessionInfo = ftp.BeginDocumentUpload(uploadRequest);
					}
					, EndpointUri
					, _schemeAndAuthType
					, String.Empty
					, String.Empty
					, false
					, _isUpgradeLogin
					);

				string sessionID = sessionInfo.SessionId;
				long lenFile = inputStream.Length;
				long chunkSizeActual = sessionInfo.ActualChunkSize;
				long lastPackageSize = lenFile % chunkSizeActual;
				long numChunks = Convert.ToInt64(Math.Floor((decimal)(lenFile / chunkSizeActual)));

				if (chunkSizeActual >= lenFile)
				{
					chunkSizeActual = lenFile;
					lastPackageSize = 0;
					numChunks = 1;
				}

				long totalBytesTransferred = 0;
				int oldcomplete = 0;
				ProgressEventArgs pevent = new ProgressEventArgs(0, uploadRequest.Target, 0);

				for (long i = 0; i <= numChunks - 1; i++)
				{
					byte[] chunk = new byte[chunkSizeActual];
					inputStream.Read(chunk, 0, Convert.ToInt32(chunkSizeActual));
					proxy.Use(
						delegate(IFileTransfer ftp)
						{
							ftp.UploadChunk(sessionID, chunk);
						}
						, EndpointUri
						, _schemeAndAuthType
						, String.Empty
						, String.Empty
						, false
						, _isUpgradeLogin
						);
					if (chunk.Length != 0)
					{
						totalBytesTransferred += chunk.Length;
						int complete = (int)Math.Floor((decimal)((totalBytesTransferred * 100) / lenFile));

						if (complete != oldcomplete)
						{
							if (pevent == null)
							{
								pevent = new ProgressEventArgs(complete, uploadRequest.Target, totalBytesTransferred / 1024);
							}
							else
							{
								pevent.PercentComplete = complete;
								pevent.KBytesTransferred = totalBytesTransferred / 1024;
							}
							if (Progress != null)
							{
								Progress.Invoke(pevent);
							}
							oldcomplete = complete;
						}
					}
				}

				if (lastPackageSize > 0)
				{
					byte[] chunk = new byte[lastPackageSize];
					inputStream.Read(chunk, 0, Convert.ToInt32(lastPackageSize));
					proxy.Use(
						delegate(IFileTransfer ftp)
						{
							ftp.UploadChunk(sessionID, chunk);
						}
						, EndpointUri
						, _schemeAndAuthType
						, String.Empty
						, String.Empty
						, false
						, _isUpgradeLogin
						);
					if (chunk.Length != 0)
					{
						totalBytesTransferred += chunk.Length;
						int complete = (int)Math.Floor((decimal)((totalBytesTransferred * 100) / lenFile));

						if (complete != oldcomplete)
						{
							if (pevent == null)
							{
								pevent = new ProgressEventArgs(complete, uploadRequest.Target, totalBytesTransferred / 1024);
							}
							else
							{
								pevent.PercentComplete = complete;
								pevent.KBytesTransferred = totalBytesTransferred / 1024;
							}
							if (Progress != null)
							{
								Progress.Invoke(pevent);
							}
						}
					}
				}

				proxy.Use(
					delegate(IFileTransfer ftp)
					{
						ftp.CompleteDocumentUpload(sessionID);
					}
					, EndpointUri
					, _schemeAndAuthType
					, String.Empty
					, String.Empty
					, false
					, _isUpgradeLogin
					);
				
				inputStream.Close();
				if (UploadComplete != null)
				{
					UploadComplete(new UploadCompleteEventArgs(uploadRequest.Target));
				}
				// Item1 is the remote full file name and Item2 the remote repository, in the order
				// PerformDocumentCreation reads them.
				return new Tuple<string, string>(sessionInfo.RemoteFullFileName, sessionInfo.RemoteRepository);
			}
			catch (Exception ex)
			{
				if (inputStream != null)
				{
					inputStream.Close();
				}
				HandleFileTransferProxyFailure(new FailureEventArgs(ex, uploadRequest.Target));
				throw;
			}
		}

		#region IWorkspaceManager Implementation

		/// <summary>
		/// These workspace methods take no APIOptions, so the login check uses this client's own
		/// options and the resulting token is copied onto the proxy before every call.
		/// </summary>
		ProcessOperationResult IWorkspaceManager.CreateAsync(int templateWorkspaceID, DTOs.Workspace createDTO)
		{
			ValidateLoginState(this.APIOptions);
			WorkspaceManagerProxy proxyClient  = ((WorkspaceManagerProxy)this[SvcType.WorkspaceManager]);
			// The token is copied on each call, so a new token from a later login reaches the
			// cached proxy.
			proxyClient.AuthenticationToken = this.APIOptions.Token;

			ProcessOperationResult response = null;
			proxyClient.Use(
				delegate(IWorkspaceManager proxy)
				{
					response = proxy.CreateAsync(templateWorkspaceID, createDTO);
				}, EndpointUri, _schemeAndAuthType, String.Empty, String.Empty, false, _isUpgradeLogin);

			return response;
		}

		/// <summary>
		/// Same login-and-token sequence as CreateAsync, then the update DTOs are sent in one call.
		/// </summary>
		DTOs.WriteResultSet<DTOs.Workspace> IWorkspaceManager.Update(System.Collections.Generic.List<DTOs.Workspace> updateDTOs)
		{
			ValidateLoginState(this.APIOptions);
			WorkspaceManagerProxy proxyClient = ((WorkspaceManagerProxy)this[SvcType.WorkspaceManager]);
			proxyClient.AuthenticationToken = this.APIOptions.Token;

			DTOs.WriteResultSet<DTOs.Workspace> result = null;
			proxyClient.Use(
				delegate(IWorkspaceManager proxy)
				{
					result = proxy.Update(updateDTOs);
				}, EndpointUri, _schemeAndAuthType, String.Empty, String.Empty, false, _isUpgradeLogin);

			return result;
		}

		/// <summary>
		/// Same login-and-token sequence as CreateAsync, then the delete DTOs are sent in one call.
		/// </summary>
		DTOs.WriteResultSet<DTOs.Workspace> IWorkspaceManager.Delete(System.Collections.Generic.List<DTOs.Workspace> deleteDTOs)
		{
			ValidateLoginState(this.APIOptions);
			WorkspaceManagerProxy proxyClient  = ((WorkspaceManagerProxy)this[SvcType.WorkspaceManager]);
			proxyClient.AuthenticationToken = this.APIOptions.Token;

			DTOs.WriteResultSet<DTOs.Workspace> response = null;
			proxyClient.Use(
				delegate(IWorkspaceManager proxy)
				{
					response = proxy.Delete(deleteDTOs);
				}, EndpointUri, _schemeAndAuthType, String.Empty, String.Empty, false, _isUpgradeLogin);

			return response;
		}

		#endregion
	}
	#endregion //Support Classes
}
