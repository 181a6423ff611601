/*
 * Recognises a missing base address for a scheme and names that scheme in the advice.
 */
namespace Relativity.SDK.ProxyDiagnostic.ConfigurationErrors
{
	/// <summary>
	/// Provides an error resolver for missing IIS baseAddresses
	/// </summary>
	internal class NoBaseAddressErrorResolver : ErrorResolverBase
	{
		/// <summary>
		/// Only the scheme is captured; every {0} repeats it, and the binding part is matched but
		/// dropped.
		/// </summary>
		internal NoBaseAddressErrorResolver()
			: base(
				"Could not find a base address that matches scheme (.+) for the endpoint with binding .*",
				"The protocol '{0}' has not been configured correctly.  " +
				"Ensure that all necessary Windows features are installed, " +
				"that '{0}' has been added to the list of Enabled Protocols for " +
				"the IIS application, and the site has a binding for '{0}'."
			) { }
	}
}
