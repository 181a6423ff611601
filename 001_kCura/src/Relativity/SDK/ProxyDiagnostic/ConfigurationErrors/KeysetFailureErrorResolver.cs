/*
 * Turns the keyset-missing message into advice about the IIS account's access to the private key.
 */
namespace Relativity.SDK.ProxyDiagnostic.ConfigurationErrors
{
	/// <summary>
	/// Provides an error resolver for keyset error messages
	/// </summary>
	internal class KeysetFailureErrorResolver : ErrorResolverBase
	{
		/// <summary>
		/// The pattern has no group, so on a match the text is returned unformatted.
		/// </summary>
		internal KeysetFailureErrorResolver()
			: base("Keyset does not exist",
				"The account that IIS is running under does not have sufficient permissions to the private key of the certificate referred to by the server-side CertificateFindValue.  Via the 'Certificates' snap-in of the Microsoft Management Console, give the appropriate account permissions to the private key.") { }
	}
}
