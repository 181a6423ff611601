/*
 * Abstract base for install handlers. The caller passes version strings, the dirty flag and the
 * application ArtifactID through SetInstallProperties, then calls Execute, which subclasses
 * implement. CurrentVersion and VersionInstalling can be set only through that method, while Dirty
 * and ApplicationArtifactId also have public setters. The Helper and license manager are plain
 * properties that are assigned from outside.
 */
namespace kCura.EventHandler
{
	using System;
	using System.Diagnostics;
	using Relativity.API;

	[Serializable]
	public abstract class InstallEventHandlerBase : MarshalByRefObject, IExecutable, IInstallEventHandlerProperties
	{
		#region Members
		private User _activeUser;
		private string _authToken;
		private System.Version _currentVersion;
		private System.Version _versionInstalling;
		private bool _dirty;
		private int _applicationArtifactID;
		#endregion

		#region Virtual and Abstract Methods

		public abstract Response Execute();

		#endregion

		#region Overrides from MarshalByRefObject

		public override object InitializeLifetimeService()
		{
			//this keeps the remote object alive forever
			//http://msdn.microsoft.com/en-us/library/system.marshalbyrefobject.initializelifetimeservice(VS.71).aspx
			return null;
		}

		#endregion

		#region Public	Accessors Properties

		public System.Version CurrentVersion
		{
			get { return _currentVersion; }
		}
		public System.Version VersionInstalling
		{
			get { return _versionInstalling; }
		}
		public bool Dirty
		{
			get { return _dirty; }
			set { _dirty = value; }
		}
		public int ApplicationArtifactId
		{
			get { return _applicationArtifactID; }
			set { _applicationArtifactID = value; }
		}

		#endregion

		#region Public Methods

		#region Internal Methods

		/// <summary>
		/// A null currentVersion leaves CurrentVersion null, but versionInstalling is always
		/// parsed: null throws ArgumentNullException and a malformed string throws after
		/// _currentVersion has already been replaced. Example: "2.1.5" gives Major 2, Minor 1,
		/// Build 5.
		/// </summary>
		public void SetInstallProperties(string currentVersion, string versionInstalling, bool dirty, int applicationArtifactId)
		{
			if (currentVersion != null) {
				_currentVersion = new System.Version(currentVersion);
			} else {
				_currentVersion = null;
			}
			_versionInstalling = new System.Version(versionInstalling);
			_dirty = dirty;
			_applicationArtifactID = applicationArtifactId;
		}

		#endregion

		#endregion
		#region Constructors

		protected InstallEventHandlerBase()
		{
			// Every instance starts with this fixed token value.
			_authToken = "0000";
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

		#endregion
	}
}
