namespace kCura.Relativity.Client
{
	/// <summary>
	/// Values shared with the callers of the services.
	/// </summary>
	public static class ExternalExtensions
	{
		/// <summary>
		/// The data-contract namespace of the current API's wire types.
		/// </summary>
		public const string CURRENT_API_NS = "http://services.kcura.com/Relativity.SDK/03/2012";
	}
}
