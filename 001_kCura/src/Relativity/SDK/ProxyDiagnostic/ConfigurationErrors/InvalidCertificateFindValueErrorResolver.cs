/*
 * Recognises the missing-certificate message for a subject-name search in the local machine's
 * personal store and echoes the searched value back in the advice.
 */
namespace Relativity.SDK.ProxyDiagnostic.ConfigurationErrors
{
	/// <summary>
	/// Provides an error resolver for invalid CertificateFindValues
	/// </summary>
	internal class InvalidCertificateFindValueErrorResolver : ErrorResolverBase
	{
		/// <summary>
		/// The one (.+) group supplies {0}.
		/// </summary>
		internal InvalidCertificateFindValueErrorResolver()
			: base("Cannot find the X.509 certificate using the following search criteria: StoreName 'My', StoreLocation 'LocalMachine', FindType 'FindBySubjectName', FindValue '(.+)'",
				"The value '{0}' was specified as the server-side CertificateFindValue, but a matching certificate couldn't be found.  Double check the name and spelling and ensure the certificate is in the correct Certificate Store.") { }
	}
}
