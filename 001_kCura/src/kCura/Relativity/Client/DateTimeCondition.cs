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
	[KnownTypeAttribute(typeof(DateTimeConditionEnum))]
#endif
	public class DateTimeCondition : FieldCondition
	{
#region properties
#if !REMOVE_DATACONTRACT_ATTRIBUTES
		[DataMember (IsRequired = true)]
#endif
		public DateTime[] Value {get; set;}
#if !REMOVE_DATACONTRACT_ATTRIBUTES
		[DataMember (IsRequired = true)]
#endif
		public DateTimeConditionEnum Operator{get; set;}
#endregion // properties
#region ctors
		public DateTimeCondition(string field, DateTimeConditionEnum op, DateTime[] value)
		{
			this.Field = field;
			this.Value = value;
			this.Operator = op;
		}


		public DateTimeCondition(int artifactID, DateTimeConditionEnum op, DateTime[] value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value;
		}


		public DateTimeCondition(Guid guid, DateTimeConditionEnum op, DateTime[] value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value;
		}



		public DateTimeCondition(string field, DateTimeConditionEnum op, DateTime value)
		{
			this.Field = field;
			this.Operator = op;
			this.Value = new DateTime[] {value};
		}


		public DateTimeCondition(int artifactID, DateTimeConditionEnum op, DateTime value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = new DateTime[] {value};
		}


		public DateTimeCondition(Guid guid, DateTimeConditionEnum op, DateTime value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = new DateTime[] {value};
		}

		public DateTimeCondition(string field, DateTimeConditionEnum op)
		{
			this.Field = field;
			this.Operator = op;
		}


		public DateTimeCondition(int artifactID, DateTimeConditionEnum op)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
		}


		public DateTimeCondition(Guid guid, DateTimeConditionEnum op)
		{
			this.Guid = guid;
			this.Operator = op;
		}

		public DateTimeCondition()
		{
		}
		#endregion // ctors
	}
}
