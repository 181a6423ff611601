// Stand-in for the platform's file transfer service (IFileTransfer, internal to the client library,
// which lets this assembly see it). Not served yet: each operation answers with Store.NotServed's
// fault.
using System.ServiceModel;
using kCura.Relativity.Client;
using Relativity.SDK.Services.Interfaces;

namespace ServicesServer
{
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, MaxItemsInObjectGraph = int.MaxValue)]
	internal partial class FileTransferService : IFileTransfer
	{
		private readonly Store _store;

		public FileTransferService(Store store)
		{
			_store = store;
		}

		public UploadSessionInfo BeginDocumentUpload(UploadRequest uploadInfo)
		{
			throw Store.NotServed("BeginDocumentUpload");
		}

		public UploadSessionInfo BeginUpload(UploadRequest uploadInfo)
		{
			throw Store.NotServed("BeginUpload");
		}

		public void UploadChunk(string sessionId, byte[] chunk)
		{
			throw Store.NotServed("UploadChunk");
		}

		public void CancelUpload(string sessionId)
		{
			throw Store.NotServed("CancelUpload");
		}

		public void CompleteDocumentUpload(string sessionId)
		{
			throw Store.NotServed("CompleteDocumentUpload");
		}

		public void CompleteUpload(string sessionId, UploadRequest uploadInfo)
		{
			throw Store.NotServed("CompleteUpload");
		}

		public void ClearFile(FileRequest request)
		{
			throw Store.NotServed("ClearFile");
		}

		public DownloadSessionInfo BeginDownload(FileRequest request)
		{
			throw Store.NotServed("BeginDownload");
		}

		public byte[] DownloadChunk(string sessionId, long chunkIndex, long chunkSize)
		{
			throw Store.NotServed("DownloadChunk");
		}

		public void CancelDownload(string sessionId)
		{
			throw Store.NotServed("CancelDownload");
		}

		public DownloadResponse CompleteDownload(string sessionId)
		{
			throw Store.NotServed("CompleteDownload");
		}

		public DownloadURLResponse GetFileFieldDownloadURL(DownloadURLRequest downloadUrlRequest)
		{
			throw Store.NotServed("GetFileFieldDownloadURL");
		}
	}
}
