namespace kCura.Relativity.Client
{
	using System.Collections.Generic;
	using System.Runtime.Serialization;

	/// <summary>
	/// Indicates the Create different type of execution types on the API.
	/// </summary>
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
	[KnownType(typeof(ArtifactRequest))]
	public class CreateCommand : Command
	{
		#region " Constructors "

		/// <summary>
		/// Initializes a new instance of the <see cref="CreateCommand" /> class.
		/// </summary>
		/// <param name="artifactRequests">
		/// Indicates the Mass Create Execution data.
		/// </param>
		public CreateCommand(List<ArtifactRequest> artifactRequests)
		{
			// The list is stored by reference. A null list turns into an empty one when first
			// read.
			ArtifactRequests = artifactRequests;
		}

		#endregion

		#region " Properties "

		/// <summary>
		/// Backing data for ArtifactRequests.
		/// </summary>
		private List<ArtifactRequest> _artifactRequests;

		/// <summary>
		/// Gets or sets the artifact requests.
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<ArtifactRequest> ArtifactRequests
		{
			get
			{
				if (_artifactRequests == null)
				{
					_artifactRequests = new List<ArtifactRequest>();
				}
				return _artifactRequests;
			}
			set
			{
				_artifactRequests = value;
			}
		}

		#endregion
	}
}
