/*
 * Attribute that tags a DTO class with its artifact type name and, optionally, a parent artifact
 * type name and an identifier field name.
 */
using System;

namespace kCura.Relativity.Client.DTOs.Attributes
{
    public class ArtifactAttribute : Attribute
    {
        /// <summary>
        /// Both optional arguments default to null, so a class can give only its own type name.
        /// </summary>
        public ArtifactAttribute(string artifactTypeName, string parentArtifactTypeName = null, string identiferFieldName = null)
        {
            ArtifactTypeName = artifactTypeName;
            ParentArtifactTypeName = parentArtifactTypeName;
            IdentifierFieldName = identiferFieldName;
        }
        public string ArtifactTypeName { get; set; }
        public string ParentArtifactTypeName { get; set; }
        public string IdentifierFieldName { get; set; }
    }
}
