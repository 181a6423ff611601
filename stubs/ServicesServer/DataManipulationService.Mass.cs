// Stand-in for the platform's artifact service (IDataManipulation), mass operations (MassEdit,
// MassCreate*, MassDelete*). Not served yet: each operation answers with Store.NotServed's fault.
using System;
using System.Collections.Generic;
using kCura.Relativity.Client;

namespace ServicesServer
{
	public partial class DataManipulationService
	{
		public MassEditResult MassEdit(APIOptions apiOpt, ArtifactRequest templateArtifactRequest, List<int> artifactIDs)
		{
			throw Store.NotServed("MassEdit");
		}

		public MassCreateResult MassCreate(APIOptions apiOpt, ArtifactRequest templateArtifactRequest, List<ArtifactRequest> artifactRequests)
		{
			throw Store.NotServed("MassCreate");
		}

		public MassCreateResult MassCreateWithDetails(APIOptions apiOpt, ArtifactRequest templateArtifactRequest, List<ArtifactRequest> artifactRequests)
		{
			throw Store.NotServed("MassCreateWithDetails");
		}

		public MassCreateResult MassCreateWithAPIParameters(APIOptions apiOpt, ArtifactRequest templateArtifactRequest, List<ArtifactRequest> artifactRequests, List<APIParameters> apiParms)
		{
			throw Store.NotServed("MassCreateWithAPIParameters");
		}

		public ResultSet MassDelete(APIOptions apiOpt, MassDeleteOptions options, List<int> artifactIDs)
		{
			throw Store.NotServed("MassDelete");
		}

		public ResultSet MassDeleteAllObjects(APIOptions apiOpt, MassDeleteOptions options)
		{
			throw Store.NotServed("MassDeleteAllObjects");
		}

		public ResultSet MassDeleteDocuments(APIOptions apiOpt, DocumentMassDeleteOptions options, List<int> artifactIDs)
		{
			throw Store.NotServed("MassDeleteDocuments");
		}

		public ResultSet MassDeleteAllDocuments(APIOptions apiOpt, DocumentMassDeleteOptions options)
		{
			throw Store.NotServed("MassDeleteAllDocuments");
		}
	}
}
