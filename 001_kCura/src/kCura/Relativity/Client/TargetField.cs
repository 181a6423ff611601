using System;
using System.Runtime.Serialization;
namespace kCura.Relativity.Client
{
    /// <summary>
    /// Target Field. Specify target field.
    /// </summary>
    [DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
    public class TargetField
    {
        /// <summary>
        /// WorkspaceArtifactID
        /// </summary>
        [DataMember(IsRequired = true, Order = 1)]
        public int WorkspaceId;
        /// <summary>
        /// Target Object Artifact ID
        /// </summary>
        [DataMember(IsRequired = true, Order = 2)]
        public int ObjectArtifactId;
        /// <summary>
        /// Target Field Artifact Id
        /// </summary>
        [DataMember(IsRequired = true, Order = 3)]
        public int FieldId;
        /// <summary>
        /// Target Field Name
        /// </summary>
        [DataMember(IsRequired = true, Order = 4)]
        public string FieldName;
        /// <summary>
        /// Target Object Artifact Guid
        /// </summary>
        [DataMember(IsRequired = true, Order = 5)]
        public Guid ObjectArtifactGuid;
        /// <summary>
        /// Target Field Guid
        /// </summary>
        [DataMember(IsRequired = true, Order = 6)]
        public Guid FieldGuid;
    }
}
