namespace kCura.Relativity.Client
{
	using System.Collections.Generic;
	using System.Runtime.Serialization;

	/// <summary>
	/// Provides a standardized structure for requesting application installation.
	/// </summary>
	/// <remarks>
	/// These are the required parameters when requesting an app install:
	///		-FullFilePath (local path of the AppReference or AppFile to be installed)
	///		-ForceFlag (forcing the application installation)
	///		-AppsToOverride (list of apps that would be overridden if they exist.).
	/// 
	/// </remarks>
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
	[KnownType(typeof(List<int>))]
	public class AppInstallRequest
	{
		#region " Data "

		/// <summary>
		/// Indicates the full path where the application reference or the file is located.
		/// </summary>
		private string _fullFilePath;

		/// <summary>
		/// Indicates the path of the file on the remote side.
		/// </summary>
		private string _remoteFilePath;

		/// <summary>
		/// Indicates the list of installed applications that are going to be overridden during the install process.
		/// </summary>
		private List<int> _appsToOverride;

		/// <summary>
		/// Indicates if the installation process is going to have the ForceFlag enabled.
		/// </summary>
		private bool _forceFlag;

		#endregion

		#region " Constructors "

		/// <summary>
		/// Initializes a new instance of the <see cref="AppInstallRequest" /> class.
		/// </summary>
		public AppInstallRequest()
		{
			// Only this constructor creates a list. The others store the caller's list, which may
			// be null, and share it with the caller.
			_appsToOverride = new List<int>();
			_forceFlag = false;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AppInstallRequest" /> class.
		/// </summary>
		/// <param name="appsToOverride">List of apps to Override.</param>
		public AppInstallRequest(List<int> appsToOverride)
		{
			// The caller's list is kept by reference, so later edits to it change this request.
			_appsToOverride = appsToOverride;
			_forceFlag = false;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AppInstallRequest" /> class.
		/// </summary>
		/// <param name="appsToOverride">List of apps to Override.</param>
		/// <param name="forceFlag">ForceFlag to indicate if the install process must be forced.</param>
		public AppInstallRequest(List<int> appsToOverride, bool forceFlag)
		{
			_appsToOverride = appsToOverride;
			_forceFlag = forceFlag;
		}

		#endregion

		#region " Properties "

		/// <summary>
		/// Gets or sets the application override list.
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<int> AppsToOverride
		{
			get
			{
				return _appsToOverride;
			}

			set
			{
				_appsToOverride = value;
			}
		}

		/// <summary>
		/// Gets or sets the local path.
		/// </summary>
		[DataMember(IsRequired = true)]
		public string FullFilePath
		{
			get
			{
				return _fullFilePath;
			}

			set
			{
				_fullFilePath = value;
			}
		}

		/// <summary>
		/// Gets or sets the file path on remote
		/// </summary>
		[DataMember(IsRequired = true)]
		internal string RemoteFilePath
		{
			get
			{
				return _remoteFilePath;
			}

			set
			{
				_remoteFilePath = value;
			}
		}

		/// <summary>
		/// Gets or sets the force flag options for the installation process.
		/// </summary>
		[DataMember(IsRequired = true)]
		public bool ForceFlag
		{
			get
			{
				return _forceFlag;
			}

			set
			{
				_forceFlag = value;
			}
		}

		#endregion
	}
}
