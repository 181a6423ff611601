using System.Runtime.Serialization;
namespace kCura.Relativity.Client
{
    /// <summary>
    /// Contains the attributes you need to initialize a Transfer Client upload after creating an upload request on a Retrieval Agent
    /// </summary>
    [DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
    internal class UploadSessionInfo
    {
        /// <summary>
        /// Upload Session Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public string SessionId;
        /// <summary>
        /// Actual Size of the Chunk 
        /// </summary>
        [DataMember(IsRequired = true)]
        public long ActualChunkSize;
        /// <summary>
        /// Full File Name on the Remote computer - this is where the file will be uploaded
        /// </summary>
        [DataMember(IsRequired = true)]
        public string RemoteFullFileName;
        /// <summary>
        /// Remote computer UNC path as configured in the control manager
        /// </summary>
        [DataMember(IsRequired = true)]
        public string RemoteRepository;
    }
}
