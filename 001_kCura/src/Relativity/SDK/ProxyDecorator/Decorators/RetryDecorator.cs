/*
 * Wraps an IRSAPIClient so that every forwarded call runs through WrapInRetryLogic, except
 * ValidateEndpoint and the property accessors. WrapInRetryLogic retries on WCF communication
 * failures and timeouts. The inner client is built lazily by the injected factory the first time
 * Inner is read. Any exception marks that client for rebuilding, so the next attempt, or the next
 * call, replaces it with a fresh one. The Inner setter disposes the old client and re-attaches
 * event forwarding, so subscribers on this decorator keep receiving file transfer, service failure
 * and subscribed process events across rebuilds. Application and device identifiers stored here
 * are copied into each rebuilt client by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using kCura.Relativity.Client;
using kCura.Relativity.Client.Repositories;
using System.Reflection;
using System.ServiceModel;
using Relativity.SDK.Services.Interfaces;

namespace Relativity.SDK.ProxyDecorator.Decorators
{
    internal class RetryDecorator : IRSAPIClient
    {
        /// <summary>
        /// Factory used both for the first lazy build and for every rebuild. It always receives the
        /// three values captured below, never values later assigned through AuthType or
        /// EndpointUri.
        /// </summary>
        private readonly Func<Uri, AuthenticationType, RSAPIClientSettings, IRSAPIClient> _buildRSAPIClient;
        private readonly Uri _endpointUri;
        private readonly AuthenticationType _authType;
        private readonly RSAPIClientSettings _rsapiClientSettings;
        /// <summary>
        /// Number of retries after the first attempt. The default of 1 gives two attempts per call;
        /// 0 gives a single attempt.
        /// </summary>
        private readonly int _retryLimit;

        /// <summary>
        /// Set by any failed attempt, retryable or not, and cleared when the next attempt starts
        /// rebuilding. A non-retryable failure therefore still makes the following call run on a
        /// fresh client.
        /// </summary>
        private bool _rebuildClient = false;
        /// <summary>
        /// Current client, null until Inner is first read. Read it through Inner so that the lazy
        /// build and event wiring happen.
        /// </summary>
        private IRSAPIClient _inner;

        /// <summary>
        /// Held here and copied into each rebuilt client through SetStringInInner, but only when
        /// the value is not null or whitespace.
        /// </summary>
        private string _applicationId;
        private string _deviceId;

        #region Events

        /// <summary>
        /// Each event on this decorator is raised only by the forwarding handlers further down,
        /// with the arguments the inner client supplied.
        /// </summary>
        public event RSAPIClientServiceOperationFailedHandler RSAPIClientServiceOperationFailed;

        public event CancelEventHandler Cancel;

        public event DownloadCompleteEventHandler DownloadComplete;

        public event FailureEventHandler Failure;

        public event ProgressEventHandler Progress;

        public event UploadCompleteEventHandler UploadComplete;

        /// <summary>
        /// Process events are forwarded only while the matching WireUpRetry method has attached the
        /// handler to the current inner client.
        /// </summary>
        public event ProcessCancelEventHandler ProcessCancelled;
        public event ProcessFailureEventHandler ProcessFailure;
        public event ProcessProgressEventHandler ProcessProgress;
        public event ProcessCompleteEventHandler ProcessComplete;
        public event ProcessCompleteWithErrorEventHandler ProcessCompleteWithError;

        #endregion

        #region IRSAPIClient Members

        /// <summary>
        /// Reads and writes go straight to the current client without retry. A rebuild uses the
        /// constructor's values, so a value set here lasts only until the next rebuild.
        /// </summary>
        public AuthenticationType AuthType
        {
            get { return this.Inner.AuthType; }
            set { this.Inner.AuthType = value; }
        }

        /// <summary>
        /// Same as AuthType: not retried, and replaced by the constructor's endpoint whenever the
        /// client is rebuilt.
        /// </summary>
        public Uri EndpointUri
        {
            get { return this.Inner.EndpointUri; }
            set { this.Inner.EndpointUri = value; }
        }

        /// <summary>
        /// Passed through without retry. A rebuilt client gets whatever options the factory gives
        /// it.
        /// </summary>
        public APIOptions APIOptions
        {
            get { return this.Inner.APIOptions; }
            set { this.Inner.APIOptions = value; }
        }

        /// <summary>
        /// Not wrapped, so a failure here propagates at once and does not mark the client for
        /// rebuilding.
        /// </summary>
        public OperationResult ValidateEndpoint()
        {
            return this.Inner.ValidateEndpoint();
        }

        public List<RelativityScriptInput> ConvertToScriptInputList(List<RelativityScriptInputDetails> inputDetails)
        {
            return this.WrapInRetryLogic(() => this.Inner.ConvertToScriptInputList(inputDetails));
        }

        public string Login()
        {
            return this.WrapInRetryLogic(() => this.Inner.Login());
        }

        public string TokenLogin(string sessionToken)
        {
            return this.WrapInRetryLogic(() => this.Inner.TokenLogin(sessionToken));
        }

        public ReadResult GenerateRelativityAuthenticationToken(APIOptions apiOpt)
        {
            return this.WrapInRetryLogic(() => this.Inner.GenerateRelativityAuthenticationToken(apiOpt));
        }

        public ReadResult GetAuthenticationToken(APIOptions apiOpt, string onBehalfOfUserName)
        {
            return this.WrapInRetryLogic(() => this.Inner.GetAuthenticationToken(apiOpt, onBehalfOfUserName));
        }

        /// <summary>
        /// Void operations return a throwaway object so they fit the Func&lt;T&gt; that
        /// WrapInRetryLogic needs; the object is discarded.
        /// </summary>
        public void Logout(APIOptions apiOpt)
        {
            this.WrapInRetryLogic(() =>
            {
                this.Inner.Logout(apiOpt);
                return new object();
            });
        }

        public string LoginWithCredentials(string username, string password)
        {
            return this.WrapInRetryLogic(() => this.Inner.LoginWithCredentials(username, password));
        }

        public ResultSet Create(APIOptions apiOpt, List<ArtifactRequest> artifactRequests)
        {
            return this.WrapInRetryLogic(() => this.Inner.Create(apiOpt, artifactRequests));
        }

        public ReadResultSet Read(APIOptions apiOpt, List<ArtifactRequest> artifactRequests)
        {
            return this.WrapInRetryLogic(() => this.Inner.Read(apiOpt, artifactRequests));
        }

        public ResultSet Update(APIOptions apiOpt, List<ArtifactRequest> artifactRequests)
        {
            return this.WrapInRetryLogic(() => this.Inner.Update(apiOpt, artifactRequests));
        }

        public ResultSet Delete(APIOptions apiOpt, List<ArtifactRequest> artifactRequests)
        {
            return this.WrapInRetryLogic(() => this.Inner.Delete(apiOpt, artifactRequests));
        }

        public MassEditResult MassEdit(APIOptions apiOpt, ArtifactRequest templateArtifactRequest, List<int> artifactIDs)
        {
            return this.WrapInRetryLogic(() => this.Inner.MassEdit(apiOpt, templateArtifactRequest, artifactIDs));
        }

        public MassCreateResult MassCreate(APIOptions apiOpt, ArtifactRequest templateArtifactRequest, List<ArtifactRequest> artifactRequests)
        {
            return this.WrapInRetryLogic(() => this.Inner.MassCreate(apiOpt, templateArtifactRequest, artifactRequests));
        }

        public MassCreateResult MassCreateWithDetails(APIOptions apiOpt, ArtifactRequest templateArtifactRequest, List<ArtifactRequest> artifactRequests)
        {
            return this.WrapInRetryLogic(() => this.Inner.MassCreateWithDetails(apiOpt, templateArtifactRequest, artifactRequests));
        }

        public MassCreateResult MassCreateWithAPIParameters(APIOptions apiOpt, ArtifactRequest templateArtifactRequest, List<ArtifactRequest> artifactRequests, List<APIParameters> apiParms)
        {
            return this.WrapInRetryLogic(() => this.Inner.MassCreateWithAPIParameters(apiOpt, templateArtifactRequest, artifactRequests, apiParms));
        }

        public ResultSet MassDelete(APIOptions apiOpt, MassDeleteOptions options, List<int> artifactIDs)
        {
            return this.WrapInRetryLogic(() => this.Inner.MassDelete(apiOpt, options, artifactIDs));
        }

        public ResultSet MassDeleteAllObjects(APIOptions apiOpt, MassDeleteOptions options)
        {
            return this.WrapInRetryLogic(() => this.Inner.MassDeleteAllObjects(apiOpt, options));
        }

        public ResultSet MassDeleteDocuments(APIOptions apiOpt, DocumentMassDeleteOptions options, List<int> artifactIDs)
        {
            return this.WrapInRetryLogic(() => this.Inner.MassDeleteDocuments(apiOpt, options, artifactIDs));
        }

        public ResultSet MassDeleteAllDocuments(APIOptions apiOpt, DocumentMassDeleteOptions options)
        {
            return this.WrapInRetryLogic(() => this.Inner.MassDeleteAllDocuments(apiOpt, options));
        }

        public ProcessInformation GetProcessState(APIOptions apiOpt, Guid processID)
        {
            return this.WrapInRetryLogic(() => this.Inner.GetProcessState(apiOpt, processID));
        }

        public ProcessOperationResult FlagProcessForCancellationAsync(APIOptions apiOpt, Guid processID)
        {
            return this.WrapInRetryLogic(() => this.Inner.FlagProcessForCancellationAsync(apiOpt, processID));
        }

        public ProcessOperationResult CreateBatchesForBatchSetAsync(APIOptions apiOpt, int batchSetArtifactID)
        {
            return this.WrapInRetryLogic(() => this.Inner.CreateBatchesForBatchSetAsync(apiOpt, batchSetArtifactID));
        }
        public ProcessOperationResult PurgeBatchesOfBatchSetAsync(APIOptions apiOpt, int batchSetArtifactID)
        {
            return this.WrapInRetryLogic(() => this.Inner.PurgeBatchesOfBatchSetAsync(apiOpt, batchSetArtifactID));
        }
        public SerialLicense GetLicense(APIOptions apiOpt, Guid appGuid, string password)
        {
            return this.WrapInRetryLogic(() => this.Inner.GetLicense(apiOpt, appGuid, password));
        }

        public ProcessOperationResult InstallApplication(APIOptions apiOpt, AppInstallRequest appInstallRequest)
        {
            return this.WrapInRetryLogic(() => this.Inner.InstallApplication(apiOpt, appInstallRequest));
        }

        public ResultSet InstallLibraryApplication(APIOptions apiOpt, AppInstallRequest appInstallRequest)
        {
            return this.WrapInRetryLogic(() => this.Inner.InstallLibraryApplication(apiOpt, appInstallRequest));
        }

        public ResultSet ExportApplication(APIOptions apiOpt, AppExportRequest appExportRequest)
        {
            return this.WrapInRetryLogic(() => this.Inner.ExportApplication(apiOpt, appExportRequest));
        }

        public ResultSet PushResourceFiles(APIOptions apiOpt, List<ResourceFileRequest> rfPushRequests)
        {
            return this.WrapInRetryLogic(() => this.Inner.PushResourceFiles(apiOpt, rfPushRequests));
        }

        public void Clear(FileRequest fileRequest)
        {
            this.WrapInRetryLogic(() =>
            {
                this.Inner.Clear(fileRequest);
                return new object();
            });
        }

        /// <summary>
        /// The cast makes the call through the IFileTransferService view of the inner client; the
        /// overload with an output path below does the same.
        /// </summary>
        public KeyValuePair<DownloadResponse, Stream> Download(FileRequest fileRequest)
        {
            return this.WrapInRetryLogic(() => ((IFileTransferService)this.Inner).Download(fileRequest));
        }

        public DownloadResponse Download(FileRequest fileRequest, string outputPath)
        {
            return this.WrapInRetryLogic(() => ((IFileTransferService)this.Inner).Download(fileRequest, outputPath));
        }

        public void Upload(UploadRequest uploadRequest)
        {
            this.WrapInRetryLogic(() =>
            {
                this.Inner.Upload(uploadRequest);

                return new object();
            });
        }

        public DownloadURLResponse GetFileFieldDownloadURL(DownloadURLRequest downloadUrlRequest)
        {
            return this.WrapInRetryLogic(() => this.Inner.GetFileFieldDownloadURL(downloadUrlRequest));
        }

        /// <summary>
        /// Query is called through the ISetExecutor view of the inner client, while QuerySubset and
        /// the rest call Inner directly.
        /// </summary>
        public QueryResult Query(APIOptions apiOpt, Query queryObject, int length)
        {
            return WrapInRetryLogic(() => ((ISetExecutor) Inner).Query(apiOpt, queryObject, length));
        }

        public QueryResult QuerySubset(APIOptions apiOpt, string queryToken, int start, int length)
        {
            return WrapInRetryLogic(() => Inner.QuerySubset(apiOpt, queryToken, start, length));
        }

        public ExecuteBatchResultSet ExecuteBatch(APIOptions apiOpt, List<Command> commands, TransactionType transType)
        {
            return WrapInRetryLogic(() => Inner.ExecuteBatch(apiOpt, commands, transType));
        }

        public RelativityScriptResult ExecuteRelativityScript(APIOptions apiOpt, int scriptArtifactID, List<RelativityScriptInput> inputs)
        {
            return WrapInRetryLogic(() => Inner.ExecuteRelativityScript(apiOpt, scriptArtifactID, inputs));
        }

        public List<RelativityScriptInputDetails> GetRelativityScriptInputs(APIOptions apiOpt, int scriptArtifactID)
        {
            return WrapInRetryLogic(() => Inner.GetRelativityScriptInputs(apiOpt, scriptArtifactID));
        }

        public Dictionary<AdminChoice, int> GetAdminChoiceTypes(APIOptions apiOpt)
        {
            return WrapInRetryLogic(() => Inner.GetAdminChoiceTypes(apiOpt));
        }

        public ProcessOperationResult MonitorProcessState(APIOptions apiOpt, Guid processID)
        {
            return this.WrapInRetryLogic(() => Inner.MonitorProcessState(apiOpt, processID));
        }

        /// <summary>
        /// Dispose also runs under retry. After a communication failure the retry rebuilds the
        /// client: the Inner setter disposes the old one again, and then the new one is disposed
        /// here.
        /// </summary>
        public void Dispose()
        {
            this.WrapInRetryLogic(() =>
            {
                Inner.Dispose();

                return new object();
            });
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the client on first read and attaches file transfer and service failure
        /// forwarding. _inner is assigned before WireUpEvents, which reads Inner again, so that
        /// inner read returns the stored client instead of building another.
        /// </summary>
        protected IRSAPIClient Inner
        {
            get
            {
                if (this._inner == null)
                {
                    this._inner = this._buildRSAPIClient(this._endpointUri, this._authType, this._rsapiClientSettings);
                    this.WireUpEvents();
                }
                return this._inner;
            }
            // Assigned within this class only by the rebuild step in WrapInRetryLogic.
            private set
            {
                // The client being replaced is disposed before the rebuilt one takes its place.
                if (this._inner != null) { this._inner.Dispose(); }
                this._inner = value;
                this.WireUpEvents();
                // A rebuilt client also gets the process events that this decorator's subscribers
                // wait for.
                if (this.ProcessComplete != null) { this.WireUpRetryProcessCompleteEvent(); }
                if (this.ProcessCompleteWithError != null) { this.WireUpRetryProcessCompleteWithErrorEvent(); }
                if (this.ProcessProgress != null) { this.WireUpRetryProcessProgressEvent(); }
                if (this.ProcessFailure != null) { this.WireUpRetryProcessFailureEvent(); }
                if (this.ProcessCancelled != null) { this.WireUpRetryProcessCancelledEvent(); }
            }
        }

        /// <summary>
        /// A new RepositoryGroup is created on each read, built over this decorator rather than the
        /// inner client. Calls it makes on the client it was given therefore pass through the retry
        /// logic.
        /// </summary>
        public RepositoryGroup Repositories
        {
            get
            {
                return new RepositoryGroup(this);
            }
        }

        /// <summary>
        /// No client is built here; the first read of Inner builds it. retryLimit defaults to 1,
        /// which means two attempts per call.
        /// </summary>
        internal RetryDecorator(Func<Uri, AuthenticationType, RSAPIClientSettings, IRSAPIClient> buildRSAPIClient, Uri endpointUri, AuthenticationType authenticationType, RSAPIClientSettings rsapiClientSettings = null, int retryLimit = 1)
        {
            this._buildRSAPIClient = buildRSAPIClient;
            this._endpointUri = endpointUri;
            this._authType = authenticationType;
            this._rsapiClientSettings = rsapiClientSettings;
            this._retryLimit = retryLimit;
        }

        #endregion

        #region IRSAPIClient implementation
        
        /// <summary>
        /// Only the file transfer and service operation events are attached automatically. Process
        /// events are attached through the internal WireUpRetry and UnWireRetry methods, and again
        /// by the Inner setter on a rebuilt client.
        /// </summary>
        private void WireUpEvents()
        {
            this.WireUpInnerFileTransferEvents();
            this.WireUpServiceOperationEvents();
        }

        /// <summary>
        /// Runs once per client instance: on the lazy build, and again for each rebuilt client
        /// through the Inner setter.
        /// </summary>
        private void WireUpInnerFileTransferEvents()
        {
            this.Inner.UploadComplete += this.HandleFileTransferProxyUploadComplete;
            this.Inner.Progress += this.HandleFileTransferProxyProgress;
            this.Inner.Failure += this.HandleFileTransferProxyFailure;
            this.Inner.DownloadComplete += this.HandleFileTransferProxyDownloadComplete;
            this.Inner.Cancel += this.HandleFileTransferProxyCancel;
        }

        private void WireUpProcessMonitorableEvents()
        {
            this.Inner.ProcessComplete += OnProcessComplete;
            this.Inner.ProcessCompleteWithError += OnProcessCompleteWithError;
            this.Inner.ProcessProgress += OnProcessProgress;
            this.Inner.ProcessFailure += OnProcessFailure;
            this.Inner.ProcessCancelled += OnProcessCancelled;
        }

        /// <summary>
        /// Attaches to the current client only. After a rebuild, the Inner setter attaches again if
        /// ProcessComplete on this decorator has subscribers.
        /// </summary>
        internal void WireUpRetryProcessCompleteEvent()
        {
            this.Inner.ProcessComplete += OnProcessComplete;
        }

        internal void WireUpRetryProcessCompleteWithErrorEvent()
        {
            this.Inner.ProcessCompleteWithError += OnProcessCompleteWithError;
        }

        internal void WireUpRetryProcessProgressEvent()
        {
            this.Inner.ProcessProgress += OnProcessProgress;
        }

        internal void WireUpRetryProcessFailureEvent()
        {
            this.Inner.ProcessFailure += OnProcessFailure;
        }

        internal void WireUpRetryProcessCancelledEvent()
        {
            this.Inner.ProcessCancelled += OnProcessCancelled;
        }

        /// <summary>
        /// Detaches from the current client only; a client already disposed by an earlier rebuild
        /// is left as it was.
        /// </summary>
        internal void UnWireRetryProcessCompleteEvent()
        {
            this.Inner.ProcessComplete -= OnProcessComplete;
        }

        internal void UnWireRetryProcessCompleteWithErrorEvent()
        {
            this.Inner.ProcessCompleteWithError -= OnProcessCompleteWithError;
        }

        internal void UnWireRetryProcessProgressEvent()
        {
            this.Inner.ProcessProgress -= OnProcessProgress;
        }

        internal void UnWireRetryProcessFailureEvent()
        {
            this.Inner.ProcessFailure -= OnProcessFailure;
        }

        internal void UnWireRetryProcessCancelledEvent()
        {
            this.Inner.ProcessCancelled -= OnProcessCancelled;
        }

        private void WireUpServiceOperationEvents()
        {
            this.Inner.RSAPIClientServiceOperationFailed += HandleRSAPIClientServiceOperationFailed;
        }

        /// <summary>
        /// Runs methodToCall up to 1 + _retryLimit times, rebuilding the client before any attempt
        /// that follows a failure. Example: with _retryLimit 2, totalAttempts is 3, and a call that
        /// throws TimeoutException twice and then succeeds returns the third attempt's result.
        /// </summary>
        private T WrapInRetryLogic<T>(Func<T> methodToCall)
        {
            var totalAttempts = 1 + this._retryLimit;

            for (int attemptNum = 1; attemptNum <= totalAttempts; attemptNum++)
            {
                try
                {
                    // The rebuild sits inside the try, so a failure in the factory or in the
                    // reflection copy counts as a failed attempt and sets _rebuildClient again.
                    if (this._rebuildClient)
                    {
                        // Cleared before building so that a successful build is not repeated on
                        // the next call; if the build throws, the catch sets it back.
                        this._rebuildClient = false;
                        // Goes through the Inner setter, which disposes the previous client and
                        // re-attaches event forwarding before the identifiers are copied.
                        this.Inner = this._buildRSAPIClient(this._endpointUri, this._authType, this._rsapiClientSettings);

                        // The identifiers are copied before methodToCall runs, so the retried call
                        // already carries them on the new client.
                        if (!string.IsNullOrWhiteSpace(this._applicationId))
                        {
                            SetStringInInner(propertyName: "ApplicationID", fieldName: "_applicationId", value: this._applicationId);
                        }
                        if (!string.IsNullOrWhiteSpace(this._deviceId))
                        {
                            SetStringInInner(propertyName: "DeviceID", fieldName: "_deviceId", value: this._deviceId);
                        }
                    }

                    // methodToCall reads Inner when it runs, so a retry calls the rebuilt client
                    // rather than the one that failed.
                    return methodToCall();
                }
                catch (Exception exception)
                {
                    // Set for every exception, so even a non-communication failure that is
                    // rethrown leaves the next call to rebuild first.
                    this._rebuildClient = true;
                    // Calls made through reflection, such as BatchSetAsync, arrive wrapped in
                    // TargetInvocationException, so the inner exception is the one that gets
                    // classified.
                    var isWCFCommunicationException = exception is TargetInvocationException ? IsWCFCommunicationException(exception.InnerException) : IsWCFCommunicationException(exception);

                    // Stops on the last attempt or on any error that is not a communication
                    // failure. Otherwise the loop continues and the next attempt rebuilds the
                    // client.
                    if (attemptNum >= totalAttempts || !isWCFCommunicationException)
                    {
                        if (exception is TargetInvocationException)
                        {
                            // Rethrows the unwrapped exception so callers see the service error
                            // rather than the reflection wrapper.
                            throw exception.InnerException;
                        }

                        throw;
                    }
                }
            }

            // Reached only when totalAttempts is below 1, for example with a retryLimit of -1.
            // With one or more attempts, the last pass through the loop either returns or throws.
            throw new Exception("Should not reach this line of code");
        }

        /// <summary>
        /// FaultException derives from CommunicationException but carries an error returned by the
        /// service itself, so it is excluded. Channel faults and timeouts count as retryable: an
        /// EndpointNotFoundException is retried, while a FaultException&lt;T&gt; is not.
        /// </summary>
        private bool IsWCFCommunicationException(Exception ex)
        {
            var isNonFaultCommunicationException = ex is CommunicationException && !(ex is FaultException);

            return ex is ChannelTerminatedException || isNonFaultCommunicationException || ex is TimeoutException;
        }

        /// <summary>
        /// The process handlers pass on the sender they received unchanged and do nothing when this
        /// decorator has no subscriber for that event.
        /// </summary>
        private void OnProcessCancelled(object sender, ProcessCancelEventArgs eventArgs)
        {
            if (this.ProcessCancelled != null)
            {
                this.ProcessCancelled(sender, eventArgs);
            }
        }

        private void OnProcessFailure(object sender, ProcessFailureEventArgs eventArgs)
        {
            if (this.ProcessFailure != null)
            {
                this.ProcessFailure(sender, eventArgs);
            }
        }

        private void OnProcessProgress(object sender, ProcessProgressEventArgs eventArgs)
        {
            if (this.ProcessProgress != null)
            {
                this.ProcessProgress(sender, eventArgs);
            }
        }

        private void OnProcessComplete(object sender, ProcessCompleteEventArgs eventArgs)
        {
            if (this.ProcessComplete != null)
            {
                this.ProcessComplete(sender, eventArgs);
            }
        }

        private void OnProcessCompleteWithError(object sender, ProcessCompleteWithErrorEventArgs eventArgs)
        {
            if (this.ProcessCompleteWithError != null)
            {
                this.ProcessCompleteWithError(sender, eventArgs);
            }
        }

        /// <summary>
        /// File transfer events carry only their event args and are forwarded the same way, as a
        /// no-op when nobody has subscribed here.
        /// </summary>
        private void HandleFileTransferProxyCancel(CancelEventArgs e)
        {
            if (this.Cancel != null)
            {
                this.Cancel(e);
            }
        }

        private void HandleFileTransferProxyDownloadComplete(DownloadCompleteEventArgs e)
        {
            if (this.DownloadComplete != null)
            {
                this.DownloadComplete(e);
            }
        }

        private void HandleFileTransferProxyFailure(FailureEventArgs e)
        {
            if (this.Failure != null)
            {
                this.Failure(e);
            }
        }

        private void HandleFileTransferProxyProgress(ProgressEventArgs e)
        {
            if (this.Progress != null)
            {
                this.Progress(e);
            }
        }

        private void HandleFileTransferProxyUploadComplete(UploadCompleteEventArgs e)
        {
            if (this.UploadComplete != null)
            {
                this.UploadComplete(e);
            }
        }

        /// <summary>
        /// Forwards service operation failures reported by the inner client. This subscription is
        /// re-attached on every rebuild through WireUpEvents.
        /// </summary>
        private void HandleRSAPIClientServiceOperationFailed(object sender, ServiceOperationFailedEventArgs e)
        {
            if (this.RSAPIClientServiceOperationFailed != null)
            {
                this.RSAPIClientServiceOperationFailed(sender, e);
            }
        }
        
        /// <summary>
        /// Picks, by name and ignoring case, the first public instance method on the inner client
        /// that has three parameters. It invokes that method with the batch set ID and the monitor
        /// flag. The lookup runs once against the client current at entry, while each attempt
        /// invokes it on Inner as it is then. A rebuilt client must therefore be of the same type
        /// for the MethodInfo to apply.
        /// </summary>
        internal ProcessOperationResult BatchSetAsync(APIOptions apiOpt, int batchSetArtifactID, bool monitorProcess,
            string methodName)
        {
            // Reading Inner here builds the client if none exists yet.
            var methodInfos = Inner.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance);
            var method = methodInfos.FirstOrDefault(x => x.Name.Equals(methodName, StringComparison.CurrentCultureIgnoreCase) && x.GetParameters().Count() == 3);
            try
            {
	            // Invoke wraps the target's own exception in TargetInvocationException, which
	            // WrapInRetryLogic unwraps both for classification and for the final rethrow.
	            return WrapInRetryLogic(() =>
		            (ProcessOperationResult) method.Invoke(Inner, new object[] {apiOpt, batchSetArtifactID, monitorProcess}));
            }
            catch (Exception exception)
            {
	            // Unwraps any TargetInvocationException that still reaches this point, the same
	            // way WrapInRetryLogic does.
	            if (exception is TargetInvocationException)
	            {
		            throw exception.InnerException;
	            }
	            throw;
            }
        }

        /// <summary>
        /// Stored only; setting it does not touch the current client. The value reaches a client
        /// only when WrapInRetryLogic rebuilds one.
        /// </summary>
        internal string ApplicationID
        {
            get { return this._applicationId; }
            set { this._applicationId = value; }
        }

        /// <summary>
        /// Like ApplicationID, this is applied only to clients built by a rebuild, and only when
        /// not blank.
        /// </summary>
        internal string DeviceID
        {
            get { return this._deviceId; }
            set { this._deviceId = value; }
        }

        /// <summary>
        /// Writes the value into a non-public property matched by name ignoring case, then into a
        /// non-public field matched by exact name. Either is skipped when the inner client's type
        /// lacks it, so both, one or neither may be set. SingleOrDefault throws if two non-public
        /// properties differ only in case.
        /// </summary>
        private void SetStringInInner(string propertyName, string fieldName, string value)
        {
            if (this.Inner != null)
            {
                var property = this.Inner
                    .GetType()
                    .GetProperties(BindingFlags.NonPublic | BindingFlags.Instance)
                    .SingleOrDefault(x => x.Name.Equals(propertyName, StringComparison.InvariantCultureIgnoreCase));

                if (property != null) { property.SetValue(this.Inner, value, null); }

                var field = this.Inner.GetType().GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Instance);
                if (field != null) { field.SetValue(this.Inner, value); }
            }
        }

        #endregion
    }
}
