/*
 * Wraps a List<T> as a field's multiple values and raises IsUpdated whenever the contents change.
 * The typed members do the work, and the explicit IList members either call them or change the
 * inner list and set the flag themselves, so a change made through either face is seen. Reading
 * members go straight to the inner list, and none of the members here clears the flag.
 */
namespace kCura.Relativity.Client.DTOs
{
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// The value of a multiple-value field: a list that marks itself updated when it changes.
	/// </summary>
	/// <typeparam name="T">The type of the values.</typeparam>
	public class FieldValueList<T> : IEnumerable<T>, IList, IUpdatable
	{
		protected List<T> _innerList;

		public FieldValueList()
		{
			_innerList = new List<T>();
		}

		/// <summary>
		/// True once the list has changed.
		/// </summary>
		public bool IsUpdated { get; set; }

		public int Count
		{
			get { return _innerList.Count; }
		}

		public T this[int index]
		{
			get { return _innerList[index]; }
			set
			{
				_innerList[index] = value;
				IsUpdated = true;
			}
		}

		public void Add(T item)
		{
			_innerList.Add(item);
			IsUpdated = true;
		}

		public bool Remove(T item)
		{
			// The flag rises only when an item was really removed. Removing a value that isn't in
			// the list returns false and leaves IsUpdated as it was.
			bool removed = _innerList.Remove(item);
			IsUpdated |= removed;
			return removed;
		}

		public void Clear()
		{
			_innerList.Clear();
			IsUpdated = true;
		}

		public IEnumerator<T> GetEnumerator()
		{
			return _innerList.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Copies the values into a new list.
		/// </summary>
		public static implicit operator List<T>(FieldValueList<T> fieldValueList)
		{
			// ToList enumerates into a new list, so later changes to the result leave this list
			// and its IsUpdated untouched.
			return fieldValueList.ToList();
		}

		#region IList

		int IList.Add(object value)
		{
			Add((T)value);
			// Add appends, so the new item's index is Count - 1. With three items before the call,
			// Count becomes 4 and the call returns 3.
			return _innerList.Count - 1;
		}

		bool IList.Contains(object value)
		{
			// List<T>'s non-generic Contains and IndexOf return false and -1 for a value of
			// another type instead of throwing.
			return ((IList)_innerList).Contains(value);
		}

		int IList.IndexOf(object value)
		{
			return ((IList)_innerList).IndexOf(value);
		}

		void IList.Insert(int index, object value)
		{
			_innerList.Insert(index, (T)value);
			IsUpdated = true;
		}

		void IList.Remove(object value)
		{
			Remove((T)value);
		}

		void IList.RemoveAt(int index)
		{
			_innerList.RemoveAt(index);
			IsUpdated = true;
		}

		object IList.this[int index]
		{
			get { return this[index]; }
			set { this[index] = (T)value; }
		}

		bool IList.IsReadOnly
		{
			get { return false; }
		}

		bool IList.IsFixedSize
		{
			get { return false; }
		}

		void ICollection.CopyTo(System.Array array, int index)
		{
			((IList)_innerList).CopyTo(array, index);
		}

		object ICollection.SyncRoot
		{
			get { return ((IList)_innerList).SyncRoot; }
		}

		bool ICollection.IsSynchronized
		{
			get { return false; }
		}

		#endregion
	}
}
