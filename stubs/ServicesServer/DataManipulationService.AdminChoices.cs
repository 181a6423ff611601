// Stand-in for the platform's artifact service (IDataManipulation), admin choice types
// (GetAdminChoiceTypes). Not served yet: each operation answers with Store.NotServed's fault.
using System;
using System.Collections.Generic;
using kCura.Relativity.Client;

namespace ServicesServer
{
	public partial class DataManipulationService
	{
		public Dictionary<AdminChoice, int> GetAdminChoiceTypes(APIOptions apiOpt)
		{
			throw Store.NotServed("GetAdminChoiceTypes");
		}
	}
}
