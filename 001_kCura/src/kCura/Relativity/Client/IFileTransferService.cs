using System;
using kCura.Relativity.Client.DTOs;
using System.Collections.Generic;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Provides all the methods necessary for an application that can use RSAPI.FileManager to Upload and Download
	/// legacy and next-gen Relativity file attachments.
	/// </summary>
	public interface IFileTransferService
	{
		/// <summary>
		/// Downloads a file (or partial file) that is attached to the supplied artifactId (ObjectId) and fieldArtifactId (FileFieldId).
		/// </summary>
		/// <param name="fileRequest">Properties to locate the binary file on the server to download, as well
		/// as specify start and end bytes of the file to download.</param>
		/// <returns>The download response paired with the stream of the downloaded file.</returns>
		KeyValuePair<DownloadResponse, System.IO.Stream> Download(FileRequest fileRequest);

		/// <summary>
		/// Downloads a file (or partial file) that is attached to the supplied artifactId (ObjectId) and fieldArtifactId (FileFieldId).
		/// </summary>
		/// <param name="fileRequest">Properties to locate the binary file on the server to download, as well as specify start and end bytes of the file to download.</param>
		/// <param name="outputPath">The local file on the computer to write the file from the network to.</param>
		/// <returns>
		/// The response of the download.
		/// </returns>
		DownloadResponse Download(FileRequest fileRequest, string outputPath);

		/// <summary>
		/// Uploads the specified source stream.
		/// </summary>
		/// <param name="uploadRequest">Properties for where and what to upload.</param>
		void Upload(UploadRequest uploadRequest);

		/// <summary>
		/// Clear any cached information and to unlock the file for batched operations.
		/// </summary>
		/// <param name="fileRequest">Properties to locate the binary file on the server to download, as well
		/// as specify start and end bytes of the file to download.</param>
		void Clear(FileRequest fileRequest);

		/// <summary>
		/// Gets a URL to download a file attached to a file field on an artifact. This method is used to obtain a URL to a file downloaded from NFS or ISS.
		/// </summary>
		/// <returns>The URL and Guid on transaction.</returns>
		DownloadURLResponse GetFileFieldDownloadURL(DownloadURLRequest downloadUrlRequest);

		/// <summary>
		/// Raised when a call to DownloadAsync is cancelled.
		/// </summary>
		event CancelEventHandler Cancel;

		/// <summary>
		/// Raised when the response from the web service is complete for DownloadAsync calls.
		/// </summary>
		event DownloadCompleteEventHandler DownloadComplete;

		/// <summary>
		/// Raised when a WSE call receives a fault for a Web Service call API consumers make to RelativityStorage.
		/// </summary>
		event FailureEventHandler Failure;

		/// <summary>
		/// Raised when the async calls are called by consumers to update clients about file progress.
		/// </summary>
		event ProgressEventHandler Progress;

		/// <summary>
		/// Raised when the response from the web service is complete for UploadAsync calls.
		/// </summary>
		event UploadCompleteEventHandler UploadComplete;
	}
}
