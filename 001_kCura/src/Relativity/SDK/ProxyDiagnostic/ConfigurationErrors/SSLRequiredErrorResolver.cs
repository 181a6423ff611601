namespace Relativity.SDK.ProxyDiagnostic.ConfigurationErrors
{
	/// <summary>
	/// Provides an error resolver for servers requiring SSL
	/// </summary>
	internal class SSLRequiredErrorResolver : ErrorResolverBase
	{
		/// <summary>
		/// Matches the status text anywhere in the message. There are no groups.
		/// </summary>
		internal SSLRequiredErrorResolver()
			: base("403.4 - Forbidden", "A connection attempt was made with HTTP, but the server requires SSL.") { }
	}
}
