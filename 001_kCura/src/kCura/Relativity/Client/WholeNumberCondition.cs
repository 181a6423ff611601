using kCura.Relativity.Client;
using System;
using System.Linq;
using System.Collections.Generic;
using System.ServiceModel;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	using kCura.Relativity.Client;

#if !REMOVE_DATACONTRACT_ATTRIBUTES
	[DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012/Query")]
	[KnownTypeAttribute(typeof(NumericConditionEnum))]
	[KnownTypeAttribute(typeof(List<int>))]
#endif
	public class WholeNumberCondition : FieldCondition
	{
		private List<int> _value;
		private NumericConditionEnum _operator;

		#region properties
		#region Value
		[DataMember(IsRequired = true)]
		public List<int> Value
		{
			get { return _value; }
			set { _value = value; }
		}
		#endregion
		#region Operator
		[DataMember(IsRequired = true)]
		public NumericConditionEnum Operator
		{
			get { return _operator; }
			set { _operator = value; }
		}
		#endregion
		#endregion

		#region ctors
		public WholeNumberCondition(string field, NumericConditionEnum op, List<int> value)
		{
			this.Field = field;
			this.Value = value;
			this.Operator = op;
		}


		public WholeNumberCondition(int artifactID, NumericConditionEnum op, List<int> value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value;
		}


		public WholeNumberCondition(Guid guid, NumericConditionEnum op, List<int> value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value;
		}


		public WholeNumberCondition(string field, NumericConditionEnum op, int[] value)
		{
			this.Field = field;
			this.Value = value.ToList<int>();
			this.Operator = op;
		}


		public WholeNumberCondition(int artifactID, NumericConditionEnum op, int[] value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value.ToList<int>();
		}


		public WholeNumberCondition(Guid guid, NumericConditionEnum op, int[] value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value.ToList<int>();
		}

		public WholeNumberCondition(string field, NumericConditionEnum op, int value)
		{
			this.Field = field;
			this.Value = new List<int>(new[] { value });
			this.Operator = op;
		}


		public WholeNumberCondition(int artifactID, NumericConditionEnum op, int value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = new List<int>(new[] { value });
		}


		public WholeNumberCondition(Guid guid, NumericConditionEnum op, int value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = new List<int>(new[] { value });
		}

		public WholeNumberCondition(string field, NumericConditionEnum op)
		{
			this.Field = field;
			this.Operator = op;
		}


		public WholeNumberCondition(int artifactID, NumericConditionEnum op)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
		}


		public WholeNumberCondition(Guid guid, NumericConditionEnum op)
		{
			this.Guid = guid;
			this.Operator = op;
		}

		public WholeNumberCondition()
		{
		}
		#endregion // ctors
	}
}
