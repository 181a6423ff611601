using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Encapsulates the class used to manipulate mass deletion of native and image files for documents.
	/// </summary>
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
	public class DocumentMassDeleteOptions : MassDeleteOptions
	{
		#region Fields
			
			/// <summary>
			/// Gets or sets a value indicating whether this instance should be forcibly deleted.
			/// </summary>
			/// <value>
			///   <c>true</c> if deletion should be forced; otherwise, <c>false</c>.
			/// </value>
			[DataMember]
			public bool ForceDelete;

		#endregion
		#region Constructors

			/// <summary>
			/// Initializes a new instance of the <see cref="DocumentMassDeleteOptions"/> class.
			/// </summary>
			/// <param name="typeOfDelete">Type of delete.</param>
			public DocumentMassDeleteOptions(DeleteType typeOfDelete)
				: base(10)
			{
				// The field is readonly, so the delete type can only be chosen here.
				this.TypeOfDelete = typeOfDelete;
			}
		#endregion

		#region Nested Definition of DeleteType Enumeration
		
			/// <summary>
			/// Defines the types of actual file deletion that are allowed for a document.
			/// </summary>
			[DataContract(Name = "DeleteType")]
			public enum DeleteType
			{
				/// <summary>
				/// Deletes all associated files attached to a docuemnt (for example native and images).
				/// </summary>
				[EnumMember]
				AllAssociatedFiles,
				/// <summary>
				/// Deletes any images associated with a document.
				/// </summary>
				[EnumMember]
				Images,
				/// <summary>
				/// Deletes the native associatd with a document.
				/// </summary>
				[EnumMember]
				Natives,
				/// <summary>
				/// Deletes the images and native associated with a document.
				/// </summary>
				[EnumMember]
				ImagesAndNatives
			}

			/// <summary>
			/// A value indicating the type of deletion that should occur on a document.
			/// </summary>
			[DataMember]
			public readonly DeleteType TypeOfDelete;

		#endregion
	}
}
