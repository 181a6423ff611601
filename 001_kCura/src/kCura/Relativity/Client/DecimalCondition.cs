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
#endif

	public class DecimalCondition : FieldCondition
	{
		private decimal[] _value;
		private NumericConditionEnum _operator;

		#region properties
		#region Value
#if !REMOVE_DATACONTRACT_ATTRIBUTES
		[DataMember (IsRequired = true)]
#endif
		public decimal[] Value
		{
			get { return _value; }
			set { _value = value; }
		}
		#endregion
		#region Operator
#if !REMOVE_DATACONTRACT_ATTRIBUTES
		[DataMember (IsRequired = true)]
#endif
		public NumericConditionEnum Operator
		{
			get { return _operator; }
			set { _operator = value; }
		}
		#endregion
		#endregion

		#region ctors
		public DecimalCondition(string field, NumericConditionEnum op, decimal[] value)
		{
			this.Field = field;
			this.Value = value;
			this.Operator = op;
		}


		public DecimalCondition(int artifactID, NumericConditionEnum op, decimal[] value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value;
		}


		public DecimalCondition(Guid guid, NumericConditionEnum op, decimal[] value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value;
		}


		public DecimalCondition(string field, NumericConditionEnum op, List<decimal> value)
		{
			this.Field = field;
			this.Value = value.ToArray();
			this.Operator = op;
		}


		public DecimalCondition(int artifactID, NumericConditionEnum op, List<decimal> value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value.ToArray();
		}


		public DecimalCondition(Guid guid, NumericConditionEnum op, List<decimal> value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value.ToArray();
		}

		public DecimalCondition(string field, NumericConditionEnum op)
		{
			this.Field = field;
			this.Operator = op;
		}


		public DecimalCondition(int artifactID, NumericConditionEnum op)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
		}


		public DecimalCondition(Guid guid, NumericConditionEnum op)
		{
			this.Guid = guid;
			this.Operator = op;
		}

		public DecimalCondition()
		{
		}
		#endregion // ctors
	}
}
