/*
 * Describes a query condition that compares one field against a boolean using an operator, and is
 * serialized as a data contract. The field can be named by text, artifact ID or Guid. Each
 * constructor sets only one of those three identifiers inherited from FieldCondition, and the
 * other two stay null.
 */
namespace kCura.Relativity.Client
{
	using System;
	using System.Xml.Serialization;
	using System.Runtime.Serialization;

	[DataContract(Namespace="http://services.kcura.com/Relativity.SDK/03/2012/Query")]
	[KnownType(typeof(BooleanConditionEnum))]
	public class BooleanCondition : FieldCondition
	{

		public BooleanCondition(string field, BooleanConditionEnum op, bool value)
		{
			this.Field = field;
			this.Operator = op;
			this.Value = value;
		}

		public BooleanCondition(int artifactID, BooleanConditionEnum op, bool value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value;
		}

		public BooleanCondition(Guid guid, BooleanConditionEnum op, bool value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value;
		}

		/// <summary>
		/// Without a value argument, Value keeps its default of false. Because it is a required
		/// data member, that false is still serialized.
		/// </summary>
		public BooleanCondition(string field, BooleanConditionEnum op)
		{
			this.Field = field;
			this.Operator = op;
		}

		public BooleanCondition(int artifactID, BooleanConditionEnum op)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
		}

		public BooleanCondition(Guid guid, BooleanConditionEnum op)
		{
			this.Guid = guid;
			this.Operator = op;
		}

		public BooleanCondition()
		{
		}

		[DataMember(IsRequired = true)]
		public bool Value { get; set; }

		[DataMember(IsRequired = true)]
		public BooleanConditionEnum Operator { get; set; }
	}
}
