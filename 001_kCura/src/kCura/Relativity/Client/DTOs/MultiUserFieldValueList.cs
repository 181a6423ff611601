/*
 * Wraps User values as a FieldValueList with an UpdateBehavior setting and implicit conversions to
 * and from List<User>.
 */
namespace kCura.Relativity.Client.DTOs
{
	using System.Collections.Generic;
	using System.Linq;

	public class MultiUserFieldValueList : FieldValueList<User>
	{
		/// <summary>
		/// Gets or sets the behavior for updating. Defaults to Replace.
		/// </summary>
		public MultiUpdateBehavior UpdateBehavior { get; set; }

		public static implicit operator List<User>(MultiUserFieldValueList fieldValueList)
		{
			return fieldValueList.ToList();
		}

		public static implicit operator MultiUserFieldValueList(List<User> list)
		{
			return new MultiUserFieldValueList(list);
		}

		public MultiUserFieldValueList()
			: this(new List<User>())
		{
		}

		public MultiUserFieldValueList(params User[] values)
			: this((IEnumerable<User>)values)
		{
		}

		public MultiUserFieldValueList(IEnumerable<User> values)
		{
			_innerList = values.ToList();
			// This is cleared after filling, so a newly built list, even a non-empty one, starts
			// with IsUpdated false.
			IsUpdated = false;
		}
	}
}
