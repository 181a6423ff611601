/*
 * Looks up an artifact type's name from its Guid within one workspace.
 */
using System;

namespace kCura.Relativity.Client
{
	internal interface IRSAPIArtifactTypeReader
	{
		string GetArtifactTypeNameByArtifactTypeGuid(int workspaceID, Guid artifactTypeGuid);
	}
}
