/*
 * Internal twin of ServiceType with matching numbers 0 to 4, so casting keeps meaning.
 */
namespace kCura.Relativity.Client
{
	/// <summary>
	/// Internal representation of the services used by RSAPI.
	/// </summary>
	internal enum SvcType
	{
		Authentication = 0,
		DataManipulation = 1,
		FileTransfer = 2,
		SetExecutor = 3,
		WorkspaceManager = 4,
	}
}
