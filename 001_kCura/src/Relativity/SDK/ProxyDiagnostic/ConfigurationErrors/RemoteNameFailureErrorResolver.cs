namespace Relativity.SDK.ProxyDiagnostic.ConfigurationErrors
{
	/// <summary>
	/// Provides an error resolver for unreachable server error messages
	/// </summary>
	internal class RemoteNameFailureErrorResolver : ErrorResolverBase
	{
		/// <summary>
		/// The captured name between quotes fills {0}.
		/// </summary>
		internal RemoteNameFailureErrorResolver()
			: base("The remote name could not be resolved: '(.+)'", "The supplied server '{0}' could not be reached.") { }
	}
}
