using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	#region Command Args Object Model

	/// <summary>
	/// This argument is used when executing the Mass Delete command and contains the collection of objects to delete.
	/// </summary>
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
	[KnownType(typeof(ArtifactRequest))]
	public class DeleteCommand : Command
	{
		#region Constructors

		/// <summary>
		/// The list is stored as passed, not copied, so later changes the caller makes to it are
		/// sent with the command.
		/// </summary>
		public DeleteCommand(List<ArtifactRequest> artifactRequests)
		{
			this.ArtifactRequests = artifactRequests;
		}

		#endregion

		#region Data Members

		List<ArtifactRequest> _artifactRequests;
		/// <summary>
		/// A list of Artifact Requests found to be deleted via a mass-delete operation.
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<ArtifactRequest> ArtifactRequests
		{
			get
			{
				// Lazy creation keeps the getter from ever returning null, even after the setter
				// was given null or the deserializer skipped the constructor.
				if (this._artifactRequests == null)
				{
					this._artifactRequests = new List<ArtifactRequest>();
				}

				return _artifactRequests;
			}
			set { _artifactRequests = value; }
		}

		#endregion
	}
	/// <summary>
	/// This arugment is used by the Mass Create command and contains the collection of objects to create as well as the template to create them in.
	/// </summary>
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
	[KnownType(typeof(ArtifactRequest))]
	public class MassCreateCommand : Command
	{
		#region Constructors

		/// <summary>
		/// The template and the list are stored as passed; neither is checked for null here.
		/// </summary>
		public MassCreateCommand(ArtifactRequest templateArtifactRequest, List<ArtifactRequest> artifactRequests)
		{
			this.TemplateArtifactRequest = templateArtifactRequest;
			this.ArtifactRequests = artifactRequests;
		}

		#endregion

		#region Data Members

		List<ArtifactRequest> _artifactRequests;
		ArtifactRequest _templateArtifactRequest;

		/// <summary>
		/// The Artifact Request of the Template that the Artifact Requests contained in ArtifactRequests should take on.
		/// </summary>
		[DataMember(IsRequired = true)]
		public ArtifactRequest TemplateArtifactRequest
		{
			get { return _templateArtifactRequest; }
			set { _templateArtifactRequest = value; }
		}

		/// <summary>
		/// The Artifact Requests of the objects that should be created.
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<ArtifactRequest> ArtifactRequests
		{
			get
			{
				// A null list is replaced by an empty one on first read, so callers can add to it
				// without a null check.
				if (this._artifactRequests == null)
				{
					this._artifactRequests = new List<ArtifactRequest>();
				}

				return _artifactRequests;
			}
			set { _artifactRequests = value; }
		}

		#endregion
	}
	/// <summary>
	/// This argument is used by the Mass Edit command and contains the Template Artifact Request and Artifact IDs.
	/// </summary>    
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
	public class MassEditCommand : Command
	{
		#region Constructors

		/// <summary>
		/// The IDs are stored as passed; duplicates and an empty list are not filtered here.
		/// </summary>
		public MassEditCommand(ArtifactRequest templateArtifactRequest, List<int> artifactIDs)
		{
			this.TemplateArtifactRequest = templateArtifactRequest;
			this.ArtifactIDs = artifactIDs;
		}

		#endregion

		#region Data Members

		private List<int> _artifactIDs;
		private ArtifactRequest _templateArtifactRequest;

		/// <summary>
		/// The Artifact Request of the Template that will be used for editing.
		/// </summary>    
		[DataMember(IsRequired = true)]
		public ArtifactRequest TemplateArtifactRequest
		{
			get { return _templateArtifactRequest; }
			set { _templateArtifactRequest = value; }
		}

		/// <summary>
		/// The IDs of the objects that should be edited using the template.
		/// </summary>  
		[DataMember(IsRequired = true)]
		public List<int> ArtifactIDs
		{
			get
			{
				// Returns an empty list rather than null, so an unset ID list serializes as empty.
				if (this._artifactIDs == null)
				{
					this._artifactIDs = new List<int>();
				}

				return _artifactIDs;
			}
			set { _artifactIDs = value; }
		}

		#endregion
	}
	/// <summary>
	/// This argument is used by the Mass Update command and contains the collection of objects to update.
	/// </summary>
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
	[KnownType(typeof(ArtifactRequest))]
	public class UpdateCommand : Command
	{
		#region Constructors

		/// <summary>
		/// Each request in the list may carry different field values, unlike the template-based
		/// mass edit.
		/// </summary>
		public UpdateCommand(List<ArtifactRequest> artifactRequests)
		{
			this.ArtifactRequests = artifactRequests;
		}

		#endregion

		#region Data Members

		List<ArtifactRequest> _artifactRequests;
		/// <summary>
		/// A collection of Artifact Requests, that will be updated, each of whom may differ from one another.
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<ArtifactRequest> ArtifactRequests
		{
			get
			{
				// A null backing list becomes an empty list on first read.
				if (this._artifactRequests == null)
				{
					this._artifactRequests = new List<ArtifactRequest>();
				}

				return _artifactRequests;
			}
			set { _artifactRequests = value; }
		}

		#endregion
	}
	#endregion
}
