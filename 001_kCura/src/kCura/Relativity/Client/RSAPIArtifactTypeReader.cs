namespace kCura.Relativity.Client
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Reads ArtifactType names through an RSAPI client.
	/// </summary>
	internal class RSAPIArtifactTypeReader : IRSAPIArtifactTypeReader
	{
		/// <summary>
		/// Client used for the lookups.
		/// </summary>
		private IRSAPIClient _proxy;

		/// <summary>
		/// Initializes a new instance of the <see cref="RSAPIArtifactTypeReader" /> class.
		/// </summary>
		/// <param name="proxy">The client to read from.</param>
		public RSAPIArtifactTypeReader(IRSAPIClient proxy)
		{
			_proxy = proxy;
		}

		/// <summary>
		/// Retrieves the name of the object type with the given guid in the given workspace.
		/// </summary>
		/// <param name="workspaceID"></param>
		/// <param name="artifactTypeGuid"></param>
		/// <returns>The name, or null when the read fails or finds nothing.</returns>
		public string GetArtifactTypeNameByArtifactTypeGuid(int workspaceID, Guid artifactTypeGuid)
		{
			// Workspace -1 is the APIOptions default, and this lookup rejects it.
			if (workspaceID == -1)
			{
				throw new NotImplementedException();
			}

			// Copy the client's options before changing them, so the finally block can restore
			// them even when Read throws.
			var originalOptions = new APIOptions(_proxy.APIOptions);
			_proxy.APIOptions.WorkspaceID = workspaceID;
			_proxy.APIOptions.StrictMode = true;
			try
			{
				var request = new ArtifactRequest();
				request.ArtifactTypeName = "Object Type";
				request.ArtifactGuid = artifactTypeGuid;
				request.Fields.Add(new Field("Relativity Text Identifier"));
				var requests = new List<ArtifactRequest> { request };
				ReadResultSet results = _proxy.Read(_proxy.APIOptions, requests);
				// Both a failed read and an empty result give null, which
				// ArtifactTypeNameRetriever does not cache.
				if (!results.Success || results.ReadResults.Count == 0)
				{
					return null;
				}
				// The requested field is looked up by name. If the returned artifact lacks it,
				// this throws instead of returning null.
				return results.ReadResults[0].Artifact.getFieldByName("Relativity Text Identifier").Value as string;
			}
			finally
			{
				_proxy.APIOptions = originalOptions;
			}
		}
	}
}
