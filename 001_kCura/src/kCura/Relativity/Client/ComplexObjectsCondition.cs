/*
 * Query condition that pairs a field, identified by name, artifact ID or GUID, with a nested
 * Condition as its value. It is internal, so only this assembly can build it.
 */
using System;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	[DataContract(Namespace = "http://services.example/Relativity.SDK/03/2012/Query")]
	[KnownType(typeof (Condition))]
	internal class ComplexObjectsCondition: FieldCondition
	{
		#region Constructors
		public ComplexObjectsCondition(string field, Condition value)
		{
			this.Field = field;
			Value = value;
		}

		public ComplexObjectsCondition(int artifactID, Condition value)
		{
			this.ArtifactID = artifactID;
			Value = value;
		}

		public ComplexObjectsCondition(Guid guid, Condition value)
		{
			this.Guid = guid;
			Value = value;
		}
		#endregion Constructors


      public ComplexObjectsCondition()
		{
		}

		/// <summary>
		/// Required, so deserializing data that lacks this member throws.
		/// </summary>
		[DataMember(IsRequired = true)]
		public Condition Value { get; set; }
	}
}
