/*
 * Field condition that matches a field, identified by name, artifact ID or GUID, against a list of
 * integers under an ObjectConditionEnum operator. Four constructor families feed the same two
 * members. List overloads store the caller's list reference, and array overloads copy into a new
 * list. Single-value overloads wrap the value in a one-element list, and operator-only overloads
 * leave Value null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	[DataContract(Namespace = "http://services.example/Relativity.SDK/03/2012/Query")]
	[KnownType(typeof (ObjectConditionEnum))]
	[KnownType(typeof (List<int>))]
	public class ObjectCondition: FieldCondition
	{
		#region Constructors
		public ObjectCondition(string field, ObjectConditionEnum op, List<int> value)
		{
			this.Field = field;
			// Stores the caller's list itself, so changes the caller makes to it afterwards show
			// up in Value.
			Value = value;
			Operator = op;
		}

		public ObjectCondition(int artifactID, ObjectConditionEnum op, List<int> value)
		{
			this.ArtifactID = artifactID;
			Operator = op;
			Value = value;
		}

		public ObjectCondition(Guid guid, ObjectConditionEnum op, List<int> value)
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
		public ObjectCondition(string field, ObjectConditionEnum op, int[] value)
		{
			this.Field = field;
			// ToList copies the array, so later changes to the caller's array do not reach Value.
			// A null array throws ArgumentNullException.
			Value = value.ToList();
			Operator = op;
		}
       public ObjectCondition(int artifactID, ObjectConditionEnum op, int[] value)
		{
			this.ArtifactID = artifactID;
			Operator = op;
			Value = value.ToList();
		}

		public ObjectCondition(Guid guid, ObjectConditionEnum op, int[] value)
		{
			this.Guid = guid;
			Operator = op;
			Value = value.ToList();
		}

		#endregion

		#region Single Value Constructors

		public ObjectCondition(string field, ObjectConditionEnum op, int value)
		{
			this.Field = field;
			// Wraps the single integer, so value 42 becomes Value = [42]. Serialized output then
			// has the same list shape as the other overloads.
			Value = new List<int>() {value};
			Operator = op;
		}

		public ObjectCondition(int artifactID, ObjectConditionEnum op, int value)
		{
			this.ArtifactID = artifactID;
			Operator = op;
			Value = new List<int>() {value};
		}

		public ObjectCondition(Guid guid, ObjectConditionEnum op, int value)
		{
			this.Guid = guid;
			Operator = op;
			Value = new List<int>() {value};
		}
		#endregion

        /// <summary>
        /// Build a condition for IsSet or IsNotSet where there is no value
        /// </summary>
        /// <param name="field">The name of the field.</param>
        /// <param name="op">The condition operator for the comparison</param>
		public ObjectCondition(string field, ObjectConditionEnum op)
		{
			this.Field = field;
			Operator = op;
		}

		public ObjectCondition(int artifactID, ObjectConditionEnum op)
		{
			this.ArtifactID = artifactID;
			Operator = op;
		}

		public ObjectCondition(Guid guid, ObjectConditionEnum op)
		{
			this.Guid = guid;
			Operator = op;
		}
		/// <summary>
		/// Leaves Operator at its enum default and Value null until they are set through the
		/// properties.
		/// </summary>
		public ObjectCondition()
		{
		}

		[DataMember(IsRequired = true)]
		public ObjectConditionEnum Operator { get; set; }

		[DataMember(IsRequired = true)]
		public List<int> Value { get; set; }
	}
}
