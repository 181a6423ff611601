using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// This class identifies the Credential object type when it is returned from a Query operation.
	/// </summary>
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
	public class Credential
	{
		/// <summary>
		/// This constructor creates a Credential object with the given artifact ID and name.
		/// </summary>
		public Credential(int artifactID, string name)
		{
			// An empty Guid list is created so ArtifactGuids is never null after this constructor.
			this.ArtifactID = artifactID;
			this.Name = name;
			this.ArtifactGuids = new List<Guid>();
		}

        public Credential(List<Guid> artifactGuids, string name)
        {
            // The list is stored as passed, so a null argument leaves ArtifactGuids null.
            this.ArtifactGuids = artifactGuids;
            this.Name = name;
        }

        public Credential(Guid artifactGuid, string name)
        {
            this.ArtifactGuids = new List<Guid>() {artifactGuid};
            this.Name = name;
        }

		/// <summary>
		/// ArtifactGuids keeps the caller's list reference; a null argument leaves it null.
		/// </summary>
		public Credential(int artifactID, List<Guid> artifactGuids, string name)
		{
			this.ArtifactID = artifactID;
			this.ArtifactGuids = artifactGuids;
			this.Name = name;
		}

		public Credential(int artifactID, Guid artifactGuid, string name)
		{
			this.ArtifactID = artifactID;
			this.ArtifactGuids = new List<Guid>() { artifactGuid };
			this.Name = name;
		}

		/// <summary>
		/// Starts with an empty Guid list; ArtifactID stays 0 and Name stays null.
		/// </summary>
		public Credential() {
			this.ArtifactGuids = new List<Guid>();
		}

		int _artifactID;
		List<Guid> _artifactGuids;
		string _name;

		/// <summary>
		/// The artifact ID of the Credential.
		/// </summary>
		[DataMember(IsRequired = true)]
		public int ArtifactID
		{
			get { return _artifactID; }
			set { _artifactID = value; }
		}
		
		/// <summary>
		/// Unlike the other members, this property has no lazy creation, so it can hold null.
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<Guid> ArtifactGuids
		{
			get { return _artifactGuids; }
			set { _artifactGuids = value; }
		}

		/// <summary>
		/// The name of the Credential.
		/// </summary>
		[DataMember(IsRequired = true)]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public override string ToString()
		{
			// The Guids are left out of the text, so two credentials with equal ID and name print
			// alike.
			return string.Format("Credential({0}, {1})", this.ArtifactID, this.Name);
		}
	}
}
