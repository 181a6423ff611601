/*
 * Event args holding the new query cache manager instance token string.
 */
namespace kCura.Relativity.Client
{
	class QueryCacheManagerInstanceTokenChangedEventArgs
	{
		public string QueryCacheManagerInstanceToken
		{
			get;
			set;
		}

	}
}
