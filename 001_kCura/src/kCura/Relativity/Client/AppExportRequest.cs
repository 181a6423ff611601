namespace kCura.Relativity.Client
{
	using System.Runtime.Serialization;

	/// <summary>
	/// Provides a standardized structure for requesting application exportation.
	/// </summary>
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
	public class AppExportRequest
	{
		#region " Constructors "

		/// <summary>
		/// Initializes a new instance of the <see cref="AppExportRequest" /> class.
		/// </summary>
		public AppExportRequest()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AppExportRequest" /> class.
		/// </summary>
		/// <param name="appID">Indicates the Artifact ID of the app to create an export.</param>
		/// <param name="destinationPath">Indicates the full path where to export the app.</param>
		public AppExportRequest(int appID, string destinationPath)
		{
			// Neither argument is checked, so an empty path or an ID of zero is passed through as
			// given.
			ApplicationID = appID;
			DestinationPath = destinationPath;
		}

		#endregion

		#region " Properties "

		/// <summary>
		/// Indicates the fully qualified path for the output destination of the application export.
		/// </summary>
		[DataMember(IsRequired = true)]
		public string DestinationPath { get; set; }

		/// <summary>
		/// Gets or sets the artifact id of the application to export.
		/// </summary>
		[DataMember(IsRequired = true)]
		public int ApplicationID { get; set; }

		#endregion
	}
}
