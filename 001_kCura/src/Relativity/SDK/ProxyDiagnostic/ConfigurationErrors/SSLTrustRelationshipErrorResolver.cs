/*
 * Recognises the SSL/TLS trust failure and returns two possible causes, an untrusted certificate
 * authority and a server name that does not match the certificate.
 */
namespace Relativity.SDK.ProxyDiagnostic.ConfigurationErrors
{
	/// <summary>
	/// Provides an error resolver for untrusted Certificate Authorities or mismatched SubjectNames
	/// </summary>
	internal class SSLTrustRelationshipErrorResolver : ErrorResolverBase
	{
		/// <summary>
		/// The base formatter only marks a match; its text is never returned.
		/// </summary>
		internal SSLTrustRelationshipErrorResolver()
			: base("The underlying connection was closed: Could not establish trust relationship for the SSL/TLS secure channel.", "[text]") { }
		public override string AttemptMatch(string inputErrorMessage)
		{
			string returnResolution = base.AttemptMatch(inputErrorMessage);

			// On a match the two fixed causes are joined by a CRLF; on no match the base null
			// passes through.
			if (!string.IsNullOrWhiteSpace(returnResolution))
			{
				return string.Format("{0}{1}{2}",
										"The Certificate Authority of the server's certificate is not trusted by the client.  " +
										"If the server is using a self-signed certificate, install that certificate on the client " +
										"in the Trusted Root Certification Authorities of the Local Machine if you trust it.",
										"\r\n",
										"The specified server name does not match the SubjectName value of the certificate of the HTTPS binding in IIS.  " +
										"Either use a different certificate on the server, or use a client-side server name that matches against the SubjectName."
										);
			}

			return returnResolution;
		}
	}
}
