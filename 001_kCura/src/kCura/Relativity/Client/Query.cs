/*
 * Serializable query description. It holds the artifact type by ID, name or GUID, a Field list, a
 * root Condition, a Sort list and a relational Field. It also holds optional search provider,
 * sampling, row condition and hint settings. The long KnownType list lets the data contract
 * serializer accept each listed condition subtype wherever a Condition-typed member is declared.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	[DataContract(Namespace = "http://services.example/Relativity.SDK/03/2012/Query")]
    [KnownType(typeof(Sort))]
    [KnownType(typeof(Field))]
    [KnownType(typeof(FieldCondition))]
    [KnownType(typeof(IsSetCondition))]
    [KnownType(typeof(Condition))]
    [KnownType(typeof(CompositeCondition))]
    [KnownType(typeof(NotCondition))]
    [KnownType(typeof(TextCondition))]
    [KnownType(typeof(WholeNumberCondition))]
    [KnownType(typeof(DecimalCondition))]
	[KnownType(typeof(DateTimeCondition))]
    [KnownType(typeof(SingleChoiceCondition))]
    [KnownType(typeof(MultiChoiceCondition))]
    [KnownType(typeof(UserCondition))]
    [KnownType(typeof(FileCondition))]
    [KnownType(typeof(ObjectCondition))]
    [KnownType(typeof(ObjectsCondition))]
    [KnownType(typeof(ComplexObjectsCondition))]
    [KnownType(typeof(BooleanCondition))]
    [KnownType(typeof(SavedSearchCondition))]
    [KnownType(typeof(dtSearchCondition))]
    [KnownType(typeof(CASearchCondition))]
    [KnownType(typeof(ViewCondition))]
    [KnownType(typeof(MultiLineStringCondition))]
	[KnownType(typeof(MonthOfCondition))]
	public class Query
	{
		private int? _artifactTypeID;
		private List<Field> _fields;
		private Condition _condition;
		private List<Sort> _sorts;
		private Field _relationalField;
		private string _artifactTypeName;
		private Guid? _artifactTypeGuid;

		/// <summary>
		/// Takes the lists and condition as given, including null. The artifact type members stay
		/// null until they are set.
		/// </summary>
		public Query(List<Field> fields, Condition condition, List<Sort> sorts)
		{
			Fields = fields;
			Condition = condition;
			Sorts = sorts;
		}
	    
        /// <summary>
        /// Starts Fields and Sorts as empty lists so callers can Add to them directly. Condition
        /// and RelationalField stay null.
        /// </summary>
        public Query()
		{
			Fields = new List<Field>();
			Sorts = new List<Sort>();
		}

		/// <summary>
		/// The three artifact type members are all required data members, but each is nullable. A
		/// null value is therefore written and read as nil rather than failing the required check.
		/// </summary>
		[DataMember(IsRequired = true)]
		public int? ArtifactTypeID
		{
			get { return _artifactTypeID; }
			set { _artifactTypeID = value; }
		}

		[DataMember(IsRequired = true)]
		public string ArtifactTypeName
		{
			get { return _artifactTypeName; }
			set { _artifactTypeName = value; }
		}

		[DataMember(IsRequired = true)]
		public Guid? ArtifactTypeGuid
		{
			get { return _artifactTypeGuid; }
			set { _artifactTypeGuid = value; }
		}

		[DataMember(IsRequired = true)]
		public List<Field> Fields
		{
			get { return _fields; }
			set { _fields = value; }
		}

		[DataMember(IsRequired = true)]
		public Condition Condition
		{
			get { return _condition; }
			set { _condition = value; }
		}

		[DataMember(IsRequired = true)]
		public List<Sort> Sorts
		{
			get { return _sorts; }
			set { _sorts = value; }
		}

		[DataMember(IsRequired = true)]
		public Field RelationalField
		{
			get { return _relationalField; }
			set { _relationalField = value; }
		}

		/// <summary>
		/// The last four members are optional. Deserializing data that lacks them leaves them null
		/// instead of throwing.
		/// </summary>
		[DataMember(IsRequired = false)]
		public SearchProviderCondition SearchProviderCondition { get; set; }

		[DataMember(IsRequired = false)]
		public SampleParameters SampleParameters { get; set; }

		[DataMember(IsRequired = false)]
		public Condition RowCondition { get; set; }

		[DataMember(IsRequired = false)]
		public string QueryHint { get; set; }
	}
}
