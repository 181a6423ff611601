/*
 * Field condition that compares a field, identified by name, artifact ID or GUID, against a list
 * of strings under a TextConditionEnum operator. The list and array constructors both end with
 * Value holding a List<string>. The two-argument constructors set only the operator and leave
 * Value null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	[DataContract(Namespace = "http://services.example/Relativity.SDK/03/2012/Query")]
	[KnownType(typeof (TextConditionEnum))]
	[KnownType(typeof (List<string>))]
	public class MultiLineStringCondition: FieldCondition
	{
		#region Constructors
		public MultiLineStringCondition(string field, TextConditionEnum op, List<string> stringList)
		{
			this.Field = field;
			Operator = op;
			Value = stringList;
		}

		public MultiLineStringCondition(int artifactID, TextConditionEnum op, List<string> stringList)
		{
			this.ArtifactID = artifactID;
			Operator = op;
			Value = stringList;
		}

		public MultiLineStringCondition(Guid guid, TextConditionEnum op, List<string> stringList)
		{
			this.Guid = guid;
			Operator = op;
			Value = stringList;

		}
		#endregion Constructors

		#region Array Constructors
		/// <summary>
		/// Each array overload copies the array into a new list with ToList and then chains to the
		/// matching list constructor. A null array throws ArgumentNullException before any property
		/// is set.
		/// </summary>
		public MultiLineStringCondition(string field, TextConditionEnum op, string[] stringList) : this(field, op, stringList.ToList()) {}
        public MultiLineStringCondition(int artifactID, TextConditionEnum op, string[] stringList) : this(artifactID, op, stringList.ToList()){}
		public MultiLineStringCondition(Guid guid, TextConditionEnum op, string[] stringList) : this(guid, op, stringList.ToList()){}
		#endregion Array Constructors

		#region IsSet/NotSet checks
		/// <summary>
		/// Value stays null here. Because it is a required data member that still emits defaults,
		/// it is written out as nil rather than omitted.
		/// </summary>
		public MultiLineStringCondition(string field, TextConditionEnum op)
		{
			this.Field = field;
			Operator = op;
		}

		public MultiLineStringCondition(int artifactID, TextConditionEnum op)
		{
			this.ArtifactID = artifactID;
			Operator = op;
		}

		public MultiLineStringCondition(Guid guid, TextConditionEnum op)
		{
			this.Guid = guid;
			Operator = op;
		}
		#endregion IsSet/NotSet Checks

		#region Noarg
		public MultiLineStringCondition()
		{
		}
		#endregion Noarg

		[DataMember(IsRequired = true)]
		public TextConditionEnum Operator { get; set; }

		[DataMember(IsRequired = true)]
		public List<string> Value { get; set; }

	}
}
