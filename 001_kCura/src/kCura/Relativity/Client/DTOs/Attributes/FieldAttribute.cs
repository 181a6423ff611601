using System;

namespace kCura.Relativity.Client.DTOs.Attributes
{
    /// <summary>
    /// Describes how a data object property maps to a server field: name, type, and a length or an
    /// object type where one applies.
    /// </summary>
    public class FieldAttribute : Attribute
    {
        public FieldAttribute(string fieldName, FieldType type)
        {
            FieldName = fieldName;
            Type = type;
        }

        /// <summary>
        /// For text fields; Length is the maximum character count, and stays 0 when another
        /// constructor is used.
        /// </summary>
        public FieldAttribute(string fieldName, FieldType type, int length)
        {
            FieldName = fieldName;
            Type = type;
            Length = length;
        }

        /// <summary>
        /// For object fields: the artifact type name of the linked objects and the data object
        /// class they become.
        /// </summary>
        public FieldAttribute(string fieldName, FieldType type, string objectFieldArtifactType, Type objectFieldDTOType)
        {
            FieldName = fieldName;
            Type = type;
            ObjectFieldArtifactType = objectFieldArtifactType;
            ObjectFieldDTOType = objectFieldDTOType;
        }

        public string FieldName { get; set; }
        public FieldType Type { get; set; }
        public int Length { get; set; }
        public string ObjectFieldArtifactType { get; set; }
        public Type ObjectFieldDTOType { get; set; }
    }
}
