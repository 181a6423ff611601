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
	[KnownTypeAttribute(typeof(UserConditionEnum))]
#endif
	public class UserCondition : FieldCondition
	{
#region properties
		[DataMember(IsRequired = true)]
		public UserConditionEnum Operator{get; set;}
		[DataMember(IsRequired = true)]
		public string Value {get; set;}
#endregion // properties
#region ctors
		public UserCondition(string field, UserConditionEnum op, string value)
		{
			this.Field = field;
			this.Operator = op;
			this.Value = value;
		}


		public UserCondition(int artifactID, UserConditionEnum op, string value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value;
		}


		public UserCondition(Guid guid, UserConditionEnum op, string value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value;
		}

		public UserCondition(string field, UserConditionEnum op)
		{
			this.Field = field;
			this.Operator = op;
		}


		public UserCondition(int artifactID, UserConditionEnum op)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
		}


		public UserCondition(Guid guid, UserConditionEnum op)
		{
			this.Guid = guid;
			this.Operator = op;
		}

		public UserCondition()
		{
		}
#endregion // ctors
	}
}
