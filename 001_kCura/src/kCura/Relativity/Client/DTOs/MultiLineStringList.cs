namespace kCura.Relativity.Client.DTOs
{
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// This is a Multi Object Field Value List that has extended a string.  It is not actually an Artifact.
	/// </summary>
	public class MultiLineStringList : FieldValueList<string>
	{
		public MultiLineStringList()
			: this(new List<string>())
		{
		}

		public MultiLineStringList(params string[] values)
			: this((IEnumerable<string>)values)
		{
		}

		/// <summary>
		/// Copies the lines; a null sequence throws, and construction leaves IsUpdated false.
		/// </summary>
		public MultiLineStringList(IEnumerable<string> values)
		{
			_innerList = values.ToList();
			IsUpdated = false;
		}

		/// <summary>
		/// Copies the lines into a new list.
		/// </summary>
		public static implicit operator List<string>(MultiLineStringList multiLineStringList)
		{
			return multiLineStringList.ToList();
		}

		public static implicit operator MultiLineStringList(List<string> list)
		{
			return new MultiLineStringList(list);
		}
	}
}
