/*
 * Indexes Field objects for lookup by ArtifactID and by a case-insensitive key that is either a
 * field's name or one of its GUID strings. Add fills both maps. Enumeration, Count and the two
 * filter methods read the ArtifactID map whenever it has any entry. They fall back to the distinct
 * fields of the name map only when it is empty.
 */
namespace kCura.EventHandler
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using Microsoft.VisualBasic.CompilerServices;
	[Serializable]
	public class FieldCollection : System.Collections.ICollection
	{
		#region Members
		/// <summary>
		/// Holds only fields with a nonzero ArtifactID.
		/// </summary>
		private Dictionary<int, Field> _hashTableArtifactID;
		/// <summary>
		/// Keys are names and GUID strings compared with OrdinalIgnoreCase, so an upper-case GUID
		/// string finds a field whose GUID was added in lower case.
		/// </summary>
		private Dictionary<string, Field> _hashTableUniqueName;
		#endregion
		#region Public Functions
		/// <summary>
		/// Returns null when no field has this ArtifactID.
		/// </summary>
		public Field this[int artifactID]
		{
			get
			{
				Field returnField = null;
				_hashTableArtifactID.TryGetValue(artifactID, out returnField);
				return returnField;
			}
		}
		/// <summary>
		/// Returns null on a miss; a null key throws ArgumentNullException from the dictionary.
		/// </summary>
		public Field this[String uniqueName]
		{
			get
			{
				Field returnField = null;
				_hashTableUniqueName.TryGetValue(uniqueName, out returnField);
				return returnField;
			}
		}
		#endregion

		#region Constructors
		public FieldCollection()
		{
			_hashTableArtifactID = new Dictionary<int, Field>();
			_hashTableUniqueName = new Dictionary<string, Field>(StringComparer.OrdinalIgnoreCase);
		}
		#endregion

		#region Public Functions

		#region Public Functions that do in place modifications
		/// <summary>
		/// A duplicate nonzero ArtifactID or a GUID already present throws ArgumentException, but a
		/// repeated name silently keeps the first field. A field whose ArtifactID is 0 can be
		/// reached only by name or GUID.
		/// </summary>
		public void Add(Field field)
		{
			if (field.ArtifactID != 0)
				_hashTableArtifactID.Add(field.ArtifactID, field);
			if (!string.IsNullOrEmpty(field.Name) && !_hashTableUniqueName.ContainsKey(field.Name))
				_hashTableUniqueName.Add(field.Name, field);
			foreach (Guid guid in field.Guids)
				_hashTableUniqueName.Add(guid.ToString(), field);
		}
		#endregion

		#region Public Functions that don't do in place modifications

		#region Public Functions that return new FieldCollections
		/// <summary>
		/// Scans only the ArtifactID map, so fields added without an ArtifactID never match.
		/// </summary>
		public FieldCollection GetFieldsByFieldCategoryID(int fieldCategoryID)
		{
			FieldCollection returnCollection = new FieldCollection();
			foreach (Field field in _hashTableArtifactID.Values) {
				if (field.FieldCategoryID == fieldCategoryID) {
					returnCollection.Add(field);
				}
			}
			return returnCollection;
		}
		public FieldCollection GetFieldsByFieldTypeID(int fieldTypeID)
		{
			FieldCollection returnCollection = new FieldCollection();
			foreach (Field field in _hashTableArtifactID.Values) {
				if (field.FieldTypeID == fieldTypeID) {
					returnCollection.Add(field);
				}
			}
			return returnCollection;
		}
		#endregion
		#endregion
		#endregion
		#region ICollection Implementation
		/// <exclude/>
		public IEnumerator GetEnumerator()
		{
			// Once any field has an ArtifactID, fields added with ArtifactID 0 are left out of
			// enumeration.
			if (_hashTableArtifactID.Count > 0) {
				return (IEnumerator)_hashTableArtifactID.Values.GetEnumerator();
			} else {
				// A field is held under its name and each of its GUIDs, but enumerated once.
				return (IEnumerator)_hashTableUniqueName.Values.Distinct().GetEnumerator();
			}
		}
		/// <exclude/>
		public void CopyTo(Array array, int index)
		{
			// Writes fields in enumeration order from index upward; the array must have room for
			// Count elements from that position.
			foreach (Field field in this)
				array.SetValue(field, index++);
		}
		/// <exclude/>
		public int Count
		{
			get { 
				// Example: one field with ArtifactID 0, a name and two GUIDs fills three name-map
				// entries and counts as 1. Adding a field with ArtifactID 5 makes Count 1 again,
				// because only the ArtifactID map is then counted.
				return _hashTableArtifactID.Count > 0 ? _hashTableArtifactID.Count : _hashTableUniqueName.Values.Distinct().Count();
			}
		}
		/// <exclude/>
		bool System.Collections.ICollection.IsSynchronized
		{
			get { return false; }
		}
		/// <exclude/>
		Object System.Collections.ICollection.SyncRoot
		{
			get { return null; }
		}
		#endregion
	}
}
