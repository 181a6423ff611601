namespace kCura.Relativity.Client
{
    /// <summary>
    /// Represents the event handler that is raised when a download by a caller of the ArtifactManager is completed.
    /// </summary>
    /// <param name="eventArgs">An instance of <see cref="DownloadCompleteEventArgs"/> that contains the instance of <see cref="DTOs.DownloadResponse"/> from the Web Service and the executing package's WorkspaceID and GroupID.</param>
    public delegate void DownloadCompleteEventHandler(DownloadCompleteEventArgs eventArgs);
}
