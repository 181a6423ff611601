// Stand-in for the platform's file transfer service (IFileTransfer, internal to the client library,
// which lets this assembly see it). Files move in chunks, each chunk its own call, within upload
// and download sessions kept here by session ID; chunks are at most half the message quota (base64
// text plus the envelope fit in it).
// - A document's native file (BeginDocumentUpload, UploadChunk, CompleteDocumentUpload) goes to the
//   Store's file share under the remote path that the session names. The platform would then file
//   it with the document; here the client creates the document with that path in its reserved
//   __RemoteFilePath__ field, and a download of the document's "Relativity Native" reads the share
//   at the path stored there.
// - A file field's file (BeginUpload, UploadChunk, CompleteUpload) is kept in the artifact's field
//   as a FileValue (the file's name and bytes); ClearFile empties the field.
// - BeginDownload serves a FileRequest's FileToken from the file share, else the target's file.
// - GetFileFieldDownloadURL answers with a URL under the request's BaseURI that names the target
//   (FileFieldDownload/{ID}); the stand-in serves that page under its own root, with an
//   HttpListener beside WCF's, so callers give the stand-in's root as BaseURI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using kCura.Relativity.Client;
using Relativity.SDK.Services.Interfaces;

namespace ServicesServer
{
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, MaxItemsInObjectGraph = int.MaxValue)]
	internal partial class FileTransferService : IFileTransfer, IDisposable
	{
		private const long MAX_CHUNK_SIZE = ServicesHost.MAX_MESSAGE_SIZE / 2;
		private const string FILE_SHARE = "Files";
		private const string NATIVE_FIELD = "Relativity Native";
		private const string REMOTE_FILE_PATH_FIELD = "__RemoteFilePath__";
		private const string SIMPLE_FILE_NAME_FIELD = "__SimpleFileName__";
		private const string DOWNLOAD_PAGE = "FileFieldDownload/";
		private const string NO_SESSION = "No transfer session {0}.";
		private const string NOT_FOUND = "No artifact with ID {0} (or the GUID given) in workspace {1}.";
		private const string EMPTY = "The field holds no file.";

		private readonly Store _store;
		private readonly string _downloadPage;
		private readonly Dictionary<string, UploadSession> _uploads = new Dictionary<string, UploadSession>();
		private readonly Dictionary<string, FileValue> _downloads = new Dictionary<string, FileValue>();
		private readonly Dictionary<string, TargetField> _downloadURLs = new Dictionary<string, TargetField>();
		private HttpListener _listener;

		/// <param name="root">The services root, under which the download page is served.</param>
		public FileTransferService(Store store, Uri root)
		{
			_store = store;
			// The host wildcard that WCF's HttpListener took under Mono: with it, this listener
			// shares WCF's socket, while a prefix on 127.0.0.1 would bind the port a second time.
			_downloadPage = "http://+:" + root.Port + root.AbsolutePath + DOWNLOAD_PAGE;
		}

		private class UploadSession
		{
			public UploadRequest Request;
			public string RemotePath;
			public readonly MemoryStream Received = new MemoryStream();
		}

		private static FaultException<FileTransferFault> TransferFault(string message)
		{
			return new FaultException<FileTransferFault>(new FileTransferFault(), message);
		}

		private static long ChunkSize(long? requested)
		{
			return Math.Min(requested ?? MAX_CHUNK_SIZE, MAX_CHUNK_SIZE);
		}

		/// <summary>
		/// The field that a target names, by its ID, name or GUID.
		/// </summary>
		private static Field FieldOf(TargetField target, object value = null)
		{
			Field field = new Field(target.FieldId, target.FieldName, value, FieldCategory.Generic, FieldType.File);
			if (target.FieldGuid != Guid.Empty)
			{
				field.ArtifactGuids.Add(target.FieldGuid);
			}
			return field;
		}

		/// <summary>
		/// The target's artifact, or null when the workspace has none.
		/// </summary>
		private StoredArtifact ArtifactOf(TargetField target)
		{
			return Store.Find(_store.Workspace(target.WorkspaceId), target.ObjectArtifactId, target.ObjectArtifactGuid == Guid.Empty ? (Guid?)null : target.ObjectArtifactGuid);
		}

		/// <summary>
		/// The target's artifact; refused with InvalidObjectArtifactIdFault when the workspace has none.
		/// </summary>
		private StoredArtifact RequireArtifact(TargetField target)
		{
			StoredArtifact artifact = ArtifactOf(target);
			if (artifact == null)
			{
				throw new FaultException<InvalidObjectArtifactIdFault>(new InvalidObjectArtifactIdFault(target.ObjectArtifactId), string.Format(NOT_FOUND, target.ObjectArtifactId, target.WorkspaceId));
			}
			return artifact;
		}

		/// <summary>
		/// The file that the target's artifact holds (a document's native file for "Relativity
		/// Native"), or null when none.
		/// </summary>
		private FileValue FileOf(StoredArtifact artifact, TargetField target)
		{
			if (string.Equals(target.FieldName, NATIVE_FIELD, StringComparison.OrdinalIgnoreCase))
			{
				string path = artifact.Read(new Field(REMOTE_FILE_PATH_FIELD)).Value as string;
				byte[] data;
				return path != null && _store.Files.TryGetValue(path, out data) ? new FileValue(artifact.Read(new Field(SIMPLE_FILE_NAME_FIELD)).Value as string, data) : null;
			}
			Field field = artifact.FieldFor(FieldOf(target));
			return field == null ? null : field.Value as FileValue;
		}

		private UploadSession TakeUpload(string sessionId)
		{
			UploadSession session;
			if (!_uploads.TryGetValue(sessionId, out session))
			{
				throw TransferFault(string.Format(NO_SESSION, sessionId));
			}
			_uploads.Remove(sessionId);
			if (session.Received.Length != session.Request.Metadata.FileSize)
			{
				throw new FaultException<FileSizeMismatchFault>(new FileSizeMismatchFault(session.Received.Length, session.Request.Metadata.FileSize), "The file's size differs from the upload request's.");
			}
			return session;
		}

		private FileValue Download(string sessionId)
		{
			FileValue file;
			if (!_downloads.TryGetValue(sessionId, out file))
			{
				throw TransferFault(string.Format(NO_SESSION, sessionId));
			}
			return file;
		}

		public UploadSessionInfo BeginDocumentUpload(UploadRequest uploadInfo)
		{
			lock (_store.Lock)
			{
				_store.RequireUser(uploadInfo.Token, m => new FileTransferFault());
				string sessionID = Guid.NewGuid().ToString("N");
				string remotePath = FILE_SHARE + "/" + sessionID + "/" + Path.GetFileName(uploadInfo.Metadata.FileName);
				_uploads[sessionID] = new UploadSession { Request = uploadInfo, RemotePath = remotePath };
				return new UploadSessionInfo { SessionId = sessionID, ActualChunkSize = ChunkSize(uploadInfo.ChunkSize), RemoteFullFileName = remotePath, RemoteRepository = FILE_SHARE };
			}
		}

		public UploadSessionInfo BeginUpload(UploadRequest uploadInfo)
		{
			lock (_store.Lock)
			{
				_store.RequireUser(uploadInfo.Token, m => new FileTransferFault());
				RequireArtifact(uploadInfo.Target);
				string sessionID = Guid.NewGuid().ToString("N");
				_uploads[sessionID] = new UploadSession { Request = uploadInfo };
				return new UploadSessionInfo { SessionId = sessionID, ActualChunkSize = ChunkSize(uploadInfo.ChunkSize) };
			}
		}

		public void UploadChunk(string sessionId, byte[] chunk)
		{
			lock (_store.Lock)
			{
				UploadSession session;
				if (!_uploads.TryGetValue(sessionId, out session))
				{
					throw TransferFault(string.Format(NO_SESSION, sessionId));
				}
				session.Received.Write(chunk, 0, chunk.Length);
			}
		}

		public void CancelUpload(string sessionId)
		{
			lock (_store.Lock)
			{
				_uploads.Remove(sessionId);
			}
		}

		public void CompleteDocumentUpload(string sessionId)
		{
			lock (_store.Lock)
			{
				UploadSession session = TakeUpload(sessionId);
				_store.Files[session.RemotePath] = session.Received.ToArray();
			}
		}

		public void CompleteUpload(string sessionId, UploadRequest uploadInfo)
		{
			lock (_store.Lock)
			{
				UploadSession session = TakeUpload(sessionId);
				FileValue file = new FileValue(Path.GetFileName(session.Request.Metadata.FileName), session.Received.ToArray());
				RequireArtifact(session.Request.Target).Write(FieldOf(session.Request.Target, file));
			}
		}

		public void ClearFile(FileRequest request)
		{
			lock (_store.Lock)
			{
				_store.RequireUser(request.Token, m => new FileTransferFault());
				Field field = RequireArtifact(request.Target).FieldFor(FieldOf(request.Target));
				if (field != null)
				{
					field.Value = null;
				}
			}
		}

		public DownloadSessionInfo BeginDownload(FileRequest request)
		{
			lock (_store.Lock)
			{
				_store.RequireUser(request.Token, m => new FileTransferFault());
				FileValue file;
				if (request.FileToken != null)
				{
					byte[] data;
					if (!_store.Files.TryGetValue(request.FileToken, out data))
					{
						throw TransferFault("No file for the file token " + request.FileToken + ".");
					}
					file = new FileValue(request.FileToken, data);
				}
				else if ((file = FileOf(RequireArtifact(request.Target), request.Target)) == null)
				{
					throw new FaultException<EmptyFieldFault>(new EmptyFieldFault(request.Target.ObjectArtifactId, request.Target.FieldName), EMPTY);
				}
				string sessionID = Guid.NewGuid().ToString("N");
				long chunkSize = ChunkSize(request.ChunkSize);
				_downloads[sessionID] = file;
				return new DownloadSessionInfo { SessionId = sessionID, ActualChunkSize = chunkSize, ChunkCount = (file.Data.Length + chunkSize - 1) / chunkSize, TotalFileSize = file.Data.Length };
			}
		}

		public byte[] DownloadChunk(string sessionId, long chunkIndex, long chunkSize)
		{
			lock (_store.Lock)
			{
				FileValue file = Download(sessionId);
				long offset = chunkIndex * chunkSize;
				byte[] chunk = new byte[Math.Min(chunkSize, file.Data.Length - offset)];
				Array.Copy(file.Data, offset, chunk, 0, chunk.Length);
				return chunk;
			}
		}

		public void CancelDownload(string sessionId)
		{
			lock (_store.Lock)
			{
				_downloads.Remove(sessionId);
			}
		}

		public DownloadResponse CompleteDownload(string sessionId)
		{
			lock (_store.Lock)
			{
				FileValue file = Download(sessionId);
				_downloads.Remove(sessionId);
				return new DownloadResponse { Metadata = new FileMetadata { FileName = file.Path, FileSize = file.Data.Length } };
			}
		}

		public DownloadURLResponse GetFileFieldDownloadURL(DownloadURLRequest downloadUrlRequest)
		{
			lock (_store.Lock)
			{
				_store.RequireUser(downloadUrlRequest.Token, m => new FileTransferFault());
				TargetField target = downloadUrlRequest.Target;
				StoredArtifact artifact = ArtifactOf(target);
				if (artifact == null || FileOf(artifact, target) == null)
				{
					return new DownloadURLResponse { Success = false, Message = artifact == null ? string.Format(NOT_FOUND, target.ObjectArtifactId, target.WorkspaceId) : EMPTY };
				}
				if (_listener == null)
				{
					_listener = new HttpListener();
					_listener.Prefixes.Add(_downloadPage);
					_listener.Start();
					_listener.BeginGetContext(Serve, _listener);
				}
				string id = Guid.NewGuid().ToString("N");
				_downloadURLs[id] = target;
				return new DownloadURLResponse { Success = true, URL = new Uri(downloadUrlRequest.BaseURI, DOWNLOAD_PAGE + id).ToString() };
			}
		}

		/// <summary>
		/// Answers a request for the download page: the current file of the target that the URL's
		/// ID names, else 404.
		/// </summary>
		private void Serve(IAsyncResult result)
		{
			HttpListener listener = (HttpListener)result.AsyncState;
			if (!listener.IsListening)
			{
				return;
			}
			HttpListenerContext context = listener.EndGetContext(result);
			listener.BeginGetContext(Serve, listener);
			FileValue file = null;
			lock (_store.Lock)
			{
				TargetField target;
				StoredArtifact artifact;
				if (_downloadURLs.TryGetValue(context.Request.Url.Segments.Last(), out target) && (artifact = ArtifactOf(target)) != null)
				{
					file = FileOf(artifact, target);
				}
			}
			using (HttpListenerResponse response = context.Response)
			{
				if (file == null)
				{
					response.StatusCode = (int)HttpStatusCode.NotFound;
					return;
				}
				response.ContentType = "application/octet-stream";
				response.AddHeader("Content-Disposition", "attachment; filename=\"" + file.Path + "\"");
				response.ContentLength64 = file.Data.Length;
				response.OutputStream.Write(file.Data, 0, file.Data.Length);
			}
		}

		public void Dispose()
		{
			lock (_store.Lock)
			{
				if (_listener != null)
				{
					_listener.Close();
				}
			}
		}
	}
}
