/*
 * One sort entry for a Query: the field by name, artifact ID or GUID, an integer Order and a
 * SortEnum direction.
 */
using System;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	[DataContract(Namespace = "http://services.example/Relativity.SDK/03/2012/Query")]
	public class Sort
	{
		/// <summary>
		/// Sets the IDs to null explicitly, although nullable properties already default to null.
		/// </summary>
		public Sort()
        {
            ArtifactID = null;
            Guid = null;
        }

        [DataMember(IsRequired = true)]
        public string Field { get; set; }

		[DataMember(IsRequired = true)]
		public int? ArtifactID { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? Guid { get; set; }

		[DataMember(IsRequired = true)]
		public int Order { get; set; }

		[DataMember(IsRequired = true)]
		public SortEnum Direction { get; set; }
	}
}
