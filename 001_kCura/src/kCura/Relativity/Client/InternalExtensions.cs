/*
 * Converts artifact manager settings into the file transfer settings that the proxy constructors
 * accept.
 */
using kCura.EventHandler;


namespace kCura.Relativity.Client
{
	/// <summary>
	/// Set of extensions that should only work internally to Relativity Client.
	/// </summary>
	internal static class InternalExtensions
	{
		#region ArtifactManagerSettings

		internal static FileTransferSettings ToFileTransferSettings(this ArtifactManagerSettings ams)
		{
			FileTransferSettings ftSettings = null;
			// A null source yields null, which the proxy constructors treat as a request for the
			// default configuration. Ten properties are copied one to one, and every other
			// FileTransferSettings property keeps its default.
			if (ams != null)
			{
				ftSettings = new FileTransferSettings()
				{
					CertificateFindValue = ams.CertificateFindValue,
					CertificateValidation = ams.CertificateValidation,
					MaxArrayLength = ams.MaxArrayLength,
					MaxBufferPoolSize = ams.MaxBufferPoolSize,
					MaxBufferSize = ams.MaxBufferSize,
					MaxConnectionRetries = ams.MaxConnectionRetries,
					MaxDepth = ams.MaxDepth,
					MaxReceivedMessageSize = ams.MaxReceivedMessageSize,
					MaxStringContentLength = ams.MaxStringContentLength,
					SendTimeout = ams.SendTimeout
				};
			}
			return ftSettings;
		}
		#endregion ArtifactManagerSettings
	}
}
