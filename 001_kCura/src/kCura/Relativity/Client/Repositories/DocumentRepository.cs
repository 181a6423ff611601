using System;
using System.Collections.Generic;
using System.IO;

using kCura.Relativity.Client.DTOs;

namespace kCura.Relativity.Client.Repositories
{
    /// <summary>
    /// Provides methods to read, edit and manage documents
    /// </summary>
    public class DocumentRepository : GenericRepository<Document>
    {
        internal DocumentRepository(IRSAPIClient artifactManager) : base(artifactManager)
        {
        }
        /// <summary>
        /// Downloads the native for the specified document, into a stream
        /// </summary>
        /// <param name="document">The document whose native should be downloaded</param>
        /// <returns>Both streaming and non-streaming information about the downloaded native</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="document"/> was null</exception>
        public KeyValuePair<DownloadResponse, Stream> DownloadNative(Document document)
        {
            FileRequest fileRequest = CreateDocumentNativeDownloadFileRequest(document);

            // The caller owns the returned stream and must dispose of it.
            return ((IFileTransferService)this.ArtifactManager).Download(fileRequest);
        }

        /// <summary>
        /// Downloads the native for the specified document, into a file
        /// </summary>
        /// <param name="document">The document whose native should be downloaded</param>
        /// <param name="outputPath">The path, including the filename, into which the native should be downloaded</param>
        /// <returns>Non-streaming information about the downloaded native</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="document"/> was null</exception>
        /// <exception cref="ArgumentNullException"><paramref name="outputPath"/> was null</exception>
        public DownloadResponse DownloadNative(Document document, string outputPath)
        {
            FileRequest fileRequest = CreateDocumentNativeDownloadFileRequest(document);

            return ((IFileTransferService)this.ArtifactManager).Download(fileRequest, outputPath);
        }

        private FileRequest CreateDocumentNativeDownloadFileRequest(Document document)
        {
            if (document == null) { throw new ArgumentNullException("document"); }

            // Carries the client's current token and workspace, so the document must belong to
            // that workspace.
            FileRequest fileRequest = new FileRequest(ArtifactManager.APIOptions);
            // The native file is addressed by field name; leaving the field IDs at zero means the
            // name is what selects the file.
            fileRequest.Target.FieldName = "Relativity Native";
            fileRequest.Target.ObjectArtifactId = document.ArtifactID;
            return fileRequest;
        }
    }
}
