/*
 * Forwards every file transfer and connection call to one FileTransferProxyImplementation created
 * in the constructor, and re-raises that object's events as its own. Each constructor picks the
 * implementation overload that matches its arguments: a metadata Uri or a server name, one
 * endpoint type or a collection, with or without settings. It then subscribes the relay handlers.
 * Return values, exceptions and the connection state all come straight from the implementation;
 * the only state kept here is the reference to it. Connection-state events are re-sent with this
 * wrapper as the sender, while transfer events pass their arguments through unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;

namespace kCura.Relativity.Client
{

    [Obsolete("This class is deprecated.  Refer to the documentation for the RSAPIClient to find similar File Transfer methods.")]
    public sealed class FileTransferProxy : IDisposable, ICommunicationObject, IFileTransferService
    {
        /// <summary>
        /// The single implementation instance shared by every member. It is assigned only in the
        /// constructors and never reassigned, so all calls and all relayed events belong to the
        /// same object.
        /// </summary>
        FileTransferProxyImplementation _ftsProxy;

        [Obsolete("This has been deprecated.  Use the RSAPIClient.")]
        public FileTransferProxy(Uri metadataEndpoint, IEnumerable<EndpointType> desiredEndpoints, FileTransferSettings settings)
        {
            _ftsProxy = new FileTransferProxyImplementation(metadataEndpoint, desiredEndpoints, settings);
            // Must run after _ftsProxy is assigned, or the subscriptions would hit a null
            // reference. Any event the implementation raises inside its own constructor fires
            // before this line and is not relayed.
            RegisterEventHandlers();
        }


        [Obsolete("This has been deprecated.  Use the RSAPIClient.")]
        public FileTransferProxy(Uri metadataEndpoint, IEnumerable<EndpointType> desiredEndpoints)
        {
            // Same as above, but no FileTransferSettings are passed to the implementation.
            _ftsProxy = new FileTransferProxyImplementation(metadataEndpoint, desiredEndpoints);
            RegisterEventHandlers();
        }


        [Obsolete("This has been deprecated.  Use the RSAPIClient.")]
        public FileTransferProxy(String serverName, IEnumerable<EndpointType> desiredEndpoints, FileTransferSettings settings)
        {
            _ftsProxy = new FileTransferProxyImplementation(serverName, desiredEndpoints, settings);
            RegisterEventHandlers();
        }


        [Obsolete("This has been deprecated.  Use the RSAPIClient.")]
        public FileTransferProxy(String serverName, IEnumerable<EndpointType> desiredEndpoints)
        {
            _ftsProxy = new FileTransferProxyImplementation(serverName, desiredEndpoints);
            RegisterEventHandlers();
        }


        /// <summary>
        /// From here on, the overloads take a single EndpointType instead of a collection, and the
        /// matching implementation overload is chosen.
        /// </summary>
        [Obsolete("This has been deprecated.  Use the RSAPIClient.")]
        public FileTransferProxy(Uri metadataEndpoint, EndpointType desiredEndpoint, FileTransferSettings settings)
        {
            _ftsProxy = new FileTransferProxyImplementation(metadataEndpoint, desiredEndpoint, settings);
            RegisterEventHandlers();
        }


        [Obsolete("This has been deprecated.  Use the RSAPIClient.")]
        public FileTransferProxy(Uri metadataEndpoint, EndpointType desiredEndpoint)
        {
            _ftsProxy = new FileTransferProxyImplementation(metadataEndpoint, desiredEndpoint);
            RegisterEventHandlers();
        }


        [Obsolete("This has been deprecated.  Use the RSAPIClient.")]
        public FileTransferProxy(String serverName, EndpointType desiredEndpoint, FileTransferSettings settings)
        {
            _ftsProxy = new FileTransferProxyImplementation(serverName, desiredEndpoint, settings);
            RegisterEventHandlers();
        }


        [Obsolete("This has been deprecated.  Use the RSAPIClient.")]
        public FileTransferProxy(String serverName, EndpointType desiredEndpoint)
        {
            _ftsProxy = new FileTransferProxyImplementation(serverName, desiredEndpoint);
            RegisterEventHandlers();
        }


        /// <summary>
        /// These overloads pass no endpoint type at all, so the implementation alone decides which
        /// endpoints it uses.
        /// </summary>
        [Obsolete("This has been deprecated.  Use the RSAPIClient.")]
        public FileTransferProxy(Uri metadataEndpoint, FileTransferSettings settings)
        {
            _ftsProxy = new FileTransferProxyImplementation(metadataEndpoint, settings);
            RegisterEventHandlers();
        }


        [Obsolete("This has been deprecated.  Use the RSAPIClient.")]
        public FileTransferProxy(Uri metadataEndpoint)
        {
            _ftsProxy = new FileTransferProxyImplementation(metadataEndpoint);
            RegisterEventHandlers();
        }


        [Obsolete("This has been deprecated.  Use the RSAPIClient.")]
        public FileTransferProxy(String serverName, FileTransferSettings settings)
        {
            _ftsProxy = new FileTransferProxyImplementation(serverName, settings);
            RegisterEventHandlers();
        }


        [Obsolete("This has been deprecated.  Use the RSAPIClient.")]
        public FileTransferProxy(String serverName)
        {
            _ftsProxy = new FileTransferProxyImplementation(serverName);
            RegisterEventHandlers();
        }



        public void Clear(FileRequest fileRequest)
        {
            // No argument check here, so a null fileRequest is handled however the implementation
            // handles it.
            _ftsProxy.Clear(fileRequest);
        }



        public KeyValuePair<DownloadResponse, Stream> Download(FileRequest fileRequest)
        {
            // The pair returned by the implementation comes back unchanged; this wrapper neither
            // reads nor disposes the Stream.
            return _ftsProxy.Download(fileRequest);
        }



        public DownloadResponse Download(FileRequest fileRequest, string outputPath)
        {
            // Takes the same FileRequest as the stream overload, plus an outputPath string, and
            // returns only the DownloadResponse.
            return _ftsProxy.Download(fileRequest, outputPath);
        }



        public void Upload(UploadRequest uploadRequest)
        {
            // Returns nothing, so callers learn the outcome only through exceptions thrown by the
            // implementation or through the events relayed below.
            _ftsProxy.Upload(uploadRequest);
        }


        #region "IAdvancedFileTransferService Methods"



        public DownloadURLResponse GetFileFieldDownloadURL(DownloadURLRequest downloadUrlRequest)
        {
            // A straight pass-through; the URL response is built entirely by the implementation.
            return _ftsProxy.GetFileFieldDownloadURL(downloadUrlRequest);
        }


        #endregion



        #region "Events"

        /// <summary>
        /// These delegate types carry only event arguments and no sender, so the handlers below
        /// forward the implementation's arguments exactly as received.
        /// </summary>
        public event CancelEventHandler Cancel;
        public event DownloadCompleteEventHandler DownloadComplete;
        public event FailureEventHandler Failure;
        public event ProgressEventHandler Progress;
        public event UploadCompleteEventHandler UploadComplete;
        #endregion



        #region "ICommunicationObject"

        public void Abort()
        {
            // Every ICommunicationObject member forwards, so opening, closing, aborting and
            // faulting this wrapper act directly on the implementation's channel lifecycle.
            _ftsProxy.Abort();
        }

        public void Close()
        {
            _ftsProxy.Close();
        }

        public void Close(TimeSpan timeout)
        {
            _ftsProxy.Close(timeout);
        }

        public IAsyncResult BeginClose(AsyncCallback callback, object state)
        {
            // An IAsyncResult from BeginClose or BeginOpen must later be handed to the matching
            // End method on this wrapper, which passes it back to the same implementation that
            // created it.
            return _ftsProxy.BeginClose(callback, state);
        }

        public IAsyncResult BeginClose(TimeSpan timeout, AsyncCallback callback, object state)
        {
            return _ftsProxy.BeginClose(timeout, callback, state);
        }

        public void EndClose(IAsyncResult result)
        {
            _ftsProxy.EndClose(result);
        }

        public void Open()
        {
            _ftsProxy.Open();
        }

        public void Open(TimeSpan timeout)
        {
            _ftsProxy.Open(timeout);
        }

        public IAsyncResult BeginOpen(AsyncCallback callback, object state)
        {
            return _ftsProxy.BeginOpen(callback, state);
        }

        public IAsyncResult BeginOpen(TimeSpan timeout, AsyncCallback callback, object state)
        {
            return _ftsProxy.BeginOpen(timeout, callback, state);
        }

        public void EndOpen(IAsyncResult result)
        {
            _ftsProxy.EndOpen(result);
        }

        /// <summary>
        /// Read from the implementation on every access and never cached, so it always reflects the
        /// current lifecycle stage.
        /// </summary>
        public CommunicationState State { get { return _ftsProxy.State; } }

        #endregion



        #region "ICommunication events"

        /// <summary>
        /// When relayed, these events carry this wrapper as the sender, not the internal
        /// implementation, so subscribers see the object they attached to.
        /// </summary>
        public event EventHandler Closed;
        public event EventHandler Closing;
        public event EventHandler Faulted;
        public event EventHandler Opened;
        public event EventHandler Opening;
        #endregion



        #region "Public Stuff"

        [Obsolete("This has been deprecated.")]
        public EndpointType ActiveEndpointType
        {
            get
            {
                // Forwarded exactly as the implementation reports it.
                return _ftsProxy.ActiveEndpointType;
            }
        }


        public string DefaultServiceAPIPath
        {
            get
            {
                return _ftsProxy.DefaultServiceAPIPath;
            }
        }


        public Dictionary<string, Dictionary<EndpointType, Exception>> EndpointTypeExceptions
        {
            get
            {
                // Returns whatever dictionary the implementation exposes, keyed by string and then
                // by EndpointType; the wrapper neither builds nor filters the exceptions.
                return _ftsProxy.EndpointTypeExceptions;
            }
        }



        public Uri MetadataEndpoint
        {
            get
            {
                return _ftsProxy.MetadataEndpoint;
            }
        }


        public void Dispose()
        {
            // Only forwards the call; the wrapper's own handlers stay subscribed to the
            // implementation.
            _ftsProxy.Dispose();
        }


        #endregion

        #region "Handlers"



        private void HandleFileTransferProxyCancel(CancelEventArgs e)
        {
            // Raising an event that has no subscribers would throw NullReferenceException, so the
            // check skips the relay when nobody is listening.
            if (Cancel != null)
            {
                Cancel(e);
            }
        }



        private void HandleFileTransferProxyClosed(object sender, EventArgs e)
        {
            if (Closed != null)
            {
                // The sender is replaced with this wrapper; the implementation's sender argument
                // is dropped.
                Closed(this, e);
            }
        }



        private void HandleFileTransferProxyClosing(object sender, EventArgs e)
        {
            if (Closing != null)
            {
                Closing(this, e);
            }
        }



        private void HandleFileTransferProxyDownloadComplete(DownloadCompleteEventArgs e)
        {
            if (DownloadComplete != null)
            {
                // The download arguments are passed on unchanged, so subscribers see exactly what
                // the implementation produced.
                DownloadComplete(e);
            }
        }



        private void HandleFileTransferProxyFailure(FailureEventArgs e)
        {
            if (Failure != null)
            {
                // Failure arguments are forwarded as received; this wrapper adds no exception
                // handling of its own.
                Failure(e);
            }
        }



        private void HandleFileTransferProxyFaulted(object sender, EventArgs e)
        {
            if (Faulted != null)
            {
                // Same sender substitution as Closed, so a fault is reported against the wrapper.
                Faulted(this, e);
            }
        }



        private void HandleFileTransferProxyOpened(object sender, EventArgs e)
        {
            if (Opened != null)
            {
                Opened(this, e);
            }
        }



        private void HandleFileTransferProxyOpening(object sender, EventArgs e)
        {
            if (Opening != null)
            {
                Opening(this, e);
            }
        }



        private void HandleFileTransferProxyProgress(ProgressEventArgs e)
        {
            if (Progress != null)
            {
                // Progress may fire many times per transfer, and each call is relayed one to one.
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

        #endregion

        #region "Private"



        private void RegisterEventHandlers()
        {
            // Ten subscriptions, one for each relayed event. This method runs exactly once per
            // constructor, so each implementation event reaches callers exactly once; calling it a
            // second time would relay every event twice.
            _ftsProxy.Closed += HandleFileTransferProxyClosed;
            _ftsProxy.Closing += HandleFileTransferProxyClosing;
            _ftsProxy.Faulted += HandleFileTransferProxyFaulted;
            _ftsProxy.Opened += HandleFileTransferProxyOpened;
            _ftsProxy.Opening += HandleFileTransferProxyOpening;
            // The transfer events are wired the same way as the connection events, but their
            // handlers take only event arguments, matching the sender-less delegate types.
            _ftsProxy.Cancel += HandleFileTransferProxyCancel;
            _ftsProxy.DownloadComplete += HandleFileTransferProxyDownloadComplete;
            _ftsProxy.Failure += HandleFileTransferProxyFailure;
            _ftsProxy.Progress += HandleFileTransferProxyProgress;
            _ftsProxy.UploadComplete += HandleFileTransferProxyUploadComplete;
        }
        #endregion
    }
}
