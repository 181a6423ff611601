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
	[KnownTypeAttribute(typeof(MultiChoiceConditionEnum))]
	[KnownTypeAttribute(typeof(List<int>))]
#endif

	public class MultiChoiceCondition : FieldCondition
	{
		private List<int> _iValue;
		private List<Guid> _gValue;
		private string[] _sValue;
#region properties
		[DataMember(IsRequired = true)]
		public MultiChoiceConditionEnum Operator{get; set;}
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
					_sValue = (string[])value;
			}			
		}
#endregion // properties
#region ctors
		public MultiChoiceCondition(string field, MultiChoiceConditionEnum op, List<int> value)
		{
			this.Field = field;
			this.Value = value;
			this.Operator = op;
		}


		public MultiChoiceCondition(int artifactID, MultiChoiceConditionEnum op, List<int> value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value;
		}


		public MultiChoiceCondition(Guid guid, MultiChoiceConditionEnum op, List<int> value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value;
		}


		public MultiChoiceCondition(string field, MultiChoiceConditionEnum op, int[] value)
		{
			this.Field = field;
			this.Value = value.ToList<int>();
			this.Operator = op;
		}


		public MultiChoiceCondition(int artifactID, MultiChoiceConditionEnum op, int[] value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value.ToList<int>();
		}


		public MultiChoiceCondition(Guid guid, MultiChoiceConditionEnum op, int[] value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value.ToList<int>();
		}



		public MultiChoiceCondition(string field, MultiChoiceConditionEnum op, List<Guid> value)
		{
			this.Field = field;
			this.Value = value;
			this.Operator = op;
		}


		public MultiChoiceCondition(int artifactID, MultiChoiceConditionEnum op, List<Guid> value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value;
		}


		public MultiChoiceCondition(Guid guid, MultiChoiceConditionEnum op, List<Guid> value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value;
		}


		public MultiChoiceCondition(string field, MultiChoiceConditionEnum op, Guid[] value)
		{
			this.Field = field;
			this.Value = value.ToList<Guid>();
			this.Operator = op;
		}


		public MultiChoiceCondition(int artifactID, MultiChoiceConditionEnum op, Guid[] value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value.ToList<Guid>();
		}


		public MultiChoiceCondition(Guid guid, MultiChoiceConditionEnum op, Guid[] value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value.ToList<Guid>();
		}

		public MultiChoiceCondition(string field, MultiChoiceConditionEnum op)
		{
			this.Field = field;
			this.Operator = op;
		}


		public MultiChoiceCondition(int artifactID, MultiChoiceConditionEnum op)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
		}


		public MultiChoiceCondition(Guid guid, MultiChoiceConditionEnum op)
		{
			this.Guid = guid;
			this.Operator = op;
		}

		public MultiChoiceCondition()
		{
		}
#endregion // ctors

	}
}
