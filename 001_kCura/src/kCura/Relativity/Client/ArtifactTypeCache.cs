namespace kCura.Relativity.Client
{
	using System;
	using System.Runtime.Caching;

	/// <summary>
	/// Wrapper for access to cached ArtifactType name from rsapi lookups.
	/// </summary>
	internal static class ArtifactTypeCache
	{
		#region Private "Members"

		/// <summary>
		/// Cache object for ArtifactType name lookups.
		/// </summary>
		private static MemoryCache _cache;

		/// <summary>
		/// Cache policy set to not expire.
		/// </summary>
		private static readonly CacheItemPolicy _kCachePolicy;

		#endregion

		#region "Constructor"

		/// <summary>
		/// Initialize a static instance of an ArtifactType name from Guid contextual cache.
		/// </summary>
		static ArtifactTypeCache()
		{
			// With no sliding expiration and no absolute expiration set, an entry stays until it
			// is removed or evicted under memory pressure.
			_kCachePolicy = new CacheItemPolicy { SlidingExpiration = ObjectCache.NoSlidingExpiration };
			_cache = new MemoryCache("ArtifactType");
		}

		#endregion

		/// <summary>
		/// Retrieve an ArtifactType name by Workspace ArtifactID and ArtifactTypeGuid.
		/// </summary>
		/// <param name="workspaceID"></param>
		/// <param name="artifactTypeGuid"></param>
		/// <returns></returns>
		public static string GetArtifactTypeName(int workspaceID, Guid artifactTypeGuid)
		{
			string cacheKey = BuildCacheKey(workspaceID, artifactTypeGuid);
			// The cast gives null when the key is missing. Every value set here is a string.
			var result = (string) _cache.Get(cacheKey);
			return result;
		}

		/// <summary>
		/// Populates an ArtifactType name in the contextual cache.
		/// </summary>
		/// <param name="workspaceID"></param>
		/// <param name="guid"></param>
		/// <param name="artifactTypeName"></param>
		public static void SetArtifactTypeEntry(int workspaceID, Guid guid, string artifactTypeName)
		{
			var cacheKey = BuildCacheKey(workspaceID, guid);
			_cache.Set(cacheKey, artifactTypeName, _kCachePolicy);
		}

		/// <summary>
		/// Builds a cache key based upon a workspace ArtifactID and an ArtifactTypeGuid.
		/// </summary>
		/// <param name="workspaceID"></param>
		/// <param name="guid"></param>
		/// <returns></returns>
		private static string BuildCacheKey(int workspaceID, Guid guid)
		{
			// Upper-casing the guid makes the key text independent of letter case. Example:
			// workspace 1017 gives "1017 " followed by the guid in capitals.
			return string.Format("{0} {1}", workspaceID.ToString(), guid.ToString().ToUpperInvariant());
		}
	}
}
