using System.Linq;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// This class identifies the DynamicObjectType object type when it is returned from a Query operation.
	/// </summary>
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
	public class DynamicObjectType
	{
		int _artifactTypeID;
		string _name;

		/// <summary>
		/// The artifact type ID of the DynamicObjectType.
		/// </summary>
		[DataMember(IsRequired = true)]
		public int ArtifactTypeID
		{
			// A type ID, not an artifact ID as on Credential.
			get { return _artifactTypeID; }
			set { _artifactTypeID = value; }
		}

		/// <summary>
		/// The name of the DynamicObjectType.
		/// </summary>
		[DataMember(IsRequired = true)]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public override string ToString()
		{
			// For example type 1000042 named "Tag" prints "DynamicObjectType(1000042, Tag)".
			return string.Format("DynamicObjectType({0}, {1})", this.ArtifactTypeID, this.Name);
		}
	}
}
