namespace kCura.Relativity.Client
{
	using System.Runtime.Serialization;


	/// <summary>
	/// Provides data to be used on the Relativity RSAPI
	/// </summary>
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
	public class APIOptions
	{
		#region "Constructors"

		/// <summary>
		/// Initializes a new instance of the <see cref="APIOptions" /> class.
		/// </summary>
		public APIOptions()
		{
			// The defaults are -1 for WorkspaceID and an empty string for both tokens; the other
			// constructors keep the same defaults for whatever they are not given.
			Token = "";
			WorkspaceID = -1;
			QCMToken = "";
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="APIOptions" /> class.
		/// </summary>
		/// <param name="token">The token.</param>
		public APIOptions(string token)
		{
			Token = token;
			WorkspaceID = -1;
			QCMToken = "";
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="APIOptions" /> class.
		/// </summary>
		/// <param name="workspaceID">The workspace ID.</param>
		public APIOptions(int workspaceID)
		{
			Token = "";
			WorkspaceID = workspaceID;
			QCMToken = "";
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="APIOptions" /> class.
		/// </summary>
		/// <param name="token">The token.</param>
		/// <param name="workspaceID">The workspace ID.</param>
		public APIOptions(string token, int workspaceID)
		{
			Token = token;
			WorkspaceID = workspaceID;
			QCMToken = "";
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="APIOptions" /> class.
		/// </summary>
		/// <param name="options">The options.</param>
		public APIOptions(APIOptions options)
		{
			// A null source gives the same defaults as the parameterless constructor, with
			// StrictMode left false.
			if (null != options)
			{
				// Copies values, so later changes to the source do not reach this instance.
				// RSAPIArtifactTypeReader depends on this to save and restore client options.
				WorkspaceID = options.WorkspaceID;
				Token = options.Token;
				QCMToken = options.QCMToken;
				StrictMode = options.StrictMode;
			}
			else
			{
				WorkspaceID = -1;
				Token = "";
				QCMToken = "";
			}
		}

		#endregion

		#region "API Properties"

		/// <summary>
		/// Backing field for Token.
		/// </summary>
		private string _token;

		/// <summary>
		/// Backing field for StrictMode.
		/// </summary>
		private bool _strictMode;

		/// <summary>
		/// Backing field for WorkspaceID.
		/// </summary>
		private int _workspaceID;

		/// <summary>
		/// Gets or sets a value indicating how strictly calls are interpreted.
		/// </summary>
		[DataMember(IsRequired = true)]
		public bool StrictMode
		{
			get
			{
				return _strictMode;
			}
			set
			{
				_strictMode = value;
			}
		}

		/// <summary>
		/// Gets or sets the workspace id.
		/// </summary>
		[DataMember(IsRequired = true)]
		public int WorkspaceID
		{
			get
			{
				return _workspaceID;
			}
			set
			{
				_workspaceID = value;
			}
		}

		/// <summary>
		/// Gets or sets the Api session token.
		/// </summary>
		[DataMember(IsRequired = true)]
		public string Token
		{
			get
			{
				return _token;
			}
			set
			{
				_token = value;
			}
		}

		/// <summary>
		/// Gets or sets the Api QCM token.
		/// </summary>
		[DataMember(IsRequired = true)]
		internal string QCMToken { get; set; }

		#endregion
	}
}
