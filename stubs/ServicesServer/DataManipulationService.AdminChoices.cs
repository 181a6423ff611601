// Stand-in for the platform's artifact service (IDataManipulation), admin choice types
// (GetAdminChoiceTypes): each admin choice list is a choice type of the instance level (workspace
// -1), an artifact of the type "Choice Type" named after the AdminChoice value; one not in the store
// yet is registered on first request. The map gives each its artifact ID, the ID that the list's
// choices carry in "Choice Type ID".
using System;
using System.Collections.Generic;
using System.Linq;
using kCura.Relativity.Client;

namespace ServicesServer
{
	public partial class DataManipulationService
	{
		private const string CHOICE_TYPE = "Choice Type";

		public Dictionary<AdminChoice, int> GetAdminChoiceTypes(APIOptions apiOpt)
		{
			Dictionary<AdminChoice, int> choiceTypes = new Dictionary<AdminChoice, int>();
			lock (_store.Lock)
			{
				_store.RequireUser(apiOpt.Token, m => new CrudFailureException(m));
				Dictionary<int, StoredArtifact> instance = _store.Workspace(-1);
				StoredArtifact type = _store.ResolveType(instance, null, CHOICE_TYPE, null);
				foreach (AdminChoice adminChoice in Enum.GetValues(typeof(AdminChoice)))
				{
					string name = adminChoice.ToString();
					StoredArtifact choiceType = instance.Values.FirstOrDefault(a => a.Type == type && a.Name == name);
					if (choiceType == null)
					{
						choiceType = new StoredArtifact(_store.NextID()) { Type = type };
						choiceType.Write(new Field(Store.TEXT_IDENTIFIER, name) { FieldCategory = FieldCategory.Identifier });
						instance[choiceType.ArtifactID] = choiceType;
					}
					choiceTypes[adminChoice] = choiceType.ArtifactID;
				}
			}
			return choiceTypes;
		}
	}
}
