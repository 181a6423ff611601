using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Condition on a field that holds several objects, compared against a list of artifact IDs.
	/// </summary>
	[DataContract(Namespace = "http://services.example/Relativity.SDK/03/2012/Query")]
	[KnownType(typeof (ObjectsConditionEnum))]
	[KnownType(typeof (List<int>))]
	public class ObjectsCondition: FieldCondition
	{
		#region Constructors
		/// <summary>
		/// The list is kept by reference, not copied.
		/// </summary>
		public ObjectsCondition(string field, ObjectsConditionEnum op, List<int> value)
		{
			this.Field = field;
			Value = value;
			Operator = op;
		}

		public ObjectsCondition(int artifactID, ObjectsConditionEnum op, List<int> value)
		{
			this.ArtifactID = artifactID;
			Operator = op;
			Value = value;
		}

		public ObjectsCondition(Guid guid, ObjectsConditionEnum op, List<int> value)
		{
			this.Guid = guid;
			Operator = op;
			Value = value;
		}
		#endregion Constructors

		#region Array Constructors

        /// <summary>
        /// Builds a condition 
        /// </summary>
        /// <param name="field">The name of the field.</param>
        /// <param name="op">The condition operator for the comparison</param>
        /// <param name="value">The values being evaluated</param>
		public ObjectsCondition(string field, ObjectsConditionEnum op, int[] value)
		{
			this.Field = field;
			// ToList copies the array. A null array throws ArgumentNullException.
			Value = value.ToList();
			Operator = op;
		}
       public ObjectsCondition(int artifactID, ObjectsConditionEnum op, int[] value)
		{
			this.ArtifactID = artifactID;
			Operator = op;
			Value = value.ToList();
		}

		public ObjectsCondition(Guid guid, ObjectsConditionEnum op, int[] value)
		{
			this.Guid = guid;
			Operator = op;
			Value = value.ToList();
		}

		#endregion

        /// <summary>
        /// Build a condition for IsSet or IsNotSet where there is no value
        /// </summary>
        /// <param name="field">The name of the field.</param>
        /// <param name="op">The condition operator for the comparison</param>
		public ObjectsCondition(string field, ObjectsConditionEnum op)
		{
			this.Field = field;
			Operator = op;
		}

		public ObjectsCondition(int artifactID, ObjectsConditionEnum op)
		{
			this.ArtifactID = artifactID;
			Operator = op;
		}

		public ObjectsCondition(Guid guid, ObjectsConditionEnum op)
		{
			this.Guid = guid;
			Operator = op;
		}
		public ObjectsCondition()
		{
		}

		[DataMember(IsRequired = true)]
		public ObjectsConditionEnum Operator { get; set; }

		[DataMember(IsRequired = true)]
		public List<int> Value { get; set; }
	}
}
