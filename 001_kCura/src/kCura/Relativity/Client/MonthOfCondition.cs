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
	[KnownTypeAttribute(typeof(MonthOfConditionEnum))]
#endif
	public class MonthOfCondition : FieldCondition
	{
#region properties
		[DataMember(IsRequired = true)]
		public Month Value {get; set;}
		[DataMember(IsRequired = true)]
		public MonthOfConditionEnum Operator{get; set;}
#endregion // properties
#region ctors
		public MonthOfCondition(string field, MonthOfConditionEnum op, Month value)
		{
			this.Field = field;
			this.Operator = op;
			this.Value = value;
		}


		public MonthOfCondition(int artifactID, MonthOfConditionEnum op, Month value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value;
		}


		public MonthOfCondition(Guid guid, MonthOfConditionEnum op, Month value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value;
		}

		public MonthOfCondition()
		{
		}
		#endregion // ctors
	}
}
