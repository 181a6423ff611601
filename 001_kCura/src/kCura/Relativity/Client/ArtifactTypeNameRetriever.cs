using System;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Wrapper to abstract calls to retrieve ArtifactType Name by Guid.
	/// </summary>
	internal class ArtifactTypeNameRetriever
	{
		/// <summary>
		/// Reader to retrieve data from.
		/// </summary>
		public IRSAPIArtifactTypeReader RSAPIArtifactTypeReader { get; set; }

		/// <summary>
		/// Instantiates a new ArtifactTypeNameRetriever using a given IRSAPIArtifactTypeReader.
		/// </summary>
		public ArtifactTypeNameRetriever(IRSAPIArtifactTypeReader rsapiHelper)
		{
			RSAPIArtifactTypeReader = rsapiHelper;
		}

		/// <summary>
		/// Retrieves the ArtifactTypeName matching a given ArtifactTypeGuid.
		/// </summary>
		/// <param name="workspaceID"></param>
		/// <param name="artifactTypeGuid"></param>
		/// <returns></returns>
		public string RetrieveArtifactTypeNameWithCaching(int workspaceID, Guid artifactTypeGuid)
		{
			// Null means a cache miss. Names that cannot be found are never cached, so each later
			// call asks the reader again.
			string artifactTypeName = ArtifactTypeCache.GetArtifactTypeName(workspaceID, artifactTypeGuid);
			if (artifactTypeName == null)
			{
				artifactTypeName = RetrieveArtifactTypeNameWithRSAPI(workspaceID, artifactTypeGuid);
				if (artifactTypeName != null)
				{
					// A name stored here is kept for the life of the process. A later rename on
					// the server will not show up through this method.
					ArtifactTypeCache.SetArtifactTypeEntry(workspaceID, artifactTypeGuid, artifactTypeName);
				}
			}
			return artifactTypeName;
		}

		/// <summary>
		/// Retrieves the ArtifactTypeName matching a given ArtifactTypeGuid using RSAPI.
		/// </summary>
		/// <param name="workspaceID"></param>
		/// <param name="artifactTypeGuid"></param>
		/// <returns></returns>
		public virtual string RetrieveArtifactTypeNameWithRSAPI(int workspaceID, Guid artifactTypeGuid)
		{
			// Virtual so the lookup can be overridden without going through the reader.
			return RSAPIArtifactTypeReader.GetArtifactTypeNameByArtifactTypeGuid(workspaceID, artifactTypeGuid);
		}
	}
}
