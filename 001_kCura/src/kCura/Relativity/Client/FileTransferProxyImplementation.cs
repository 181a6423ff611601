/*
 * Wraps a WCF proxy for the file transfer service. Files move in chunks through a begin, chunk and
 * complete session, and progress, cancellation, completion and failure are reported through events
 * rather than exceptions. The constructors resolve the transfer settings and normalize the
 * endpoint types. They then pass the certificate settings, the metadata location and the endpoints
 * to the ServiceProxy base in a fixed order. Both download overloads share one chunk loop that
 * writes to a memory stream or a file, and the three upload methods each repeat the same
 * read-and-send loop. The communication members forward to the channel, and the binding overloads
 * copy the resolved limits onto each binding type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;


namespace kCura.Relativity.Client
{
	internal class FileTransferProxyImplementation : ServiceProxy<global::Relativity.SDK.Services.Interfaces.IFileTransfer>, IFileTransferService
	{
		#region Endpoint Name Constants

		/// <summary>
		/// Endpoint names and service file names, handed to the ServiceProxy base through the T_
		/// property overrides further down.
		/// </summary>
		private const string FILETRANSFER_HTTP = "http_IFileTransfer";
		private const string FILETRANSFER_HTTP_WINAUTH = "http_WinAuth_IFileTransfer";
		private const string FILETRANSFER_HTTPS = "https_IFileTransfer";
		private const string FILETRANSFER_NETNAMEDPIPE_FORMS = "netNamedPipe_Forms_IFileTransfer";
		private const string FILETRANSFER_NETNAMEDPIPE_WINAUTH = "netNamedPipe_WinAuth_IFileTransfer";
		private const string FILETRANSFER_NETTCP_FORMS = "netTCP_Forms_IFileTransfer";
		private const string FILETRANSFER_NETTCP_WINAUTH = "netTCP_WinAuth_IFileTransfer";

		private const string FILETRANSFER_FORMS_SVC = "FileTransferForms.svc";
		private const string FILETRANSFER_HTTP_WINAUTH_SVC = "FileTransferWinAuthHTTP.svc";
		private const string FILETRANSFER_HTTPS_SVC = "FileTransfer.svc";
		private const string FILETRANSFER_NET_FORMS_SVC = "FileTransferNetForms.svc";
		private const string FILETRANSFER_NETTCP_FORMS_SVC = "FileTransferNetTCPForms.svc";
		private const string FILETRANSFER_NET_WINAUTH_SVC = "FileTransferNetWinAuth.svc";
		private const string FILETRANSFER_NETTCP_WINAUTH_SVC = "FileTransferNetTCPWinAuth.svc";

		#endregion

		#region Members
		/// <summary>
		/// Assigned first in both full constructors, so it holds a value before the certificate,
		/// metadata and Initialize steps that follow read from it.
		/// </summary>
		private WebConfig.FileTransfer _webConfigFileTransfer;  //  Configuration values that are read from the web.config file;
		#endregion Members

		// C'Tors
		public FileTransferProxyImplementation(Uri metadataEndpoint, IEnumerable<EndpointType> desiredEndpoints, FileTransferSettings settings)
		{
			// A null settings argument falls back to the parameterless FileTransfer configuration;
			// otherwise the given settings are wrapped. This must happen first because the
			// certificate values read below come from this field.
			if (settings == null)
			{
				this._webConfigFileTransfer = new WebConfig.FileTransfer();
			}
			else
			{
				this._webConfigFileTransfer = new WebConfig.FileTransfer(settings);
			}

			// Rewrites obsolete "Via" endpoint types before they reach Initialize; the caller's
			// collection is copied, not changed.
			desiredEndpoints = ReplaceObsoleteEndpointTypes(desiredEndpoints);

			this.SetCertificateFindValue(_webConfigFileTransfer.CertificateFindValue);
			this.SetCertificateValidationFlag(_webConfigFileTransfer.CertificateValidation);

			// Data structures are set up before the metadata endpoint is split, and Initialize
			// runs last with the empty default user and password; both full constructors keep this
			// order.
			this.InitializeDataStructures();

			this.DeconstructMetadataEndpoint(metadataEndpoint);

			this.Initialize(desiredEndpoints, DEFAULT_EMPTY_USER, DEFAULT_EMPTY_PASS);
		}

		/// <summary>
		/// Each shorter constructor chains to a full one; this one passes null settings, so the
		/// parameterless configuration is used.
		/// </summary>
		public FileTransferProxyImplementation(Uri metadataEndpoint, IEnumerable<EndpointType> desiredEndpoints) : this(metadataEndpoint, desiredEndpoints, null) {}

		/**
		* Host to metadata endpoint path inference constructor
		*/
		public FileTransferProxyImplementation(string serverName, IEnumerable<EndpointType> desiredEndpoints, FileTransferSettings settings)
		{
			// Same sequence as the Uri constructor, except that the metadata endpoint is inferred
			// from a server name through DeconstructHostToMetadataEndpoint.
			if (settings == null)
			{
				this._webConfigFileTransfer = new WebConfig.FileTransfer();
			}
			else
			{
				this._webConfigFileTransfer = new WebConfig.FileTransfer(settings);
			}

			desiredEndpoints = ReplaceObsoleteEndpointTypes(desiredEndpoints);

			this.SetCertificateFindValue(_webConfigFileTransfer.CertificateFindValue);
			this.SetCertificateValidationFlag(_webConfigFileTransfer.CertificateValidation);

			this.InitializeDataStructures();

			this.DeconstructHostToMetadataEndpoint(serverName);

			this.Initialize(desiredEndpoints, DEFAULT_EMPTY_USER, DEFAULT_EMPTY_PASS);
		}

		public FileTransferProxyImplementation(string serverName, IEnumerable<EndpointType> desiredEndpoints) : this(serverName, desiredEndpoints, null) {}

		/// <summary>
		/// The single-endpoint overloads wrap the one endpoint type in a one-element list.
		/// </summary>
		public FileTransferProxyImplementation(Uri metadataEndpoint, EndpointType desiredEndpoint, FileTransferSettings settings) : this(metadataEndpoint, new List<EndpointType> { desiredEndpoint }, settings) { }
		public FileTransferProxyImplementation(Uri metadataEndpoint, EndpointType desiredEndpoint) : this(metadataEndpoint, new List<EndpointType>{desiredEndpoint})	{}

		/**
		* Host to metadata endpoint path inference constructor
		*/
		public FileTransferProxyImplementation(string serverName, EndpointType desiredEndpoint, FileTransferSettings settings) : this(serverName, new List<EndpointType> { desiredEndpoint }, settings) { }
		public FileTransferProxyImplementation(string serverName, EndpointType desiredEndpoint) : this(serverName, new List<EndpointType> { desiredEndpoint }) { }

		//new constructors
		public FileTransferProxyImplementation(Uri metadataEndpoint, FileTransferSettings settings) : this(metadataEndpoint, new List<EndpointType>(ServiceProxy<global::Relativity.SDK.Services.Interfaces.IFileTransfer>.NON_AUTHENTICATION_ENDPOINTTYPE_COLLECTION), settings) {}

		/// <summary>
		/// Without an endpoint argument, a new list copied from the base
		/// NON_AUTHENTICATION_ENDPOINTTYPE_COLLECTION is passed on, so the shared collection itself
		/// is never handed to the normalizing step.
		/// </summary>
		public FileTransferProxyImplementation(Uri metadataEndpoint) : this(metadataEndpoint, new List<EndpointType>(ServiceProxy<global::Relativity.SDK.Services.Interfaces.IFileTransfer>.NON_AUTHENTICATION_ENDPOINTTYPE_COLLECTION)) {}

		public FileTransferProxyImplementation(string serverName, FileTransferSettings settings) : this(serverName, new List<EndpointType>(ServiceProxy<global::Relativity.SDK.Services.Interfaces.IFileTransfer>.NON_AUTHENTICATION_ENDPOINTTYPE_COLLECTION), settings) {}

		public FileTransferProxyImplementation(string serverName) : this(serverName, new List<EndpointType>(ServiceProxy<global::Relativity.SDK.Services.Interfaces.IFileTransfer>.NON_AUTHENTICATION_ENDPOINTTYPE_COLLECTION)) {}


		// Protected Internal Overrides
		protected internal override string T_HTTP_WINAUTH { get { return FileTransferProxyImplementation.FILETRANSFER_HTTP_WINAUTH; } }
		/// <summary>
		/// Each override returns one of the constants at the top of the class, giving the base
		/// class this service's endpoint and service file names.
		/// </summary>
		protected internal override string T_HTTP_WINAUTH_SVC { get { return FileTransferProxyImplementation.FILETRANSFER_HTTP_WINAUTH_SVC; } }
		protected internal override string T_HTTPS { get { return FileTransferProxyImplementation.FILETRANSFER_HTTPS; } }
		protected internal override string T_HTTPS_SVC { get { return FileTransferProxyImplementation.FILETRANSFER_HTTPS_SVC; } }
		protected internal override string T_NETNAMEDPIPE_FORMS { get { return FileTransferProxyImplementation.FILETRANSFER_NETNAMEDPIPE_FORMS; } }
		protected internal override string T_NETNAMEDPIPE_WINAUTH { get { return FileTransferProxyImplementation.FILETRANSFER_NETNAMEDPIPE_WINAUTH; } }
		protected internal override string T_NETTCP_FORMS { get { return FileTransferProxyImplementation.FILETRANSFER_NETTCP_FORMS; } }
		protected internal override string T_NETTCP_WINAUTH { get { return FileTransferProxyImplementation.FILETRANSFER_NETTCP_WINAUTH; } }
		protected internal override string T_NET_HTTP_SVC { get { return FileTransferProxyImplementation.FILETRANSFER_NET_FORMS_SVC; } }
		protected internal override string T_NETTCP_FORMS_SVC { get { return FileTransferProxyImplementation.FILETRANSFER_NETTCP_FORMS_SVC; } }
		protected internal override string T_NETTCP_WINAUTH_SVC { get { return FileTransferProxyImplementation.FILETRANSFER_NETTCP_WINAUTH_SVC; } }
		protected internal override string T_NET_HTTPS_SVC { get { return FileTransferProxyImplementation.FILETRANSFER_NETTCP_FORMS_SVC; } }

		protected internal override string T_HTTP { get { return FileTransferProxyImplementation.FILETRANSFER_HTTP; } }
		protected internal override string T_HTTP_SVC { get { return FileTransferProxyImplementation.FILETRANSFER_FORMS_SVC; } }

		/// <summary>
		/// This method is use to set obsolete EndpointTypes to their new value. 
		/// At the moment this method is only being used in the constructors of this class.
		/// Future developers can add logic in case when IFileTransfer endpoint changes.
		/// </summary>
		/// <param name="desiredEndpoints">EndpointType values required by the constructors.</param>
		/// <returns>
		/// returns Ienumerable collection of desired EndpointTypes.  They may have been translated.
		/// </returns>
		private IEnumerable<EndpointType> ReplaceObsoleteEndpointTypes(IEnumerable<EndpointType> desiredEndpoints)
		{
			// Copying to a list lets entries be replaced in place without touching the caller's
			// sequence, and a null sequence throws here. Each "Via" HTTP or HTTPS variant
			// collapses to its plain named pipe or TCP type, and any other value passes through
			// unchanged. Duplicates are not removed, so IntegratedNetTCPViaHTTP and
			// IntegratedNetTCPViaHTTPS together yield two IntegratedNetTCP entries.
			List<EndpointType> outputList = desiredEndpoints.ToList();
			for (int index = 0; index < outputList.Count(); index++)
			{
				switch (outputList[index])
				{
					case EndpointType.UserNamePasswordNetNamedPipeViaHTTP:
						{
							outputList[index] = EndpointType.UserNamePasswordNetNamedPipe;
							break;
						}
					case EndpointType.UserNamePasswordNetNamedPipeViaHTTPS:
						{
							outputList[index] = EndpointType.UserNamePasswordNetNamedPipe;
							break;
						}
					case EndpointType.IntegratedNetNamedPipeViaHTTP:
						{
							outputList[index] = EndpointType.IntegratedNetNamedPipe;
							break;
						}
					case EndpointType.IntegratedNetNamedPipeViaHTTPS:
						{
							outputList[index] = EndpointType.IntegratedNetNamedPipe;
							break;
						}
					case EndpointType.UserNamePasswordNetTCPViaHTTP:
						{
							outputList[index] = EndpointType.UserNamePasswordNetTCP;
							break;
						}
					case EndpointType.UserNamePasswordNetTCPViaHTTPS:
						{
							outputList[index] = EndpointType.UserNamePasswordNetTCP;
							break;
						}
					case EndpointType.IntegratedNetTCPViaHTTP:
						{
							outputList[index] = EndpointType.IntegratedNetTCP;
							break;
						}
					case EndpointType.IntegratedNetTCPViaHTTPS:
						{
							outputList[index] = EndpointType.IntegratedNetTCP;
							break;
						}
					default:
						{
							break;
						}
				}
			}

			return outputList;
		}


		/// <summary>
		/// BeginDownload supplies the session id, chunk count and chunk size. Each chunk is then
		/// fetched by index and written to outputStream in order, and CompleteDownload ends the
		/// session. On success the response and the same stream are returned; after cancellation or
		/// any exception a pair of nulls is returned, and exceptions are reported through Failure
		/// rather than thrown.
		/// </summary>
		private System.Collections.Generic.KeyValuePair<DownloadResponse, Stream> DownloadToStream(FileRequest fileRequest, Stream outputStream)
		{

			try
			{
				// An unset chunk size is requested as long.MaxValue; the loop then uses
				// ActualChunkSize from the session, not the requested value.
				if (!fileRequest.ChunkSize.HasValue)
					fileRequest.ChunkSize = long.MaxValue;
				DownloadSessionInfo downloadSessionInfo = _service.BeginDownload(fileRequest);

				long bytesDownloaded = 0;
				int percentComplete = 0;

				// One event-args object is reused for every progress report, so a CancelTransfer
				// flag set by a handler stays visible to the check below.
				ProgressEventArgs eArgs = new ProgressEventArgs(0, fileRequest.Target, 0);
				for (int chunkIndex = 0; chunkIndex <= downloadSessionInfo.ChunkCount - 1; chunkIndex++)
				{
					byte[] buffer = _service.DownloadChunk(downloadSessionInfo.SessionId, chunkIndex, downloadSessionInfo.ActualChunkSize);

					outputStream.Write(buffer, 0, buffer.Length);

					// Empty chunks are still written, but they skip the progress and cancellation
					// handling.
					if (buffer.Length != 0)
					{
						bytesDownloaded += buffer.Length;
						// Integer percentage: 2,500 of 10,000 bytes gives 250,000 / 10,000 = 25.
						// The event fires only when this value changes.
						int percentDownloaded = (int)Math.Floor((decimal)(bytesDownloaded * 100 / downloadSessionInfo.TotalFileSize));
						if (percentDownloaded != percentComplete)
						{
							if (eArgs == null)
							{
								eArgs = new ProgressEventArgs(percentDownloaded, fileRequest.Target, bytesDownloaded / 1024);
							}
							else
							{
								eArgs.PercentComplete = percentDownloaded;
								eArgs.KBytesTransferred = bytesDownloaded / 1024;
							}
							Progress?.Invoke(eArgs);
							percentComplete = percentDownloaded;
						}
						// Checked after every non-empty chunk, whether or not an event fired this
						// time. Cancelling closes the output stream and cancels the server
						// session, and CompleteDownload is never called.
						if (eArgs.CancelTransfer)
						{
							outputStream.Close();
							_service.CancelDownload(downloadSessionInfo.SessionId);
							Cancel?.Invoke(new CancelEventArgs(fileRequest.Target));

							return new KeyValuePair<DownloadResponse, Stream>(null, null);
						}
					}
				}
				// Reached only after every chunk index from 0 to ChunkCount - 1 has been written.
				DownloadResponse downloadResponse = _service.CompleteDownload(downloadSessionInfo.SessionId);
				DownloadComplete?.Invoke(new DownloadCompleteEventArgs(fileRequest.Target));
				return new KeyValuePair<DownloadResponse, Stream>(downloadResponse, outputStream);

			}
			catch (Exception exception)
			{
				Failure?.Invoke(new FailureEventArgs(exception, fileRequest.Target));
				return new KeyValuePair<DownloadResponse, Stream>(null, null);
			}
		}

		/// <summary>
		/// The transfer methods raise these events instead of throwing, so a caller that does not
		/// subscribe to Failure sees no errors.
		/// </summary>
		public event CancelEventHandler Cancel;

		public event DownloadCompleteEventHandler DownloadComplete;

		public event FailureEventHandler Failure;

		public event ProgressEventHandler Progress;

		public event UploadCompleteEventHandler UploadComplete;

		/// <summary>
		/// Forwards to ClearFile; any exception is reported through Failure and swallowed.
		/// </summary>
		public void Clear(FileRequest fileRequest)
		{
			try
			{
				this._service.ClearFile(fileRequest);
			}
			catch (Exception exception)
			{
				Failure?.Invoke(new FailureEventArgs(exception, fileRequest.Target));
			}
		}

		/// <summary>
		/// A pair of nulls means the download failed or was cancelled, and Failure or Cancel has
		/// already been raised by then.
		/// </summary>
		public KeyValuePair<DownloadResponse, Stream> Download(FileRequest fileRequest)
		{
			try
			{
				// The MemoryStream is handed back to the caller on success, rewound to its start.
				Stream outputStream = new MemoryStream();
				KeyValuePair<DownloadResponse, Stream> response = DownloadToStream(fileRequest, outputStream);
				// DownloadToStream returns nulls together, so success requires both halves.
				if (response.Key != null && response.Value != null)
				{
					outputStream.Position = 0;
					return response;
				}
			}
			catch (Exception exception)
			{
				Failure?.Invoke(new FailureEventArgs(exception, fileRequest.Target));
			}

			return new KeyValuePair<DownloadResponse, Stream>(null, null);
		}

		/// <summary>
		/// Writes the download to outputPath, creating the file or truncating an existing one.
		/// Returns the service response, or null after cancellation or failure; in those cases the
		/// file keeps the chunks written before stopping. The using block disposes the stream even
		/// when cancellation has already closed it.
		/// </summary>
		public DownloadResponse Download(FileRequest fileRequest, string outputPath)
		{
			try
			{
				using (FileStream fileStream = File.Open(outputPath, FileMode.Create, FileAccess.Write))
				{
					KeyValuePair<DownloadResponse, Stream> response = DownloadToStream(fileRequest, fileStream);
					if (response.Key != null && response.Value != null)
					{
						return response.Key;
					}
				}
			}
			catch (Exception exception)
			{
				Failure?.Invoke(new FailureEventArgs(exception, fileRequest.Target));
			}

			return null;
		}

		/// <summary>
		/// The file is opened before BeginUpload, so a missing file fails before any session
		/// starts. Full chunks are sent first, then the remainder, and CompleteUpload ends the
		/// session. Errors close the file and raise Failure instead of throwing.
		/// </summary>
		public void Upload(UploadRequest uploadRequest)
		{
			Stream inputStream = null;
			try
			{
				// An unset chunk size is requested as long.MaxValue; the size actually used comes
				// back as ActualChunkSize.
				if (uploadRequest.ChunkSize == null)
				{
					uploadRequest.ChunkSize = long.MaxValue;
				}

				inputStream = File.OpenRead(uploadRequest.Metadata.FileName);

				UploadSessionInfo uploadSessionInfo = _service.BeginUpload(uploadRequest);
				string sessionID = uploadSessionInfo.SessionId;
				long fileSize = inputStream.Length;
				long chunkSize = uploadSessionInfo.ActualChunkSize;
				// Splits the file into whole chunks plus a remainder: 10 bytes at chunk size 4
				// gives chunks = 2 and remainder = 2, sent as 4, 4, then 2 bytes.
				long remainder = fileSize % chunkSize;
				long chunks = Convert.ToInt64(Math.Floor((decimal)(fileSize / chunkSize)));

				// A file no larger than one chunk is sent as one chunk of exactly its length, so 3
				// bytes at chunk size 4 become one 3-byte chunk with no remainder. An empty file
				// sends one zero-length chunk and raises no progress event.
				if (chunkSize >= fileSize)
				{
					chunkSize = fileSize;
					remainder = 0;
					chunks = 1;
				}

				long byteTotal = 0;
				int percentComplete = 0;
				ProgressEventArgs eArgs = new ProgressEventArgs(0, uploadRequest.Target, 0);

				for (long cnt = 0; cnt <= chunks - 1; cnt++)
				{
					// Progress counts the full buffer length, chunkSize, for each chunk sent.
					byte[] buffer = new byte[chunkSize];
					inputStream.Read(buffer, 0, Convert.ToInt32(chunkSize));
					_service.UploadChunk(sessionID, buffer);

					if (buffer.Length != 0)
					{
						byteTotal += buffer.Length;
						int percentUploaded = (int)Math.Floor((decimal)(byteTotal * 100 / fileSize));
						if (percentUploaded != percentComplete)
						{
							if (eArgs == null)
							{
								eArgs = new ProgressEventArgs(percentUploaded, uploadRequest.Target, byteTotal / 1024);
							}
							else
							{
								eArgs.PercentComplete = percentUploaded;
								eArgs.KBytesTransferred = byteTotal / 1024;
							}
							Progress?.Invoke(eArgs);
							percentComplete = percentUploaded;
						}

						// Cancellation is checked only here, after each full chunk, and the
						// remainder chunk below has no such check. Cancelling closes the file,
						// cancels the session, raises Cancel and skips CompleteUpload.
						if (eArgs.CancelTransfer)
						{
							inputStream.Close();
							this._service.CancelUpload(sessionID);
							Cancel?.Invoke(new CancelEventArgs(uploadRequest.Target));
							return;
						}

					}
				}

				// The remainder brings byteTotal up to fileSize, so this event reports 100
				// percent: 8 of 10 bytes showed 80, and now 10 of 10 shows 100.
				if (remainder > 0)
				{
					byte[] chunk = new byte[remainder];
					inputStream.Read(chunk, 0, Convert.ToInt32(remainder));
					_service.UploadChunk(sessionID, chunk);
					if (chunk.Length != 0)
					{
						byteTotal = byteTotal + chunk.Length;
						int percentUploaded = (int)Math.Floor((decimal)(byteTotal * 100 / fileSize));
						if (percentUploaded != percentComplete)
						{
							if (eArgs == null)
							{
								eArgs = new ProgressEventArgs(percentUploaded, uploadRequest.Target, byteTotal / 1024);
							}
							else
							{
								eArgs.PercentComplete = percentUploaded;
								eArgs.KBytesTransferred = byteTotal / 1024;
							}
							Progress?.Invoke(eArgs);
						}
					}

				}

				// The session is completed with both the session id and the original request.
				this._service.CompleteUpload(sessionID,uploadRequest);
				inputStream.Close();
				UploadComplete?.Invoke(new UploadCompleteEventArgs(uploadRequest.Target));
			}

			catch (Exception exception)
			{
				inputStream?.Close();
				Failure?.Invoke(new FailureEventArgs(exception, uploadRequest.Target));
			}
		}

		/// <summary>
		/// Same chunked read-and-send loop as Upload, but through BeginDocumentUpload and
		/// CompleteDocumentUpload. It returns the server's RemoteFullFileName, or null after any
		/// failure reported through Failure.
		/// </summary>
		public string UploadApplication(UploadRequest uploadRequest)
		{
			Stream inputStream = null;
			try
			{
				// A workspace id of -1 sets isEDDSApplication on the request before the session
				// begins.
				if (uploadRequest.Target.WorkspaceId == -1)
				{
					uploadRequest.isEDDSApplication = true;
				}

				if (uploadRequest.ChunkSize == null)
				{
					uploadRequest.ChunkSize = long.MaxValue;
				}

				// The file is opened before the session begins, so a missing file raises Failure
				// without opening a server session.
				inputStream = File.OpenRead(uploadRequest.Metadata.FileName);

				UploadSessionInfo uploadSessionInfo = this._service.BeginDocumentUpload(uploadRequest);
				string sessionID = uploadSessionInfo.SessionId;
				long fileSize = inputStream.Length;
				long chunkSize = uploadSessionInfo.ActualChunkSize;
				long remainder = fileSize % chunkSize;
				long chunks = Convert.ToInt64(Math.Floor((decimal)(fileSize / chunkSize)));

				if (chunkSize >= fileSize)
				{
					chunkSize = fileSize;
					remainder = 0;
					chunks = 1;
				}

				long byteTotal = 0;
				int percentComplete = 0;
				ProgressEventArgs eArgs = new ProgressEventArgs(0, uploadRequest.Target, 0);

				for (long cnt = 0; cnt <= chunks - 1; cnt++)
				{
					byte[] buffer = new byte[chunkSize];
					inputStream.Read(buffer, 0, Convert.ToInt32(chunkSize));
					_service.UploadChunk(sessionID, buffer);

					if (buffer.Length != 0)
					{
						byteTotal += buffer.Length;
						int percentUploaded = (int)Math.Floor((decimal)(byteTotal * 100 / fileSize));
						if (percentUploaded != percentComplete)
						{
							if (eArgs == null)
							{
								eArgs = new ProgressEventArgs(percentUploaded, uploadRequest.Target, byteTotal / 1024);
							}
							else
							{
								eArgs.PercentComplete = percentUploaded;
								eArgs.KBytesTransferred = byteTotal / 1024;
							}
							Progress?.Invoke(eArgs);
							percentComplete = percentUploaded;
						}
					}
				}

				if (remainder > 0)
				{
					byte[] chunk = new byte[remainder];
					inputStream.Read(chunk, 0, Convert.ToInt32(remainder));
					_service.UploadChunk(sessionID, chunk);
					if (chunk.Length != 0)
					{
						byteTotal = byteTotal + chunk.Length;
						int percentUploaded = (int)Math.Floor((decimal)(byteTotal * 100 / fileSize));
						if (percentUploaded != percentComplete)
						{
							if (eArgs == null)
							{
								eArgs = new ProgressEventArgs(percentUploaded, uploadRequest.Target, byteTotal / 1024);
							}
							else
							{
								eArgs.PercentComplete = percentUploaded;
								eArgs.KBytesTransferred = byteTotal / 1024;
							}
							Progress?.Invoke(eArgs);
						}
					}

				}

				// The remote name returned below is the one reported when the session began.
				this._service.CompleteDocumentUpload(sessionID);
				inputStream.Close();
				UploadComplete?.Invoke(new UploadCompleteEventArgs(uploadRequest.Target));
				return uploadSessionInfo.RemoteFullFileName;
			}

			catch (Exception exception)
			{
				inputStream?.Close();
				Failure?.Invoke(new FailureEventArgs(exception, uploadRequest.Target));
			}

			return null;
		}

		/// <summary>
		/// Same document upload flow as UploadApplication, without the workspace check. It returns
		/// RemoteFullFileName and RemoteRepository from BeginDocumentUpload as a pair, or null on
		/// failure.
		/// </summary>
		public Tuple<string,string> UploadDocument(UploadRequest uploadRequest)
		{
			Stream inputStream = null;
			try
			{
				if (uploadRequest.ChunkSize == null)
				{
					uploadRequest.ChunkSize = long.MaxValue;
				}

				inputStream = File.OpenRead(uploadRequest.Metadata.FileName);

				UploadSessionInfo uploadSessionInfo = this._service.BeginDocumentUpload(uploadRequest);
				string sessionID = uploadSessionInfo.SessionId;
				long fileSize = inputStream.Length;
				long chunkSize = uploadSessionInfo.ActualChunkSize;
				long remainder = fileSize % chunkSize;
				long chunks = Convert.ToInt64(Math.Floor((decimal)(fileSize / chunkSize)));

				if (chunkSize >= fileSize)
				{
					chunkSize = fileSize;
					remainder = 0;
					chunks = 1;
				}

				long byteTotal = 0;
				int percentComplete = 0;
				ProgressEventArgs eArgs = new ProgressEventArgs(0, uploadRequest.Target, 0);

				for (long cnt = 0; cnt <= chunks - 1; cnt++)
				{
					byte[] buffer = new byte[chunkSize];
					inputStream.Read(buffer, 0, Convert.ToInt32(chunkSize));
					_service.UploadChunk(sessionID, buffer);

					if (buffer.Length != 0)
					{
						byteTotal += buffer.Length;
						int percentUploaded = (int)Math.Floor((decimal)(byteTotal * 100 / fileSize));
						if (percentUploaded != percentComplete)
						{
							if (eArgs == null)
							{
								eArgs = new ProgressEventArgs(percentUploaded, uploadRequest.Target, byteTotal / 1024);
							}
							else
							{
								eArgs.PercentComplete = percentUploaded;
								eArgs.KBytesTransferred = byteTotal / 1024;
							}
							Progress?.Invoke(eArgs);
							percentComplete = percentUploaded;
						}
					}
				}

				if (remainder > 0)
				{
					byte[] chunk = new byte[remainder];
					inputStream.Read(chunk, 0, Convert.ToInt32(remainder));
					_service.UploadChunk(sessionID, chunk);
					if (chunk.Length != 0)
					{
						byteTotal = byteTotal + chunk.Length;
						int percentUploaded = (int)Math.Floor((decimal)(byteTotal * 100 / fileSize));
						if (percentUploaded != percentComplete)
						{
							if (eArgs == null)
							{
								eArgs = new ProgressEventArgs(percentUploaded, uploadRequest.Target, byteTotal / 1024);
							}
							else
							{
								eArgs.PercentComplete = percentUploaded;
								eArgs.KBytesTransferred = byteTotal / 1024;
							}
							Progress?.Invoke(eArgs);
						}
					}

				}

				this._service.CompleteDocumentUpload(sessionID);
				inputStream.Close();
				UploadComplete?.Invoke(new UploadCompleteEventArgs(uploadRequest.Target));
				return new Tuple<string,string>(uploadSessionInfo.RemoteFullFileName, uploadSessionInfo.RemoteRepository);
			}

			catch (Exception exception)
			{
				inputStream?.Close();
				Failure?.Invoke(new FailureEventArgs(exception, uploadRequest.Target));
			}

			return null;
		}

		/// <summary>
		/// Unlike the transfer methods, this passes any service exception straight to the caller.
		/// </summary>
		public DownloadURLResponse GetFileFieldDownloadURL(DownloadURLRequest downloadURLRequest)
		{
			return this._service.GetFileFieldDownloadURL(downloadURLRequest);
		}

		#region IDispose
		/// Overrides
		public override void Abort()
		{
			// The lifecycle calls, state and events below all forward to the underlying channel,
			// so they act on the live connection rather than on this wrapper.
			this._channel.Abort();
		}

		public override void Close()
		{
			this._channel.Close();
		}

		public override void Close(TimeSpan timeout)
		{
			((ICommunicationObject)this._channel).Close(timeout);
		}

		public override IAsyncResult BeginClose(AsyncCallback callback, object state)
		{
			return ((ICommunicationObject)this._channel).BeginClose(callback, state);
		}

		public override IAsyncResult BeginClose(TimeSpan timeout, AsyncCallback callback, object state)
		{
			return ((ICommunicationObject)this._channel).BeginClose(timeout, callback, state);
		}

		public override void EndClose(IAsyncResult result)
		{
			((ICommunicationObject)this._channel).EndClose(result);
		}

		public override void Open()
		{
			this._channel.Open();
		}

		public override void Open(TimeSpan timeout)
		{
			((ICommunicationObject)this._channel).Open(timeout);
		}

		public override IAsyncResult BeginOpen(AsyncCallback callback, object state)
		{
			return ((ICommunicationObject)this._channel).BeginOpen(callback, state);
		}

		public override IAsyncResult BeginOpen(TimeSpan timeout, AsyncCallback callback, object state)
		{
			return ((ICommunicationObject)this._channel).BeginOpen(timeout, callback, state);
		}

		public override void EndOpen(IAsyncResult result)
		{
			((ICommunicationObject)this._channel).EndOpen(result);
		}

		public override CommunicationState State { get { return this._channel.State; } }

		/// <summary>
		/// Adding or removing a handler here registers it on the channel itself.
		/// </summary>
		public override event EventHandler Closed
		{
			add
			{
				((ICommunicationObject)this._channel).Closed += value;
			}
			remove
			{
				((ICommunicationObject)this._channel).Closed -= value;
			}
		}

		public override event EventHandler Closing
		{
			add
			{
				((ICommunicationObject)this._channel).Closing += value;
			}
			remove
			{
				((ICommunicationObject)this._channel).Closing -= value;
			}
		}

		public override event EventHandler Faulted
		{
			add
			{
				((ICommunicationObject)this._channel).Faulted += value;
			}
			remove
			{
				((ICommunicationObject)this._channel).Faulted -= value;
			}
		}

		public override event EventHandler Opened
		{
			add
			{
				((ICommunicationObject)this._channel).Opened += value;
			}
			remove
			{
				((ICommunicationObject)this._channel).Opened -= value;
			}
		}

		public override event EventHandler Opening
		{
			add
			{
				((ICommunicationObject)this._channel).Opening += value;
			}
			remove
			{
				((ICommunicationObject)this._channel).Opening -= value;
			}
		}

		/// <summary>
		/// Disposes the channel through Dispose(true) when one exists.
		/// </summary>
		public override void Dispose()
		{
			// Dispose of managed and un-managed resources.
			this.Dispose(true);
		}

		/// <summary>
		/// Releases the underlying channel.
		/// </summary>
		/// <param name="disposing">dispose managed and unmanaged resources based on value</param>
		private void Dispose(bool disposing)
		{
			// Check to see if Dispose has already been called.
			if (!this._disposed)
			{
				// Only the channel is released, and a null channel is skipped.
				if (disposing)
				{
					if (null != this._channel)
					{
						((IDisposable)this._channel).Dispose();
					}
				}
			}
		}
		#endregion IDispose

		#region Binding settings

		/// <summary>
		/// Copies the resolved size limits and send timeout onto a named-pipe binding and returns
		/// the same instance.
		/// </summary>
		protected internal override System.ServiceModel.NetNamedPipeBinding UpdateBindingSettings(NetNamedPipeBinding binding)
		{
			binding.MaxBufferSize = this._webConfigFileTransfer.MaxBufferSize;
			binding.MaxBufferPoolSize = this._webConfigFileTransfer.MaxBufferPoolSize;
			binding.MaxReceivedMessageSize = this._webConfigFileTransfer.MaxReceivedMessageSize;
			binding.ReaderQuotas.MaxArrayLength = this._webConfigFileTransfer.MaxArrayLength;
			binding.ReaderQuotas.MaxDepth = this._webConfigFileTransfer.MaxDepth;
			binding.ReaderQuotas.MaxStringContentLength = this._webConfigFileTransfer.MaxStringContentLength;
			binding.SendTimeout = this._webConfigFileTransfer.SendTimeout;
			return binding;
		}

		/// <summary>
		/// The TCP binding gets the same limits, and SendTimeout also becomes the reliable-session
		/// inactivity timeout.
		/// </summary>
		protected internal override System.ServiceModel.NetTcpBinding UpdateBindingSettings(NetTcpBinding binding)
		{
			binding.MaxBufferSize = this._webConfigFileTransfer.MaxBufferSize;
			binding.MaxBufferPoolSize = this._webConfigFileTransfer.MaxBufferPoolSize;
			binding.MaxReceivedMessageSize = this._webConfigFileTransfer.MaxReceivedMessageSize;
			binding.ReaderQuotas.MaxArrayLength = this._webConfigFileTransfer.MaxArrayLength;
			binding.ReaderQuotas.MaxDepth = this._webConfigFileTransfer.MaxDepth;
			binding.ReaderQuotas.MaxStringContentLength = this._webConfigFileTransfer.MaxStringContentLength;
			binding.ReliableSession.InactivityTimeout = this._webConfigFileTransfer.SendTimeout;
			binding.SendTimeout = this._webConfigFileTransfer.SendTimeout;
			return binding;

		}

		/// <summary>
		/// The WS2007Http binding gets the same limits except MaxBufferSize, which this binding
		/// type does not expose. SendTimeout again serves as both the send and the inactivity
		/// timeout.
		/// </summary>
		protected internal override System.ServiceModel.WS2007HttpBinding UpdateBindingSettings(WS2007HttpBinding binding)
		{
			binding.MaxBufferPoolSize = this._webConfigFileTransfer.MaxBufferPoolSize;
			binding.MaxReceivedMessageSize = this._webConfigFileTransfer.MaxReceivedMessageSize;
			binding.ReaderQuotas.MaxArrayLength = this._webConfigFileTransfer.MaxArrayLength;
			binding.ReaderQuotas.MaxDepth = this._webConfigFileTransfer.MaxDepth;
			binding.ReaderQuotas.MaxStringContentLength = this._webConfigFileTransfer.MaxStringContentLength;
			binding.ReliableSession.InactivityTimeout = this._webConfigFileTransfer.SendTimeout;
			binding.SendTimeout = this._webConfigFileTransfer.SendTimeout;
			return binding;
		}
		#endregion Binding Settings

	}
}
