namespace kCura.Relativity.Client
{
	/// <summary>
	/// Artifact type IDs of workspaces.
	/// </summary>
	public enum ArtifactType
	{
		Case = 8
	}

	/// <summary>
	/// Artifact type IDs of system objects that have no type of their own in a workspace.
	/// </summary>
	public enum SystemArtifactTypes
	{
		User = 2,
		View = 4,
		Tab = 23
	}
}
