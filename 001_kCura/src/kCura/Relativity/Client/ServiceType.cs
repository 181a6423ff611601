namespace kCura.Relativity.Client
{
	/// <summary>
	/// Represents the type of service being used by RSAPI.
	/// </summary>
	public enum ServiceType
	{
		/// <summary>
		/// Relativity Authentication Service. Provides access to the authentication methods available for RSAPI.
		/// </summary>
		Authentication = 0,
		/// <summary>
		/// Data Manipulation service. This is the core service that provides access to the data storage of Relativity.
		/// </summary>
		DataManipulation = 1,
		/// <summary>
		/// File Transfer service. Provides methods to read and write files to the Relativity Repository.
		/// </summary>
		FileTransfer = 2,
		/// <summary>
		/// Provides access to predefined functions. This service executes methods and functions. This does not provide and direct data manipulation.
		/// </summary>
		SetExecutor = 3,
		/// <summary>
		/// Provides methods to Import/Export documents to and from Relativity.
		/// </summary>
		WorkspaceManager = 4,
	}
}
