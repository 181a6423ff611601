/*
 * Identifies an application by artifact ID, a list of GUIDs, or both, plus a name. Constructors
 * taking a single GUID wrap it in a one-element list. Constructors taking a list store the
 * caller's list as is, possibly null. The rest start with an empty list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	[DataContract(Namespace = "http://services.example/Relativity.SDK/03/2012")]
	public class RelativityApplication
	{
		private int _artifactID;
		private List<Guid> _artifactGuids;
		private string _name;

		public RelativityApplication(int artifactID, string name) 
		{
			ArtifactID = artifactID;
			Name = name;
			ArtifactGuids = new List<Guid>();
		}

		/// <summary>
		/// ArtifactID keeps its default of 0 here, as in the single-GUID constructor below.
		/// </summary>
		public RelativityApplication(List<Guid> artifactGuids, string name) 
		{
			ArtifactGuids = artifactGuids;
			Name = name;
		}

		public RelativityApplication(Guid artifactGuid, string name) 
		{
			ArtifactGuids = new List<Guid> { artifactGuid };
			Name = name;
		}

		public RelativityApplication(int artifactID, List<Guid> artifactGuids, string name)
		{
			ArtifactID = artifactID;
			ArtifactGuids = artifactGuids;
			Name = name;
		}

		public RelativityApplication(int artifactID, Guid artifactGuid, string name)
		{
			ArtifactID = artifactID;
			ArtifactGuids = new List<Guid> { artifactGuid };
			Name = name;
		}

		public RelativityApplication() 
		{
			ArtifactGuids = new List<Guid>();
		}

		[DataMember(IsRequired = true)]
		public int ArtifactID
		{
			get { return _artifactID; }
			set { _artifactID = value; }
		}

		[DataMember(IsRequired = true)]
		public List<Guid> ArtifactGuids
		{
			get { return _artifactGuids; }
			set { _artifactGuids = value; }
		}

		[DataMember(IsRequired = true)]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Shows only the ID and name and leaves out the GUIDs. For example, ID 1234 and name "App"
		/// give RelativityApplication(1234, App).
		/// </summary>
		public override string ToString() 
		{
			return string.Format("RelativityApplication({0}, {1})", ArtifactID, Name);
		}
	}
}
