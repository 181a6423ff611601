using System;
using System.Runtime.Serialization;
namespace kCura.Relativity.Client
{
    /// <summary>
    /// Data contract for the upload request
    /// </summary>
    [DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
    public class UploadRequest
    {
        /// <summary>
        /// Specify Session Token here
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Token;
        /// <summary>
        /// Specify Target here
        /// </summary>
        [DataMember(IsRequired = true)]
        public TargetField Target;
        /// <summary>
        /// Specify Metadata here
        /// </summary>
        [DataMember(IsRequired = true)]
        public FileMetadata Metadata;
        /// <summary>
        /// Overwrite Flag
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool Overwrite;
        /// <summary>
        /// Maximum Chunk Size to be uploaded
        /// </summary>
        [DataMember(IsRequired = true)]
        public Nullable<long> ChunkSize;
        /// <summary>
        /// Set to true for external requests, false for all others
        /// </summary>
        [DataMember(IsRequired = true)]
        internal bool isEDDSApplication;
        /// <summary>
        /// Set to id of object
        /// </summary>
        [DataMember(IsRequired = false)]
        internal int ArtifactTypeId;
        /// <summary>
        /// Constructs high-level <see cref="UploadRequest"/> structure out of provided parameters
        /// </summary>
        /// <param name="apiOptions">Object-wide API settings/params <see cref="APIOptions"/></param>
        public UploadRequest(APIOptions apiOptions)
        {
            // Only the token and workspace are filled here; the caller must set the rest of the
            // target and the metadata before sending.
            Token = apiOptions.Token;
            Target = new TargetField
            {
                WorkspaceId = apiOptions.WorkspaceID
            };
            // Metadata starts empty rather than null because the member is required in the
            // contract.
            Metadata = new FileMetadata();
        }
    }
}
