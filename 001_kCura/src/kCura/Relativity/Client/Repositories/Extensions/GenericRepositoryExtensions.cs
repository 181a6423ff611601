namespace kCura.Relativity.Client.Repositories.Extensions
{
	using System;
	using System.Collections.Generic;
	using DTOs;

	/// <summary>
	/// The recommended actions that should be taken when using an Item* extension method versus using it's parent version, are defined in
	/// this class.
	/// </summary>
	internal class NamespaceDoc { }

	/// <summary>
	/// Each helper wraps a single item in a one-element array and turns a failed batch result into
	/// a plain exception.
	/// </summary>
	public static class GenericRepositoryExtensions
	{
		/// <summary>
		/// Saves the specified item, setting its ArtifactID to the item's identifier in the database.
		/// </summary>
		[Obsolete("Refer to CreateSingle method.")]
		public static int CreateItem<T>(this GenericRepository<T> repo, T artifact) where T : Artifact, new()
		{
			// On failure the first per-item message is preferred, falling back to the overall
			// message when no per-item results came back.
			var result = repo.Create(new[] { artifact });
			if (!result.Success)
				throw new Exception(result.Results.Count > 0 ? result.Results[0].Message : result.Message);

			// Assumes a successful result holds exactly the one created item at index 0.
			return result.Results[0].Artifact.ArtifactID;
		}

		/// <summary>
		/// Reads the RDO with the specified ID.
		/// </summary>
		[Obsolete("Refer to ReadSingle method.")]
		public static T ReadItem<T>(this GenericRepository<T> repo, int artifactID, IEnumerable<FieldValue> fields) where T : Artifact, new()
		{
			// Only the requested fields are filled in; an empty field list reads the item with no
			// field values.
			var itemToRead = new T()
			{
				ArtifactID = artifactID,
			};
			foreach (var field in fields)
				itemToRead.Fields.Add(field);
			var result = repo.Read(new[] { itemToRead });
			if (!result.Success)
				throw new Exception(result.Results.Count > 0 ? result.Results[0].Message : result.Message);

			return result.Results[0].Artifact;
		}

		/// <summary>
		/// Updates the specified item. Note that all changed fields in the item should have the IsUpdated
		/// flag set to true in order for the changes to be saved.
		/// </summary>
		[Obsolete("Refer to UpdateSingle method.")]
		public static T UpdateItem<T>(this GenericRepository<T> repo, T artifact) where T : Artifact, new()
		{
			var result = repo.Update(new[] { artifact });
			if (!result.Success)
				throw new Exception(result.Results.Count > 0 ? result.Results[0].Message : result.Message);

			return result.Results[0].Artifact;
		}

		/// <summary>
		/// Deletes the specified item from the database.
		/// </summary>
		[Obsolete("Refer to DeleteSingle method.")]
		public static T DeleteItem<T>(this GenericRepository<T> repo, int artifactID) where T : Artifact, new()
		{
			// All fields are requested so the returned artifact carries the deleted item's values.
			var itemToDelete = new T()
			{
				ArtifactID = artifactID,
				Fields = FieldValue.AllFields
			};
			var result = repo.Delete(new[] { itemToDelete });
			if (!result.Success)
				throw new Exception(result.Results.Count > 0 ? result.Results[0].Message : result.Message);

			return result.Results[0].Artifact;
		}
	}
}
