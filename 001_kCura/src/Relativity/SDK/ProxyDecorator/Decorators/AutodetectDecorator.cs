/*
 * Wraps an IRSAPIClient by trying, at construction, each scheme and authentication pair in the
 * given order until one candidate client validates its endpoint. It then forwards every interface
 * call to that kept client. The constructor rebuilds the endpoint URI for each scheme and skips
 * NetPipe unless the host is this machine. It disposes each candidate that fails and gathers one
 * combined message per scheme, and throws NoValidEndpointException if no candidate validates. The
 * kept client's file-transfer and service-failure events are re-raised from this object at once.
 * Process events are attached only through the internal WireUp and UnWire methods, which also call
 * same-named non-public methods on the inner client by reflection, as BatchSetAsync does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using kCura.Relativity.Client;
using kCura.Relativity.Client.Repositories;
using Relativity.SDK.Services.Interfaces;
using System.Reflection;
using System.Net;

namespace Relativity.SDK.ProxyDecorator.Decorators
{
    internal class AutodetectDecorator : IRSAPIClient
    {
        /// <summary>
        /// Factory used both for every candidate tried in the constructor and for the lazy build in
        /// Inner when no client has been set.
        /// </summary>
        private readonly Func<Uri, AuthenticationType, RSAPIClientSettings, IRSAPIClient> _buildRSAPIClient;
        private readonly Uri _endpointUri;
        /// <summary>
        /// Written once per pair tried, so after construction it holds the authentication of the
        /// pair that validated. If every pair fails, it holds the last pair's authentication.
        /// </summary>
        private readonly AuthenticationType _authType;
        private readonly RSAPIClientSettings _rsapiClientSettings;
        /// <summary>
        /// Holds the current client. During construction it is replaced by each candidate in turn;
        /// after a successful construction it is the validated client.
        /// </summary>
        private IRSAPIClient _inner;

        /// <summary>
        /// These two names are compared only in IsLocalIpAddress's fallback, when DNS lookups
        /// throw.
        /// </summary>
        private const string LOCALHOST = "localhost";
        private const string LOCALHOST_IP = "127.0.0.1";
        private const string NO_VALID_ENDPOINTS = "There were no valid endpoints found.";
        private const string NET_PIPE_FOR_REMOTE_ERROR = "A Net.Pipe endpoint was specified for a remote server.  Net.Pipe may only be used when the client and server are on the same machine.";

        /// <summary>
        /// Each of these is raised only by re-raising the same event from Inner. The first one and
        /// the five file-transfer events are attached in the constructor; the five Process events
        /// are attached only by the WireUpAutoDetect methods.
        /// </summary>
        public event RSAPIClientServiceOperationFailedHandler RSAPIClientServiceOperationFailed;
        public event CancelEventHandler Cancel;
        public event DownloadCompleteEventHandler DownloadComplete;
        public event FailureEventHandler Failure;
        public event ProgressEventHandler Progress;
        public event UploadCompleteEventHandler UploadComplete;
        public event ProcessCancelEventHandler ProcessCancelled;
        public event ProcessFailureEventHandler ProcessFailure;
        public event ProcessProgressEventHandler ProcessProgress;
        public event ProcessCompleteEventHandler ProcessComplete;
        public event ProcessCompleteWithErrorEventHandler ProcessCompleteWithError;

        /// <summary>
        /// Both accessors act on the kept client, so a set changes that client's settings, not the
        /// fields detection started from.
        /// </summary>
        public AuthenticationType AuthType
        {
            get { return Inner.AuthType; }
            set { Inner.AuthType = value; }
        }

        public Uri EndpointUri
        {
            get { return Inner.EndpointUri; }
            set { Inner.EndpointUri = value; }
        }

        public APIOptions APIOptions
        {
            get { return Inner.APIOptions; }
            set { Inner.APIOptions = value; }
        }

        public OperationResult ValidateEndpoint()
        {
            return Inner.ValidateEndpoint();
        }

        public List<RelativityScriptInput> ConvertToScriptInputList(List<RelativityScriptInputDetails> inputDetails)
        {
            return Inner.ConvertToScriptInputList(inputDetails);
        }

        public string Login()
        {
            return Inner.Login();
        }

        public string TokenLogin(string sessionToken)
        {
            return Inner.TokenLogin(sessionToken);
        }

        public ReadResult GenerateRelativityAuthenticationToken(APIOptions apiOpt)
        {
            return Inner.GenerateRelativityAuthenticationToken(apiOpt);
        }

        public ReadResult GetAuthenticationToken(APIOptions apiOpt, string onBehalfOfUserName)
        {
            return Inner.GetAuthenticationToken(apiOpt, onBehalfOfUserName);
        }

        public void Logout(APIOptions apiOpt)
        {
            Inner.Logout(apiOpt);
        }

        public string LoginWithCredentials(string username, string password)
        {
            return Inner.LoginWithCredentials(username, password);
        }

        public ResultSet Create(APIOptions apiOpt, List<ArtifactRequest> artifactRequests)
        {
            return Inner.Create(apiOpt, artifactRequests);
        }

        public ReadResultSet Read(APIOptions apiOpt, List<ArtifactRequest> artifactRequests)
        {
            return Inner.Read(apiOpt, artifactRequests);
        }

        public ResultSet Update(APIOptions apiOpt, List<ArtifactRequest> artifactRequests)
        {
            return Inner.Update(apiOpt, artifactRequests);
        }

        public ResultSet Delete(APIOptions apiOpt, List<ArtifactRequest> artifactRequests)
        {
            return Inner.Delete(apiOpt, artifactRequests);
        }

        public MassEditResult MassEdit(
            APIOptions apiOpt,
            ArtifactRequest templateArtifactRequest,
            List<int> artifactIDs)
        {
            return Inner.MassEdit(apiOpt, templateArtifactRequest, artifactIDs);
        }

        public MassCreateResult MassCreate(
            APIOptions apiOpt,
            ArtifactRequest templateArtifactRequest,
            List<ArtifactRequest> artifactRequests)
        {
            return Inner.MassCreate(apiOpt, templateArtifactRequest, artifactRequests);
        }

        public MassCreateResult MassCreateWithDetails(
            APIOptions apiOpt,
            ArtifactRequest templateArtifactRequest,
            List<ArtifactRequest> artifactRequests)
        {
            return Inner.MassCreateWithDetails(apiOpt, templateArtifactRequest, artifactRequests);
        }

        public MassCreateResult MassCreateWithAPIParameters(
            APIOptions apiOpt,
            ArtifactRequest templateArtifactRequest,
            List<ArtifactRequest> artifactRequests,
            List<APIParameters> apiParms)
        {
            return Inner.MassCreateWithAPIParameters(apiOpt, templateArtifactRequest, artifactRequests, apiParms);
        }

        public ResultSet MassDelete(APIOptions apiOpt, MassDeleteOptions options, List<int> artifactIDs)
        {
            return Inner.MassDelete(apiOpt, options, artifactIDs);
        }

        public ResultSet MassDeleteAllObjects(APIOptions apiOpt, MassDeleteOptions options)
        {
            return Inner.MassDeleteAllObjects(apiOpt, options);
        }

        public ResultSet MassDeleteDocuments(APIOptions apiOpt, DocumentMassDeleteOptions options, List<int> artifactIDs)
        {
            return Inner.MassDeleteDocuments(apiOpt, options, artifactIDs);
        }

        public ResultSet MassDeleteAllDocuments(APIOptions apiOpt, DocumentMassDeleteOptions options)
        {
            return Inner.MassDeleteAllDocuments(apiOpt, options);
        }

        public ProcessInformation GetProcessState(APIOptions apiOpt, Guid processID)
        {
            return Inner.GetProcessState(apiOpt, processID);
        }

        public ProcessOperationResult FlagProcessForCancellationAsync(APIOptions apiOpt, Guid processID)
        {
            return Inner.FlagProcessForCancellationAsync(apiOpt, processID);
        }

        public ProcessOperationResult MonitorProcessState(APIOptions apiOpt, Guid processID)
        {
            return Inner.MonitorProcessState(apiOpt, processID);
        }

        public ProcessOperationResult CreateBatchesForBatchSetAsync(APIOptions apiOpt, int batchSetArtifactID)
        {
            return Inner.CreateBatchesForBatchSetAsync(apiOpt, batchSetArtifactID);
        }

        public ProcessOperationResult PurgeBatchesOfBatchSetAsync(APIOptions apiOpt, int batchSetArtifactID)
        {
            return Inner.PurgeBatchesOfBatchSetAsync(apiOpt, batchSetArtifactID);
        }

        public SerialLicense GetLicense(
            APIOptions apiOpt,
            Guid appGuid,
            string password)
        {
            return Inner.GetLicense(apiOpt, appGuid, password);
        }

        public ProcessOperationResult InstallApplication(
            APIOptions apiOpt,
            AppInstallRequest appInstallRequest)
        {
            return Inner.InstallApplication(apiOpt, appInstallRequest);
        }

        public ResultSet InstallLibraryApplication(
            APIOptions apiOpt,
            AppInstallRequest appInstallRequest)
        {
            return Inner.InstallLibraryApplication(apiOpt, appInstallRequest);
        }

        public ResultSet ExportApplication(
            APIOptions apiOpt,
            AppExportRequest appExportRequest)
        {
            return Inner.ExportApplication(apiOpt, appExportRequest);
        }

        public ResultSet PushResourceFiles(APIOptions apiOpt, List<ResourceFileRequest> rfPushRequests)
        {
            return Inner.PushResourceFiles(apiOpt, rfPushRequests);
        }

        public void Clear(FileRequest fileRequest)
        {
            Inner.Clear(fileRequest);
        }

        public KeyValuePair<DownloadResponse, System.IO.Stream> Download(FileRequest fileRequest)
        {
            // The call is made through IFileTransferService rather than IRSAPIClient, with the
            // same file request passed on unchanged.
            return ((IFileTransferService)Inner).Download(fileRequest);
        }

        public DownloadResponse Download(FileRequest fileRequest, string outputPath)
        {
            return ((IFileTransferService)Inner).Download(fileRequest, outputPath);
        }

        public void Upload(UploadRequest uploadRequest)
        {
            Inner.Upload(uploadRequest);
        }

        public DownloadURLResponse GetFileFieldDownloadURL(
            DownloadURLRequest downloadUrlRequest)
        {
            return Inner.GetFileFieldDownloadURL(downloadUrlRequest);
        }

        public QueryResult Query(APIOptions apiOpt, Query queryObject, int length)
        {
            // The call is made through ISetExecutor rather than IRSAPIClient, with the arguments
            // passed on unchanged.
            return ((ISetExecutor)Inner).Query(apiOpt, queryObject, length);
        }

        public QueryResult QuerySubset(APIOptions apiOpt, string queryToken, int start, int length)
        {
            return Inner.QuerySubset(apiOpt, queryToken, start, length);
        }

        public ExecuteBatchResultSet ExecuteBatch(APIOptions apiOpt, List<Command> commands, TransactionType transType)
        {
            return Inner.ExecuteBatch(apiOpt, commands, transType);
        }

        public RelativityScriptResult ExecuteRelativityScript(APIOptions apiOpt, int scriptArtifactID, List<RelativityScriptInput> inputs)
        {
            return Inner.ExecuteRelativityScript(apiOpt, scriptArtifactID, inputs);
        }

        public List<RelativityScriptInputDetails> GetRelativityScriptInputs(APIOptions apiOpt, int scriptArtifactID)
        {
            return Inner.GetRelativityScriptInputs(apiOpt, scriptArtifactID);
        }

        public Dictionary<AdminChoice, int> GetAdminChoiceTypes(APIOptions apiOpt)
        {
            return Inner.GetAdminChoiceTypes(apiOpt);
        }

        /// <summary>
        /// Disposes the validated Inner. Candidates that failed detection were disposed then.
        /// </summary>
        public void Dispose()
        {
            Inner.Dispose();
        }

        /// <summary>
        /// Used by every forwarding member. If no client has been set, the getter builds one from
        /// the original endpoint, the current _authType and the settings, and keeps it for later
        /// calls.
        /// </summary>
        protected IRSAPIClient Inner
        {
            get
            {
                _inner = _inner ?? _buildRSAPIClient(_endpointUri, _authType, _rsapiClientSettings);
                return _inner;
            }
            private set { _inner = value; }
        }

        /// <summary>
        /// Provides access to repositories for accessing and modifying objects in Relativity.
        /// </summary>
        public RepositoryGroup Repositories { get { return new RepositoryGroup(this); } }


        /// <summary>
        /// Chains to the full constructor with null client settings, which are then passed to every
        /// client the factory builds.
        /// </summary>
        internal AutodetectDecorator(
            Func<Uri, AuthenticationType, RSAPIClientSettings, IRSAPIClient> buildRSAPIClient,
            Uri endpointUri,
            List<KeyValuePair<Scheme, AuthenticationType>> schemeAndAuthentications) :
            this(buildRSAPIClient, endpointUri, schemeAndAuthentications, null)
        {
        }

        /// <summary>
        /// Tries the pairs in list order and stops at the first client whose ValidateEndpoint
        /// succeeds. The pair that succeeds decides both the scheme and the authentication used
        /// from then on.
        /// </summary>
        internal AutodetectDecorator(
            Func<Uri, AuthenticationType, RSAPIClientSettings, IRSAPIClient> buildRSAPIClient,
            Uri endpointUri,
            List<KeyValuePair<Scheme, AuthenticationType>> schemeAndAuthentications,
            RSAPIClientSettings rsapiClientSettings)
        {
            _buildRSAPIClient = buildRSAPIClient;
            _endpointUri = endpointUri;
            _rsapiClientSettings = rsapiClientSettings;

            // Collects one combined failure text per scheme, because the same scheme can appear
            // with several authentication types.
            var endpointExceptions = new Dictionary<Scheme, string>();

            var workingClientFound = false;
            string remainingUrl = _endpointUri.Host + _endpointUri.PathAndQuery;

            foreach (var keyValuePair in schemeAndAuthentications)
            {
                _authType = keyValuePair.Value;

                // A NetPipe pair for a host that is not this machine is recorded as a failure
                // without building a client.
                if (keyValuePair.Key == Scheme.NetPipe && !IsLocalIpAddress(_endpointUri.Host))
                {
                    AddEndpointExceptions(keyValuePair.Key, keyValuePair.Value, NET_PIPE_FOR_REMOTE_ERROR, endpointExceptions);
                    continue;
                }

                // {0} is the Scheme value's string form and {1} is host plus path and query. Each
                // attempt replaces Inner; a candidate that fails is disposed first.
                Inner = _buildRSAPIClient(new Uri(string.Format("{0}://{1}", keyValuePair.Key, remainingUrl)), _authType, _rsapiClientSettings);
                var operationResult = Inner.ValidateEndpoint();
                // Reaching this break is the only way to set workingClientFound. A failed
                // ValidateEndpoint does not throw here; its Message is recorded instead.
                if (operationResult.Success)
                {
                    workingClientFound = true;
                    break;
                }

                // The disposed candidate stays in _inner until the next attempt replaces it.
                Inner.Dispose();
                AddEndpointExceptions(keyValuePair.Key, keyValuePair.Value, operationResult.Message, endpointExceptions);
            }

            if (!workingClientFound)
            {
                // _authType is still null only when no pair was tried, that is, when the list is
                // empty. A new IntegratedAuthCredentials is then passed so the exception always
                // carries an authentication type.
                if (_authType == null)
                {
                    _authType = new IntegratedAuthCredentials();
                }
                throw new NoValidEndpointException(NO_VALID_ENDPOINTS, endpointExceptions, _authType);
            }

            // Runs only after a successful validation, so events are attached to the kept client
            // and never to a discarded candidate.
            WireUpEvents();
        }

        /// <summary>
        /// Appends to the scheme's existing text rather than overwriting it. For example, with Http
        /// failing under types A and B with messages m1 and m2, the stored text becomes
        /// "Authentication Type: A - m1); Authentication Type: B - m2)".
        /// </summary>
        private void AddEndpointExceptions(Scheme scheme, AuthenticationType authType, string errorMessage, Dictionary<Scheme, string> endpointExceptions)
        {
            var existingMessage = string.Empty;
            if (endpointExceptions.TryGetValue(scheme, out existingMessage))
            {
                // Removing the entry before adding it again is what lets Add take the same key
                // without throwing on a duplicate.
                endpointExceptions.Remove(scheme);
                endpointExceptions.Add(scheme, string.Format("{0}; Authentication Type: {1} - {2})", existingMessage, authType.ToString(), errorMessage));
            }
            else
            {
                endpointExceptions.Add(scheme, string.Format("Authentication Type: {0} - {1})", authType.ToString(), errorMessage));
            }
        }

        /// <summary>
        /// Returns true when the host resolves to a loopback address or to any address of this
        /// machine. If a lookup throws, it falls back to comparing the host's name.
        /// </summary>
        private bool IsLocalIpAddress(string host)
        {
            var result = false;

            try
            {
                var resolvedIPAddresses = Dns.GetHostAddresses(host);
                var hostIPAddresses = Dns.GetHostAddresses(Dns.GetHostName());

                // A single matching address is enough, so the loop stops at the first loopback
                // address or address of this machine.
                foreach (var ipAddress in resolvedIPAddresses)
                    if (IPAddress.IsLoopback(ipAddress) || hostIPAddresses.Contains(ipAddress))
                    {
                        result = true;
                        break;
                    }
            }
            catch
            {
                //Hostname may not be resolvable by DNS during VM provisioning
                if (host.Equals(LOCALHOST, StringComparison.CurrentCultureIgnoreCase) ||
                    host.Equals(LOCALHOST_IP) ||
                    host.Equals(Environment.MachineName, StringComparison.CurrentCultureIgnoreCase) ||
                    host.Equals(Dns.GetHostEntry(Environment.MachineName).HostName, StringComparison.CurrentCultureIgnoreCase))
                    result = true;
            }

            // Stays false when DNS succeeds but no address matches; the name fallback is used only
            // when a lookup throws.
            return result;
        }

        /// <summary>
        /// Attaches only the file-transfer and service-failure events; the process events are left
        /// to the internal WireUp methods.
        /// </summary>
        private void WireUpEvents()
        {
            WireUpInnerFileTransferEvents();
            WireUpServiceOperationEvents();
        }

        /// <summary>
        /// Each handler re-raises the matching event of this decorator with the same event
        /// arguments.
        /// </summary>
        private void WireUpInnerFileTransferEvents()
        {
            Inner.UploadComplete += HandleFileTransferProxyUploadComplete;
            Inner.Progress += HandleFileTransferProxyProgress;
            Inner.Failure += HandleFileTransferProxyFailure;
            Inner.DownloadComplete += HandleFileTransferProxyDownloadComplete;
            Inner.Cancel += HandleFileTransferProxyCancel;
        }

        /// <summary>
        /// Static, so it is filled once from the runtime type of the first Inner that asks for it.
        /// Every later instance reuses that list, whatever its own inner type is.
        /// </summary>
        private static MethodInfo[] _decoratorMethodInfos = null;

        /// <summary>
        /// Finds a non-public instance method of Inner whose name matches without regard to case,
        /// and invokes it with no arguments.
        /// </summary>
        private void WireUpReflectedProcessEvent(string methodOnRetryDecorator)
        {
            var wireUpMethodInfo = DecoratorMethodInfos.FirstOrDefault(x => x.Name.Equals(methodOnRetryDecorator, StringComparison.CurrentCultureIgnoreCase));
            wireUpMethodInfo.Invoke(Inner, null);
        }

        /// <summary>
        /// Holds only non-public instance methods, so public methods of the inner type cannot be
        /// found through it.
        /// </summary>
        private MethodInfo[] DecoratorMethodInfos
        {
            get
            {
                if (_decoratorMethodInfos == null)
                {
                    _decoratorMethodInfos = Inner.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic);
                    return _decoratorMethodInfos;
                }
                return _decoratorMethodInfos;
            }
        }

        /// <summary>
        /// Each WireUp method attaches this decorator's handler to Inner's event and then calls the
        /// inner's matching "WireUpRetry..." method. Each UnWire method detaches the handler and
        /// then calls the matching "UnWireRetry..." method, so attach and detach are kept in step
        /// on both objects.
        /// </summary>
        internal void WireUpAutoDetectProcessCompleteEvent()
        {
            Inner.ProcessComplete += OnProcessComplete;
            WireUpReflectedProcessEvent("WireUpRetryProcessCompleteEvent");
        }

        internal void WireUpAutoDetectProcessCompleteWithErrorEvent()
        {
            Inner.ProcessCompleteWithError += OnProcessCompleteWithError;
            WireUpReflectedProcessEvent("WireUpRetryProcessCompleteWithErrorEvent");
        }

        internal void WireUpAutoDetectProcessProgressEvent()
        {
            Inner.ProcessProgress += OnProcessProgress;
            WireUpReflectedProcessEvent("WireUpRetryProcessProgressEvent");
        }

        internal void WireUpAutoDetectProcessFailureEvent()
        {
            Inner.ProcessFailure += OnProcessFailure;
            WireUpReflectedProcessEvent("WireUpRetryProcessFailureEvent");
        }

        internal void WireUpAutoDetectProcessCancelledEvent()
        {
            Inner.ProcessCancelled += OnProcessCancelled;
            WireUpReflectedProcessEvent("WireUpRetryProcessCancelledEvent");
        }

        /// <summary>
        /// Uses the same reflection helper as wiring; only the method name passed differs.
        /// </summary>
        internal void UnWireAutoDetectProcessCompleteEvent()
        {
            Inner.ProcessComplete -= OnProcessComplete;
            WireUpReflectedProcessEvent("UnWireRetryProcessCompleteEvent");
        }

        internal void UnWireAutoDetectProcessCompleteWithErrorEvent()
        {
            Inner.ProcessCompleteWithError -= OnProcessCompleteWithError;
            WireUpReflectedProcessEvent("UnWireRetryProcessCompleteWithErrorEvent");
        }

        internal void UnWireAutoDetectProcessProgressEvent()
        {
            Inner.ProcessProgress -= OnProcessProgress;
            WireUpReflectedProcessEvent("UnWireRetryProcessProgressEvent");
        }

        internal void UnWireAutoDetectProcessFailureEvent()
        {
            Inner.ProcessFailure -= OnProcessFailure;
            WireUpReflectedProcessEvent("UnWireRetryProcessFailureEvent");
        }

        internal void UnWireAutoDetectProcessCancelledEvent()
        {
            Inner.ProcessCancelled -= OnProcessCancelled;
            WireUpReflectedProcessEvent("UnWireRetryProcessCancelledEvent");
        }

        /// <summary>
        /// Kept separate from the file-transfer wiring because this event's handler takes a sender
        /// as well as arguments, and the sender is passed on.
        /// </summary>
        private void WireUpServiceOperationEvents()
        {
            Inner.RSAPIClientServiceOperationFailed += HandleRSAPIClientServiceOperationFailed;
        }

        /// <summary>
        /// Each On-handler passes on Inner's sender unchanged, so subscribers see the inner client
        /// as the sender rather than this decorator. Nothing is raised when no one has subscribed.
        /// </summary>
        private void OnProcessCancelled(object sender, ProcessCancelEventArgs eventArgs)
        {
            if (ProcessCancelled != null)
            {
                ProcessCancelled(sender, eventArgs);
            }
        }

        private void OnProcessFailure(object sender, ProcessFailureEventArgs eventArgs)
        {
            if (ProcessFailure != null)
            {
                ProcessFailure(sender, eventArgs);
            }
        }

        private void OnProcessProgress(object sender, ProcessProgressEventArgs eventArgs)
        {
            if (ProcessProgress != null)
            {
                ProcessProgress(sender, eventArgs);
            }
        }

        private void OnProcessComplete(object sender, ProcessCompleteEventArgs eventArgs)
        {
            if (ProcessComplete != null)
            {
                ProcessComplete(sender, eventArgs);
            }
        }

        private void OnProcessCompleteWithError(object sender, ProcessCompleteWithErrorEventArgs eventArgs)
        {
            if (ProcessCompleteWithError != null)
            {
                ProcessCompleteWithError(sender, eventArgs);
            }
        }

        /// <summary>
        /// File-transfer events carry only their arguments, so these handlers pass on just the
        /// arguments.
        /// </summary>
        private void HandleFileTransferProxyCancel(CancelEventArgs e)
        {
            if (Cancel != null)
            {
                Cancel(e);
            }
        }

        private void HandleFileTransferProxyDownloadComplete(DownloadCompleteEventArgs e)
        {
            if (DownloadComplete != null)
            {
                DownloadComplete(e);
            }
        }

        private void HandleFileTransferProxyFailure(FailureEventArgs e)
        {
            if (Failure != null)
            {
                Failure(e);
            }
        }

        private void HandleFileTransferProxyProgress(ProgressEventArgs e)
        {
            if (Progress != null)
            {
                Progress(e);
            }
        }

        private void HandleFileTransferProxyUploadComplete(UploadCompleteEventArgs e)
        {
            if (UploadComplete != null)
            {
                UploadComplete(e);
            }
        }

        /// <summary>
        /// Passes the inner client's sender on unchanged, so subscribers see that client and not
        /// this decorator.
        /// </summary>
        private void HandleRSAPIClientServiceOperationFailed(object sender, ServiceOperationFailedEventArgs e)
        {
            if (RSAPIClientServiceOperationFailed != null)
            {
                RSAPIClientServiceOperationFailed(sender, e);
            }
        }

        /// <summary>
        /// Uses reflection to find and call the internal BatchSetAsync method on the Retry Decorator.
        /// Reflection Exceptions are handled as per the inner exception thrown by the reflected method.
        /// </summary>
        internal ProcessOperationResult BatchSetAsync(
            APIOptions apiOpt,
            int batchSetArtifactID,
            bool monitorProcess,
            string methodName)
        {
            // The method is looked up by name alone without regard to case, and invoked with four
            // arguments in the order apiOpt, batchSetArtifactID, monitorProcess, methodName.
            var batchSetAsyncMethodInfo = DecoratorMethodInfos.Where(
                x => x.Name.Equals("BatchSetAsync", StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();
            try
            {
                return (ProcessOperationResult)batchSetAsyncMethodInfo.Invoke(Inner, new object[] { apiOpt, batchSetArtifactID, monitorProcess, methodName });
            }
            catch (Exception e)
            {
                // MethodInfo.Invoke wraps exceptions thrown by the target in
                // TargetInvocationException. Throwing the inner one gives callers the target's own
                // exception; any other exception is rethrown as is.
                if (e is TargetInvocationException)
                {
                    throw e.InnerException;
                }
                throw;
            }
        }
    }
}
