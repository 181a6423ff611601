namespace Relativity.SDK.ProxyDiagnostic.ConfigurationErrors
{
	/// <summary>
	/// Provides an error resolver for servers with invalid hostnames
	/// </summary>
	internal class InvalidURIErrorResolver : ErrorResolverBase
	{
		/// <summary>
		/// Has no capture groups, so the fixed resolution text is returned as is.
		/// </summary>
		internal InvalidURIErrorResolver()
			: base("Invalid URI: The hostname could not be parsed.",
				"The supplied server is in an invalid format. Check for any typing mistakes.") { }
	}
}
