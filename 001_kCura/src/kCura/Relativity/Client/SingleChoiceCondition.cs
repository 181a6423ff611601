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
	[KnownTypeAttribute(typeof(SingleChoiceConditionEnum))]
	[KnownTypeAttribute(typeof(List<int>))]
#endif
	public class SingleChoiceCondition : FieldCondition
	{
		private List<int> _iValue;
		private List<Guid> _gValue;
		private String[] _sValue;

#region properties
		[DataMember(IsRequired = true)]
		public object Value {
			get
			{
				if (_iValue != null && _iValue.Any())
					return _iValue;
				if (_gValue != null && _gValue.Any())
					return _gValue;
				return _sValue;
			}
			set
			{
				if (value is List<int>)
				{
					_iValue = (List<int>)value;
				}
				else if (value is List<Guid>)
				{
					_gValue = (List<Guid>)value;
				}
				else
					_sValue = (String[])value;
			}
		}
		[DataMember(IsRequired = true)]
		public SingleChoiceConditionEnum Operator{get; set;}
#endregion // properties
#region ctors
		public SingleChoiceCondition(string field, SingleChoiceConditionEnum op, List<int> value)
		{
			this.Field = field;
			this.Value = value;
			this.Operator = op;
		}


		public SingleChoiceCondition(int artifactID, SingleChoiceConditionEnum op, List<int> value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value;
		}


		public SingleChoiceCondition(Guid guid, SingleChoiceConditionEnum op, List<int> value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value;
		}


		public SingleChoiceCondition(string field, SingleChoiceConditionEnum op, int[] value)
		{
			this.Field = field;
			this.Value = value.ToList<int>();
			this.Operator = op;
		}


		public SingleChoiceCondition(int artifactID, SingleChoiceConditionEnum op, int[] value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value.ToList<int>();
		}


		public SingleChoiceCondition(Guid guid, SingleChoiceConditionEnum op, int[] value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value.ToList<int>();
		}



		public SingleChoiceCondition(string field, SingleChoiceConditionEnum op, List<Guid> value)
		{
			this.Field = field;
			this.Operator = op;
			this.Value = value;
		}


		public SingleChoiceCondition(int artifactID, SingleChoiceConditionEnum op, List<Guid> value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value;
		}


		public SingleChoiceCondition(Guid guid, SingleChoiceConditionEnum op, List<Guid> value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value;
		}

		public SingleChoiceCondition(Guid guid, SingleChoiceConditionEnum op, Guid[] value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value.ToList<Guid>();
		}


		public SingleChoiceCondition(string field,  SingleChoiceConditionEnum op, Guid[] value)
		{
			this.Field = field;
			this.Operator = op;
			this.Value = value.ToList<Guid>();
		}



		public SingleChoiceCondition(int artifactID, SingleChoiceConditionEnum op, Guid[] value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value.ToList<Guid>();
		}


		public SingleChoiceCondition(string field, SingleChoiceConditionEnum op)
		{
			this.Field = field;
			this.Operator = op;
		}


		public SingleChoiceCondition(int artifactID, SingleChoiceConditionEnum op)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
		}


		public SingleChoiceCondition(Guid guid, SingleChoiceConditionEnum op)
		{
			this.Guid = guid;
			this.Operator = op;
		}



		public SingleChoiceCondition(string field)
		{
			this.Field = field;
		}


		public SingleChoiceCondition(int artifactID)
		{
			this.ArtifactID = artifactID;
		}


		public SingleChoiceCondition(Guid guid)
		{
			this.Guid = guid;
		}

		public SingleChoiceCondition()
		{
		}
#endregion // ctors
	}
}
