using kCura.Relativity.Client;
using System;
using System.ServiceModel;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	using kCura.Relativity.Client;

#if !REMOVE_DATACONTRACT_ATTRIBUTES
	[DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012/Query")]
	[KnownTypeAttribute(typeof(FileConditionEnum))]
#endif
	public class FileCondition : FieldCondition
	{
#region properties
		[DataMember(IsRequired = true)]
		public FileConditionEnum Operator{get; set;}
		[DataMember(IsRequired = true)]
		public string Value {get; set;}
#endregion // properties
#region ctors
		public FileCondition(string field, FileConditionEnum op)
		{
			this.Field = field;
			this.Operator = op;
		}


		public FileCondition(int artifactID, FileConditionEnum op)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
		}


		public FileCondition(Guid guid, FileConditionEnum op)
		{
			this.Guid = guid;
			this.Operator = op;
		}

		public FileCondition()
		{
		}
#endregion // ctors
	}
}
