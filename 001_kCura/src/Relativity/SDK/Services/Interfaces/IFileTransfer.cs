/*
 * Internal WCF contract for moving file contents in pieces. An upload starts with BeginUpload or
 * BeginDocumentUpload, which return UploadSessionInfo; the chunk, cancel and complete calls are
 * then keyed by a sessionId string. Downloads follow the same shape with BeginDownload,
 * DownloadChunk, CancelDownload and CompleteDownload, while ClearFile and GetFileFieldDownloadURL
 * are single calls. Operations use the default OperationContract, which is request-reply.
 */
using System.ServiceModel;
using System.Xml.Serialization;
using kCura.Relativity.Client;

namespace Relativity.SDK.Services.Interfaces
{
	[ServiceContract(Namespace="http://services.vendor.example/Relativity.SDK/03/2012")]
	internal interface IFileTransfer {
		[OperationContract]
		[FaultContract(typeof(FileTransferFault))]
		[FaultContract(typeof(InvalidFieldIdFault))]
		[FaultContract(typeof(InvalidObjectArtifactIdFault))]
		[FaultContract(typeof(InvalidWorkspaceIdFault))]
		UploadSessionInfo BeginDocumentUpload(UploadRequest uploadInfo);

		/// <summary>
		/// Declares three faults that BeginDocumentUpload does not: missing file field, no
		/// overwrite and operation in progress.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(FileTransferFault))]
		[FaultContract(typeof(InvalidFieldIdFault))]
		[FaultContract(typeof(InvalidObjectArtifactIdFault))]
		[FaultContract(typeof(InvalidWorkspaceIdFault))]
		[FaultContract(typeof(MissingFileFieldFault))]
		[FaultContract(typeof(NoOverwriteFault))]
		[FaultContract(typeof(OperationInProgressFault))]
		UploadSessionInfo BeginUpload(UploadRequest uploadInfo);

		[OperationContract]
		[FaultContract(typeof(FileTransferFault))]
		void UploadChunk(string sessionId, byte[] chunk);

		[OperationContract]
		[FaultContract(typeof(FileTransferFault))]
		void CancelUpload(string sessionId);

		[OperationContract]
		[FaultContract(typeof(FileSizeMismatchFault))]
		[FaultContract(typeof(FileTransferFault))]
		void CompleteDocumentUpload(string sessionId);

		/// <summary>
		/// Unlike CompleteDocumentUpload, this takes the UploadRequest again along with the session
		/// ID; both declare FileSizeMismatchFault.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(FileSizeMismatchFault))]
		[FaultContract(typeof(FileTransferFault))]
		void CompleteUpload(string sessionId, UploadRequest uploadInfo);

		[OperationContract]
		[FaultContract(typeof(FileTransferFault))]
		[FaultContract(typeof(InvalidFieldIdFault))]
		[FaultContract(typeof(InvalidObjectArtifactIdFault))]
		[FaultContract(typeof(InvalidWorkspaceIdFault))]
		[FaultContract(typeof(MissingFileFieldFault))]
		void ClearFile(FileRequest request);

		/// <summary>
		/// This is the only operation that declares EmptyFieldFault.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(EmptyFieldFault))]
		[FaultContract(typeof(FileTransferFault))]
		[FaultContract(typeof(InvalidFieldIdFault))]
		[FaultContract(typeof(InvalidObjectArtifactIdFault))]
		[FaultContract(typeof(InvalidWorkspaceIdFault))]
		[FaultContract(typeof(MissingFileFieldFault))]
		DownloadSessionInfo BeginDownload(FileRequest request);

		/// <summary>
		/// Chunk index and size are both long and are passed on every call, so the caller picks the
		/// chunk size.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(FileTransferFault))]
		byte[] DownloadChunk(string sessionId, long chunkIndex, long chunkSize);

		[OperationContract]
		[FaultContract(typeof(FileTransferFault))]
		void CancelDownload(string sessionId);

		[OperationContract]
		[FaultContract(typeof(FileTransferFault))]
		DownloadResponse CompleteDownload(string sessionId);

		/// <summary>
		/// Returns a URL response rather than bytes and takes no session ID.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(FileTransferFault))]
		DownloadURLResponse GetFileFieldDownloadURL(DownloadURLRequest downloadUrlRequest);
	}
}
