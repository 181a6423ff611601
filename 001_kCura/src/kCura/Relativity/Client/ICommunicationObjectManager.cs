using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// This class manages the creation and recreation of WCF proxies on an as-needed basis.
	/// </summary>
	internal class ICommunicationObjectManager
	{
		/// <summary>
		/// The default retry count is 1.
		/// </summary>
		private const Int32 DEFAULT_RETRY_COUNT = 1;
		private ServiceProxyTask<AuthenticationProxy> _authProxyTask;
		private ServiceProxyTask<DataManipulationProxy> _dataManipProxyTask;
		private ServiceProxyTask<FileTransferProxyImplementation> _fileTransferProxyTask;
		private ServiceProxyTask<SetExecutorProxy> _setExecProxyTask;
		private IEnumerable<EndpointType> _desiredEndpoints;
		private ArtifactManagerSettings _settings;
		private Uri _metadataURI;
		private string _serverName;
		private string _password;
		private string _username;
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the ICommunicationObjectManager class.
		/// </summary>
		/// <param name="metadataEndpoint">The URI which defines the SOAP endpoints that the client proxies will connect on.</param>
		/// <param name="desiredEndpoints">The service types, or endpoints, to connect with.</param>
		/// <param name="settings">Defines settings specific to the communication with the back end API.</param>
		/// <param name="userName">The username to send the authorization process to allows connection with the back-end database.</param>
		/// <param name="password">The password to send to the authorization process which allows connection with the back-end database.</param>
		/// <param name="authSvcRetryCount"> The number of additional times to attempt communicating with the authentication service channel.</param>
		/// <param name="dataManipRetryCount">The number of additional times to attempt communicating with the data manipulation service channel.</param>
		/// <param name="fileTransRetryCount">The number of additional times to attempt communicating with the file transfer service channel.</param>
		/// <param name="setExecRetryCount">The number of additional times to attempt communicating with the mass edit service channel.</param>
		public ICommunicationObjectManager(Uri metadataEndpoint, IEnumerable<EndpointType> desiredEndpoints, ArtifactManagerSettings settings, string userName, string password, int authSvcRetryCount, int dataManipRetryCount, int fileTransRetryCount, int setExecRetryCount)
		{
			this._serverName = null;
			this._metadataURI = metadataEndpoint;
			this.Init(desiredEndpoints, settings, userName, password, authSvcRetryCount, dataManipRetryCount, fileTransRetryCount, setExecRetryCount);
		}

		/// <summary>
		/// Initializes a new instance of the ICommunicationObjectManager class.
		/// </summary>
		/// <param name="serverName">The name of the computer which Relativity is being served from.</param>
		/// <param name="desiredEndpoints">The service types, or endpoints, to connect with.</param>
		/// <param name="settings">Defines settings specific to the communication with the back end API.</param>
		/// <param name="userName">The username to send the authorization process to allows connection with the back-end database.</param>
		/// <param name="password">The password to send to the authorization process which allows connection with the back-end database.</param>
		/// <param name="authSvcRetryCount">The number of additional times to attempt communicating with the authentication service channel.</param>
		/// <param name="dataManipRetryCount">The number of additional times to attempt communicating with the data manipulation service channel.</param>
		/// <param name="fileTransRetryCount">The number of additional times to attempt communicating with the file transfer service channel.</param>
		/// <param name="setExecRetryCount">The number of additional times to attempt communicating with the mass edit service channel.</param>
		public ICommunicationObjectManager(string serverName, IEnumerable<EndpointType> desiredEndpoints, ArtifactManagerSettings settings, string userName, string password, int authSvcRetryCount, int dataManipRetryCount, int fileTransRetryCount, int setExecRetryCount)
		{
			this._serverName = serverName;
			this._metadataURI = null;
			this.Init(desiredEndpoints, settings, userName, password, authSvcRetryCount, dataManipRetryCount, fileTransRetryCount, setExecRetryCount);
		}
		#endregion


		#region Public Properties

		/// <summary>
		/// This proxy is used to call the authentication process.
		/// </summary>
		public AuthenticationProxy AuthenticationProxy
		{
			get
			{
				return this._authProxyTask.ServiceProxy;
			}
			internal set
			{
				this._authProxyTask.ServiceProxy = value;
			}
		}

		/// <summary>
		/// Returns true if the actual proxy creation failed, and zero retries was requested.
		/// </summary>
		public Boolean AuthenticationProxyRequestedZeroRetries
		{
			get
			{
				return this._authProxyTask.ZeroRetriesRequested;
			}
		}

		/// <summary>
		/// Gets the actual number of connections retries remaining for the specific service proxy.
		/// </summary>
		public Int32 AuthenticationProxyRetries
		{
			get
			{
				return this._authProxyTask.RetriesLeft;
			}
		}

		/// <summary>
		/// This proxy is used to make calls to insert, delete, update, and query data in the database.
		/// </summary>
		public DataManipulationProxy DataManipulationProxy
		{
			get
			{
				return this._dataManipProxyTask.ServiceProxy;
			}
			internal set
			{
				this._dataManipProxyTask.ServiceProxy = value;
			}
		}

		/// <summary>
		/// Returns true if the actual proxy creation failed, and zero retries was requested.
		/// </summary>
		public Boolean DataManipulationProxyRequestedZeroRetries
		{
			get
			{
				return this._dataManipProxyTask.ZeroRetriesRequested;
			}
		}

		/// <summary>
		/// Gets the actual number of connections retries remaining for the specific service proxy.
		/// </summary>
		public Int32 DataManipulationProxyRetries
		{
			get
			{
				return this._dataManipProxyTask.RetriesLeft;
			}
		}

		/// <summary>
		/// This proxy is used to call out to upload and download a file.
		/// </summary>
		public FileTransferProxyImplementation FileTransferProxy
		{
			get
			{
				return this._fileTransferProxyTask.ServiceProxy;
			}
			internal set
			{
				this._fileTransferProxyTask.ServiceProxy = value;
			}
		}

		/// <summary>
		/// Returns true if the actual proxy creation failed, and zero retries was requested.
		/// </summary>
		public Boolean FileTransferProxyRequestedZeroRetries
		{
			get
			{
				return this._fileTransferProxyTask.ZeroRetriesRequested;
			}
		}

		/// <summary>
		/// Gets the actual number of connections retries remaining for the specific service proxy.
		/// </summary>
		public Int32 FileTransferProxyRetries
		{
			get
			{
				return this._fileTransferProxyTask.RetriesLeft;
			}
		}

		/// <summary>
		/// This proxy is used to call to use the set executor.
		/// </summary>
		public SetExecutorProxy SetExecutorProxy
		{
			get
			{
				return this._setExecProxyTask.ServiceProxy;
			}
			internal set
			{
				this._setExecProxyTask.ServiceProxy = value;
			}
		}

		/// <summary>
		/// Returns true if the actual proxy creation failed, and zero retries was requested.
		/// </summary>
		public Boolean SetExecutorProxyRequestedZeroRetries
		{
			get
			{
				return this._setExecProxyTask.ZeroRetriesRequested;
			}
		}

		/// <summary>
		/// Gets the actual number of connections retries remaining for the specific service proxy.
		/// </summary>
		public Int32 SetExecutorProxyRetries
		{
			get
			{
				return this._setExecProxyTask.RetriesLeft;
			}
		}
		#endregion


		#region Private Methods

		void Init(IEnumerable<EndpointType> desiredEndpoints, ArtifactManagerSettings settings, string userName, string password, int authSvcRetryCount, int dataManipRetryCount, int fileTransRetryCount, int setExecRetryCount)
		{
			this._desiredEndpoints = desiredEndpoints;
			this._settings = settings;
			this._username = userName;
			this._password = password;

			int authRetries = authSvcRetryCount >= 0 ? authSvcRetryCount : DEFAULT_RETRY_COUNT;
			int dataManipRetries = dataManipRetryCount >= 0 ? dataManipRetryCount : DEFAULT_RETRY_COUNT;
			int fileTransRetries = fileTransRetryCount >= 0 ? fileTransRetryCount : DEFAULT_RETRY_COUNT;
			int setExecRetries = setExecRetryCount >= 0 ? setExecRetryCount : DEFAULT_RETRY_COUNT;
			
			object[] authTaskConstructorParams;
			object[] dataManipTaskConstructorParams;
			object[] fileTransferTaskConstructorParams;
			object[] setExecTaskConstructorParams;

			if (String.IsNullOrWhiteSpace(this._serverName))
			{
				authTaskConstructorParams = new object[] { this._metadataURI, this._desiredEndpoints, this._settings, this._username, this._password };
				dataManipTaskConstructorParams = new object[] { this._metadataURI, this._desiredEndpoints, this._settings };
				fileTransferTaskConstructorParams = new object[] { _metadataURI, _desiredEndpoints, _settings.ToFileTransferSettings() };
				setExecTaskConstructorParams = new object[] { this._metadataURI, this._desiredEndpoints, this._settings };
			}
			else
			{
				authTaskConstructorParams = new object[] { this._serverName, this._desiredEndpoints, this._settings, this._username, this._password };
				dataManipTaskConstructorParams = new object[] { this._serverName, this._desiredEndpoints, this._settings };
				fileTransferTaskConstructorParams = new object[] { this._serverName, this._desiredEndpoints, this._settings.ToFileTransferSettings() };
				setExecTaskConstructorParams = new object[] { this._serverName, this._desiredEndpoints, this._settings };
			}

			this._authProxyTask = new ServiceProxyTask<AuthenticationProxy>(authRetries, authTaskConstructorParams, ServiceType.Authentication);
			this._dataManipProxyTask = new ServiceProxyTask<DataManipulationProxy>(dataManipRetries, dataManipTaskConstructorParams, ServiceType.DataManipulation);
			this._fileTransferProxyTask = new ServiceProxyTask<FileTransferProxyImplementation>(fileTransRetries, fileTransferTaskConstructorParams, ServiceType.FileTransfer);
			this._setExecProxyTask = new ServiceProxyTask<SetExecutorProxy>(setExecRetries, setExecTaskConstructorParams, ServiceType.SetExecutor);

			TaskBasedStart();
		}

		private void TaskBasedStart()
		{
			Task authTask = CreateAuthTask();
			Task dataManipTask = CreateDataManipTask();
			Task fileTransferTask = CreateFileTransferTask();
			Task setExecTask = CreateSetExecTask();

			Task[] taskList = { authTask, dataManipTask, fileTransferTask, setExecTask };

			authTask.Start();
			dataManipTask.Start();
			fileTransferTask.Start();
			setExecTask.Start();

			try
			{
				Task.WaitAll(taskList);
			}
			catch (AggregateException ex)
			{
				if (ex.InnerExceptions.Any())
				{
					throw ex.InnerExceptions[0];
				}
			}
		}

		private Task CreateAuthTask()
		{
			return new Task(this._authProxyTask.RetryProxyCreation);
		}

		private Task CreateDataManipTask()
		{
			return new Task(this._dataManipProxyTask.RetryProxyCreation);
		}

		private Task CreateFileTransferTask()
		{
			return new Task(this._fileTransferProxyTask.RetryProxyCreation);
		}

		private Task CreateSetExecTask()
		{
			return new Task(this._setExecProxyTask.RetryProxyCreation);
		}
		#endregion
	}
}
