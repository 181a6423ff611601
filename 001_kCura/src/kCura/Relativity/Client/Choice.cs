using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Provides the standardized structure data for choices and their attributes.
	/// </summary>
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
	public class Choice
	{
		#region " Constructors "

		/// <summary>
		/// Initializes a new instance of the <see cref="Choice" /> class.
		/// </summary>
		public Choice(int artifactID, string name)
		{
			ArtifactID = artifactID;
			Name = name;
			ArtifactGuids = new List<Guid>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Choice" /> class.
		/// </summary>
		public Choice(List<Guid> artifactGuids, string name)
		{
			// The caller's list is stored by reference and may be null. Only the constructors that
			// take no list or a single guid always create one.
			ArtifactGuids = artifactGuids;
			Name = name;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Choice" /> class.
		/// </summary>
		public Choice(Guid artifactGuid, string name)
		{
			ArtifactGuids = new List<Guid>() {artifactGuid};
			Name = name;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Choice" /> class.
		/// </summary>
		public Choice(int artifactID, List<Guid> artifactGuids, string name)
		{
			ArtifactID = artifactID;
			ArtifactGuids = artifactGuids;
			Name = name;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Choice" /> class.
		/// </summary>
		public Choice(int artifactID, Guid artifactGuid, string name)
		{
			ArtifactID = artifactID;
			ArtifactGuids = new List<Guid>() { artifactGuid };
			Name = name;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Choice" /> class with default values.
		/// </summary>
		public Choice()
		{
			ArtifactGuids = new List<Guid>();
		}

		#endregion

		#region " Properties "

		/// <summary>
		/// Gets or sets the id for the choice object. 0 for new objects.
		/// </summary>
		[DataMember(IsRequired = true)]
		public int ArtifactID { get; set; }

		/// <summary>
		/// Gets or sets the guids for the choice object.
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<Guid> ArtifactGuids { get; set; }

		/// <summary>
		/// Gets or sets the name for the choice object.
		/// </summary>
		[DataMember(IsRequired = true)]
		public string Name { get; set; }

		#endregion

		/// <summary>
		/// Only the ID and name are shown, and guids are left out. Artifact.ToString uses this text
		/// for choice values.
		/// </summary>
		public override string ToString()
		{
			return string.Format("Choice({0}, {1})", ArtifactID, Name);
		}
	}
}
