/*
 * Attribute that maps a DTO property to a named field and a field type. The other constructors add
 * a text length or, for object fields, the related artifact type name and DTO type.
 */
using System;

namespace kCura.Relativity.Client.DTOs.Attributes
{
    public class FieldAttribute : Attribute
    {
        public FieldAttribute(string fieldName, FieldType fieldType)
        {
            FieldName = fieldName;
            Type = fieldType;
        }

        /// <summary>
        /// Only this constructor sets Length; with any other constructor it stays 0.
        /// </summary>
        public FieldAttribute(string fieldName, FieldType fieldType, int length)
        {
            FieldName = fieldName;
            Type = fieldType;
            Length = length;
        }

        /// <summary>
        /// The Type-only constructor below chains here with a null artifact type name, which leaves
        /// ObjectFieldArtifactType null.
        /// </summary>
        public FieldAttribute(string fieldName, FieldType fieldType, string associativeArtifactType, Type associativeType)
        {
            FieldName = fieldName;
            Type = fieldType;
            ObjectFieldArtifactType = associativeArtifactType;
            ObjectFieldDTOType = associativeType;
        }

        /// <summary>
        /// For object fields named by their data object class alone.
        /// </summary>
        public FieldAttribute(string fieldName, FieldType fieldType, Type associativeType)
            : this(fieldName, fieldType, null, associativeType)
        {
        }

        public string FieldName { get; set; }
        public FieldType Type { get; set; }
        public int Length { get; set; }
        public string ObjectFieldArtifactType { get; set; }
        public Type ObjectFieldDTOType { get; set; }
    }
}
