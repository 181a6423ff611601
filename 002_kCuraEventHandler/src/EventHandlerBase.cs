/*
 * Holds the context a host sets on an event handler before running it: page mode, layout,
 * artifact, user, application, the helper and license manager, and two DatabaseConnection objects
 * built from SqlConnection connection strings. Subclasses read this state from their own Execute
 * code. GetAuthenticationToken requires SetMasterDatabaseConnection and ActiveUser to be set
 * first, and GetArtifactIdByGuid requires SetDatabaseConnection. Deriving from MarshalByRefObject
 * lets a caller in another application domain use the handler through a proxy rather than a copy.
 */
namespace kCura.EventHandler
{
	using System;
	using System.Collections;
	using System.Data.SqlClient;
	using System.Diagnostics;
	using Microsoft.VisualBasic.CompilerServices;
	[Serializable]
	abstract public class EventHandlerBase : MarshalByRefObject
	{
		#region Instance Variables
		private FieldCollection _requiredFields;
		private string _description;
		private Layout _activeLayout;
		private Artifact _activeArtifact;
		private User _activeUser;
		private Application _application;
		private DatabaseConnection _databaseConnection;
		private DatabaseConnection _masterDatabaseConnection;
		private string _authToken;
		#endregion
		#region Public Accessors Properties
		/// <summary>
		/// Backing field for PageMode; it stays Unknown (0) until the host assigns a mode.
		/// </summary>
		private Helper.PageMode _PageMode;
		public Helper.PageMode PageMode
		{
			[DebuggerNonUserCode()]
			get { return this._PageMode; }
			[DebuggerNonUserCode()]
			set { this._PageMode = value; }
		}
		public kCura.EventHandler.Layout ActiveLayout
		{
			get
			{
				return _activeLayout;
			}
			set
			{
				_activeLayout = value;
			}
		}
		public Artifact ActiveArtifact
		{
			get
			{
				return _activeArtifact;
			}
			set
			{
				_activeArtifact = value;
			}
		}
		public User ActiveUser		
		{
			get
			{
				return _activeUser;
			}
			set
			{
				_activeUser = value;
			}
		}
		public Application Application
		{
			get
			{
				return _application;
			}
			set
			{
				_application = value;
			}
		}
		[Obsolete("DatabaseConnection is deprecated, use Helper.GetDBContext instead.", false)]
		public DatabaseConnection DatabaseConnection
		{
			get
			{
				return _databaseConnection;
			}
		}

		[Obsolete("MasterDatabaseConnection is deprecated, use Helper.GetDBContext instead. Note: -1 represents EDDS database.", false)]
		public DatabaseConnection MasterDatabaseConnection
		{
			get
			{
				return _masterDatabaseConnection;
			}
		}
		private Relativity.API.IEHHelper _Helper;
		public Relativity.API.IEHHelper Helper
		{
			[DebuggerNonUserCode()]
			get { return this._Helper; }
			[DebuggerNonUserCode()]
			set { this._Helper = value; }
		}

		private Relativity.API.ILicenseMgr _LicenseManager;
		internal Relativity.API.ILicenseMgr LicenseManager
		{
			[DebuggerNonUserCode()]
			get { return this._LicenseManager; }
			[DebuggerNonUserCode()]
			set { this._LicenseManager = value; }
		}
		/// <summary>
		/// Returns an empty string unless a subclass overrides it.
		/// </summary>
		public virtual string Description
		{
			get
			{
				return string.Empty;
			}
		}
		#endregion
		#region Public Methods
		#region Internal Methods
		/// <summary>
		/// Only the connection string is read from connection; the SqlConnection itself is not
		/// kept. Each call replaces the earlier DatabaseConnection, and a null connection throws
		/// NullReferenceException.
		/// </summary>
		public void SetDatabaseConnection(System.Data.SqlClient.SqlConnection connection, string masterDbServerName, Hashtable dbLocationCache)
		{
			_databaseConnection = new DatabaseConnection(connection.ConnectionString, masterDbServerName, dbLocationCache);
		}
		public void SetMasterDatabaseConnection(System.Data.SqlClient.SqlConnection connection, string masterDbServerName, Hashtable dbLocationCache)
		{
			_masterDatabaseConnection = new DatabaseConnection(connection.ConnectionString, masterDbServerName, dbLocationCache);
		}
		/// <summary>
		/// A null or empty token is ignored, so the value from the constructor or an earlier call
		/// stays in place.
		/// </summary>
		public void SetSessionToken(string sessionToken)
		{
			if (!String.IsNullOrEmpty(sessionToken))
				_authToken = sessionToken;
		}
		#endregion
		/// <summary>
		/// Creates a new GUID token and stores the value Crypto.GetHashStringFromString derives
		/// from it for the active user in one transaction. It returns the raw GUID string, so the
		/// stored row does not hold the returned text.
		/// </summary>
		[Obsolete("GetAuthenticationToken is deprecated, use Helper.GetAuthenticationManager.GetAuthenticationToken instead.", false)]
		public string GetAuthenticationToken()
		{
			// Verify before proceeding
			if (!CheckForValidConnectionObject()) {
				throw new Exception("The Master Database Connection is not set. Make sure the class is inheriting from IDataEnabled and that you are calling the SetMasterDatabaseConnection method");
			}
			if (!CheckForValidUser()) {
				throw new Exception("The active user property is not set");
			}
			// Generate the token
			string token = Guid.NewGuid().ToString();
			// The INSERT has no column list, so these two values, then the current UTC time and
			// the literal label, bind by position to the table's columns.
			SqlParameter[] parameters = { new SqlParameter("@userAuthGuid", Crypto.GetHashStringFromString(token, System.Text.Encoding.Unicode)), 
											new SqlParameter("@userId", _activeUser.ArtifactID) };
			const string sql = "DECLARE @expirationDate DATETIME = GETUTCDATE() INSERT INTO [AuthenticationToken] VALUES (@userAuthGuid, @userId, @expirationDate, 'RSapiToken')";
			// Insert into Database
			_masterDatabaseConnection.BeginTransaction();
			try {
				_masterDatabaseConnection.ExecuteNonQuery(sql, parameters, -1);
				_masterDatabaseConnection.CommitTransaction();
			} catch (Exception ex) {
				// The failed insert is rolled back before the wrapping exception is thrown, so no
				// transaction is left open; the original error stays available as InnerException.
				_masterDatabaseConnection.RollbackTransaction();
				throw new Exception("Was unable to generate and insert authentication into database", ex);
			}
			return token;
		}
		#endregion
		#region Private Methods
		[Obsolete("CheckForValidConnectionObject is deprecated, use Helper.GetDBContext instead.", false)]
		private bool CheckForValidConnectionObject()
		{
			return _masterDatabaseConnection != null;
		}
		private bool CheckForValidUser()
		{
			return _activeUser != null;
		}
		#endregion
		#region Public Functions
		/// <summary>
		/// Uses the workspace connection, not the master one, so SetDatabaseConnection must have
		/// been called or this throws NullReferenceException; a null scalar becomes 0 under
		/// Conversions.ToInteger.
		/// </summary>
		public int GetArtifactIdByGuid(Guid Guid)
		{
			const string SQLQuery = "Select ArtifactID from ArtifactGuid where artifactGuid = @artifactGuid";
			return Conversions.ToInteger(_databaseConnection.ExecuteAsScalar(SQLQuery, new SqlParameter[] { new SqlParameter("@artifactGuid", Guid) }, -1));
		}
		#endregion
		
		#region Constructors
		/// <summary>
		/// Every instance starts with this fixed token value until SetSessionToken supplies a
		/// non-empty one.
		/// </summary>
		protected EventHandlerBase()
		{
			_authToken = "0000";
		}
		#endregion
	}
}
