namespace kCura.Relativity.Client.DTOs.Extensions
{
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Lookups that require exactly one match; both a missing field and a duplicate field raise
	/// FieldNotFoundException.
	/// </summary>
	public static class FieldValueListExtensions
	{
		/// <summary>
		/// Gets the unique field with the specified artifact ID.
		/// </summary>
		/// <exception cref="kCura.Relativity.Client.FieldNotFoundException">Thrown when the field does not exist or when more than one field has the same artifact ID.</exception>
		/// <param name="fields">The list of field values to get the field from.</param>
		/// <param name="fieldID">The artifact ID of the field to get.</param>
		/// <returns>The field with the artifact ID specified.</returns>
		public static FieldValue Get(this List<FieldValue> fields, int fieldID)
		{
			FieldValue field;
			try
			{
				// SingleOrDefault throws InvalidOperationException on two or more matches, which
				// is turned into the duplicate message below.
				field = fields.SingleOrDefault(f => f.ArtifactID == fieldID);
			}
			catch (System.InvalidOperationException)
			{
				throw new FieldNotFoundException(string.Format("There is more than one field with artifact ID '{0}' present in this artifact's field collection.", fieldID), fieldID);
			}

			if (field == null)
			{
				throw new FieldNotFoundException(string.Format("A field with artifact ID '{0}' is not present in this artifact's field collection.", fieldID), fieldID);
			}

			return field;
		}

		/// <summary>
		/// Gets the unique field with the specified name.
		/// </summary>
		/// <exception cref="FieldNotFoundException">Thrown when the field does not exist or when more than one field has the same name.</exception>
		/// <param name="fields">The list of field values to get the field from.</param>
		/// <param name="fieldName">The name of the field to get.</param>
		/// <returns>The field with the name specified.</returns>
		public static FieldValue Get(this List<FieldValue> fields, string fieldName)
		{
			FieldValue field;
			try
			{
				// Name comparison is ordinal and case-sensitive, and a null name matches fields
				// whose Name is null.
				field = fields.SingleOrDefault(f => f.Name == fieldName);
			}
			catch (System.InvalidOperationException)
			{
				throw new FieldNotFoundException(string.Format("There is more than one field named '{0}' present in this artifact's field collection.", fieldName), fieldName);
			}

			if (field == null)
			{
				throw new FieldNotFoundException(string.Format("A field named '{0}' is not present in this artifact's field collection.", fieldName), fieldName);
			}

			return field;
		}

		/// <summary>
		/// Gets the unique field with the specified GUID.
		/// </summary>
		/// <exception cref="FieldNotFoundException">Thrown when the field does not exist or when more than one field has the same GUID.</exception>
		/// <param name="fields">The list of field values to get the field from.</param>
		/// <param name="fieldGuid">The GUID of the field to get.</param>
		/// <returns>The field with the GUID specified.</returns>
		public static FieldValue Get(this List<FieldValue> fields, System.Guid fieldGuid)
		{
			FieldValue field;
			try
			{
				// A field matches if any of its GUIDs equals the one given, so two fields that
				// share a GUID count as a duplicate.
				field = fields.SingleOrDefault(f => f.Guids.Contains(fieldGuid));
			}
			catch (System.InvalidOperationException)
			{
				throw new FieldNotFoundException(string.Format("There is more than one field with GUID '{0}' present in this artifact's field collection.", fieldGuid), fieldGuid);
			}

			if (field == null)
			{
				throw new FieldNotFoundException(string.Format("A field with GUID '{0}' is not present in this artifact's field collection.", fieldGuid), fieldGuid);
			}

			return field;
		}
	}
}
