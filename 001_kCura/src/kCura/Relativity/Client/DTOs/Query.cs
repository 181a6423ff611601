namespace kCura.Relativity.Client.DTOs
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A collection of search criteria, which is similar to a SQL query.
    /// </summary>
    public class Query<T> where T : Artifact,new()
    {
        private Nullable<int> _artifactTypeID;
        private string _artifactTypeName;
        private Nullable<Guid> _artifactTypeGuid;
        private List<FieldValue> _fields;
        private Condition _condition;
        private List<Sort> _sorts;
        private FieldValue _relationalField;

        /// <summary>
        /// Initializes a new instance of the <see cref="Query{T}"/> class.
        /// </summary>
        public Query(List<FieldValue> fields, Condition condition, List<Sort> sorts)
        {
            // A T is built only to read its type defaults, so T's constructor runs once per query.
            T model = new T();
            ArtifactTypeID = model.ArtifactTypeID;
            ArtifactTypeName = model.ArtifactTypeName;
            // Only the first GUID is used; an empty list gives null through the cast to Guid?.
            ArtifactTypeGuid = model.ArtifactTypeGuids.Cast<Guid?>().FirstOrDefault();

            // The lists are stored as given, not copied, so later changes by the caller alter the
            // query.
            Fields = fields;
            Condition = condition;
            Sorts = sorts;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Query{T}"/> class.
        /// </summary>
        public Query():this(new List<FieldValue>(),null,new List<Sort>())
        { }

        /// <summary>
        /// Gets or sets the artifact type ID of the object.
        /// </summary>
        public Nullable<int> ArtifactTypeID
        {
            get
            {
                return _artifactTypeID;
            }
            set
            {
                _artifactTypeID = value;
            }
        }

        /// <summary>
        /// Gets or sets the artifact type name of the object.
        /// </summary>
        public string ArtifactTypeName
        {
            get
            {
                return _artifactTypeName;
            }
            set
            {
                _artifactTypeName = value;
            }
        }

        /// <summary>
        /// Gets or sets the artifact type GUID of the object.
        /// </summary>
        public Nullable<Guid> ArtifactTypeGuid
        {
            get
            {
                return _artifactTypeGuid;
            }
            set
            {
                _artifactTypeGuid = value;
            }
        }

        /// <summary>
        /// Gets or sets the list of fields to return.
        /// </summary>
        public List<FieldValue> Fields
        {
            get
            {
                return _fields;
            }
            set
            {
                _fields = value;
            }
        }

        /// <summary>
        /// Gets or sets the search condition (criteria).
        /// </summary>
        public Condition Condition
        {
            get
            {
                return _condition;
            }
            set
            {
                _condition = value;
            }
        }

        /// <summary>
        /// Gets or sets a list of Sort objects.
        /// </summary>
        public List<Sort> Sorts
        {
            get
            {
                return _sorts;
            }
            set
            {
                _sorts = value;
            }
        }

        /// <summary>
        /// Gets or sets the relational field object that can be used to get a list
        /// of result field values instead of the Fields property that is used to
        /// query fields for the matter coming back. This has to be a multi object field.
        /// </summary>
        public FieldValue RelationalField
        {
            get { return _relationalField; }
            set { _relationalField = value; }
        }

	    /// <summary>
	    /// No value is set by either constructor, so it stays null unless assigned.
	    /// </summary>
	    public SearchProviderCondition SearchProviderCondition { get; set; }
    }
}
