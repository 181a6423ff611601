// Stand-in for the platform's artifact service (IDataManipulation), applications and resource
// files. The client first uploads the file (FileTransferService's BeginDocumentUpload) to the
// Store's file share, then names it by its remote path here. The stand-in reads an application
// file as XML of its own form, <Application><Name/><Guid/><Version/></Application> (Version may be
// left out); the platform's application files carry the application's whole schema, which the
// stand-in does not build.
// - InstallApplication installs in a process of one operation (see
//   DataManipulationService.Processes.cs), InstallLibraryApplication at once: the application
//   becomes an artifact of the type Relativity Application in the options' workspace (-1, the
//   instance level, for the library), with the file's GUID, Name and Version; installing a GUID
//   the workspace has again updates that artifact.
// - ExportApplication writes the stored application as such a file to the file share under a new
//   file token, which the result's Message carries and the client downloads (BeginDownload), and
//   sets the application's Last Exported.
// - PushResourceFiles records each file as an artifact of the type Resource File (30), named by
//   the request's file name, with its Application and the file in its File field; pushing a name
//   the application has again replaces it.
// - GetLicense stands in for a licence server that grants none: it always answers an invalid
//   licence.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using kCura.Relativity.Client;

namespace ServicesServer
{
	public partial class DataManipulationService
	{
		private const string APPLICATION_TYPE = "Relativity Application";
		private const int RESOURCE_FILE_TYPE_ID = 30;
		private const string NO_UPLOAD = "No uploaded file at {0}.";
		private const string NOT_AN_APPLICATION = "The file is not an application: {0}";
		private const string NO_APPLICATION = "No application with ID {0} in this workspace.";
		private const string NO_APPLICATION_GUID = "No application with GUID {0} in this workspace.";

		public SerialLicense GetLicense(APIOptions apiOpt, Guid appGuid, string password)
		{
			lock (_store.Lock)
			{
				_store.RequireUser(apiOpt.Token, m => new ProcessException(m));
			}
			return new SerialLicense { IsValid = false };
		}

		public ProcessOperationResult InstallApplication(APIOptions apiOpt, AppInstallRequest appInstallRequest)
		{
			lock (_store.Lock)
			{
				Dictionary<int, StoredArtifact> workspace = ProcessWorkspace(apiOpt);
				return StartProcess("Install application", p => InstallOperation(workspace, appInstallRequest.RemoteFilePath, p));
			}
		}

		public ResultSet InstallLibraryApplication(APIOptions apiOpt, AppInstallRequest appInstallRequest)
		{
			lock (_store.Lock)
			{
				Dictionary<int, StoredArtifact> workspace = ProcessWorkspace(apiOpt);
				try
				{
					return ResultSetOf(ResultSetType.Create, new List<Result> { new Result { Success = true, ArtifactID = Install(workspace, appInstallRequest.RemoteFilePath).ArtifactID } });
				}
				catch (InvalidOperationException e)
				{
					return ResultSetOf(ResultSetType.Create, new List<Result> { new Result { Success = false, Message = e.Message } });
				}
			}
		}

		public ResultSet ExportApplication(APIOptions apiOpt, AppExportRequest appExportRequest)
		{
			lock (_store.Lock)
			{
				Dictionary<int, StoredArtifact> workspace = ProcessWorkspace(apiOpt);
				StoredArtifact application = Store.Find(workspace, appExportRequest.ApplicationID, null);
				if (application == null || !Store.IsOfType(workspace, application, null, APPLICATION_TYPE, null))
				{
					string message = string.Format(NO_APPLICATION, appExportRequest.ApplicationID);
					throw new FaultException<ProcessException>(new ProcessException(message), message);
				}
				XElement file = new XElement("Application", new XElement("Name", application.Name), new XElement("Guid", application.Guids.First()));
				object version = StoredValue(application, "Version");
				if (version != null)
				{
					file.Add(new XElement("Version", version));
				}
				string fileToken = "Exports/" + Guid.NewGuid().ToString("N") + "/" + application.Name + ".xml";
				_store.Files[fileToken] = Encoding.UTF8.GetBytes(file.ToString());
				application.Write(new Field("Last Exported", DateTime.Now) { FieldType = FieldType.Date });
				ResultSet resultSet = ResultSetOf(ResultSetType.NotSet, new List<Result> { new Result { Success = true, ArtifactID = application.ArtifactID } });
				resultSet.Message = fileToken;
				return resultSet;
			}
		}

		public ResultSet PushResourceFiles(APIOptions apiOpt, List<ResourceFileRequest> rfPushRequests)
		{
			List<Result> results = new List<Result>();
			lock (_store.Lock)
			{
				Dictionary<int, StoredArtifact> workspace = ProcessWorkspace(apiOpt);
				StoredArtifact type = _store.ResolveType(workspace, RESOURCE_FILE_TYPE_ID, "Resource File", null);
				foreach (ResourceFileRequest request in rfPushRequests)
				{
					byte[] data;
					StoredArtifact application = workspace.Values.FirstOrDefault(a => a.Guids.Contains(request.AppGuid) && Store.IsOfType(workspace, a, null, APPLICATION_TYPE, null));
					if (application == null || request.RemoteFilePath == null || !_store.Files.TryGetValue(request.RemoteFilePath, out data))
					{
						results.Add(new Result { Success = false, Message = application == null ? string.Format(NO_APPLICATION_GUID, request.AppGuid) : string.Format(NO_UPLOAD, request.RemoteFilePath) });
						continue;
					}
					StoredArtifact resource = workspace.Values.FirstOrDefault(a => a.Type == type && a.Name == request.FileName && Equals(StoredValue(a, "Application"), application.ArtifactID));
					if (resource == null)
					{
						resource = new StoredArtifact(_store.NextID()) { Type = type };
						workspace[resource.ArtifactID] = resource;
					}
					resource.Write(new Field("Name", request.FileName) { FieldCategory = FieldCategory.Identifier });
					resource.Write(new Field("Application", application.ArtifactID) { FieldType = FieldType.SingleObject });
					resource.Write(new Field("File", new FileValue(request.FileName, data)) { FieldType = FieldType.File });
					results.Add(new Result { Success = true, ArtifactID = resource.ArtifactID });
				}
			}
			return ResultSetOf(ResultSetType.Create, results);
		}

		private IEnumerable<int> InstallOperation(Dictionary<int, StoredArtifact> workspace, string remoteFilePath, ProcessInformation process)
		{
			process.TotalOperations = 1;
			yield return Install(workspace, remoteFilePath).ArtifactID;
		}

		/// <summary>
		/// Installs the uploaded application file into the workspace; an upload that is missing or
		/// not an application is refused with an InvalidOperationException.
		/// </summary>
		private StoredArtifact Install(Dictionary<int, StoredArtifact> workspace, string remoteFilePath)
		{
			byte[] data;
			if (remoteFilePath == null || !_store.Files.TryGetValue(remoteFilePath, out data))
			{
				throw new InvalidOperationException(string.Format(NO_UPLOAD, remoteFilePath));
			}
			XElement file;
			Guid guid;
			try
			{
				file = XElement.Load(new MemoryStream(data));
				guid = Guid.Parse((string)file.Element("Guid") ?? string.Empty);
			}
			catch (Exception e) when (e is XmlException || e is FormatException)
			{
				throw new InvalidOperationException(string.Format(NOT_AN_APPLICATION, e.Message));
			}
			StoredArtifact type = _store.ResolveType(workspace, null, APPLICATION_TYPE, null);
			StoredArtifact application = workspace.Values.FirstOrDefault(a => a.Type == type && a.Guids.Contains(guid));
			if (application == null)
			{
				application = new StoredArtifact(_store.NextID()) { Type = type };
				application.Guids.Add(guid);
				workspace[application.ArtifactID] = application;
			}
			application.Write(new Field("Name", (string)file.Element("Name")) { FieldCategory = FieldCategory.Identifier });
			application.Write(new Field("Version", (string)file.Element("Version")) { FieldType = FieldType.FixedLengthText });
			return application;
		}
	}
}
