// Stand-in for the platform's artifact service (IDataManipulation), applications (GetLicense,
// InstallApplication, InstallLibraryApplication, ExportApplication, PushResourceFiles). Not served
// yet: each operation answers with Store.NotServed's fault.
using System;
using System.Collections.Generic;
using kCura.Relativity.Client;

namespace ServicesServer
{
	public partial class DataManipulationService
	{
		public SerialLicense GetLicense(APIOptions apiOpt, Guid appGuid, string password)
		{
			throw Store.NotServed("GetLicense");
		}

		public ProcessOperationResult InstallApplication(APIOptions apiOpt, AppInstallRequest appInstallRequest)
		{
			throw Store.NotServed("InstallApplication");
		}

		public ResultSet InstallLibraryApplication(APIOptions apiOpt, AppInstallRequest appInstallRequest)
		{
			throw Store.NotServed("InstallLibraryApplication");
		}

		public ResultSet ExportApplication(APIOptions apiOpt, AppExportRequest appExportRequest)
		{
			throw Store.NotServed("ExportApplication");
		}

		public ResultSet PushResourceFiles(APIOptions apiOpt, List<ResourceFileRequest> rfPushRequests)
		{
			throw Store.NotServed("PushResourceFiles");
		}
	}
}
