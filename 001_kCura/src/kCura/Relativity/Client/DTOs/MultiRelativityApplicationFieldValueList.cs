namespace kCura.Relativity.Client.DTOs
{
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Similar to a <see cref="MultiObjectFieldValueList"/> except with the Relativity Application values expected for the field cast in the Value property.
	/// </summary>
	public class MultiRelativityApplicationFieldValueList : FieldValueList<RelativityApplication>
	{
		/// <summary>
		/// Gets or sets the behavior for updating. Defaults to Replace.
		/// </summary>
		public MultiUpdateBehavior UpdateBehavior { get; set; }

		/// <summary>
		/// Copies the elements, so the result is independent of this list.
		/// </summary>
		public static implicit operator List<RelativityApplication>(MultiRelativityApplicationFieldValueList fieldValueList)
		{
			return fieldValueList.ToList();
		}

		/// <summary>
		/// Wraps a copy of the given list; a null argument throws from ToList.
		/// </summary>
		public static implicit operator MultiRelativityApplicationFieldValueList(List<RelativityApplication> list)
		{
			return new MultiRelativityApplicationFieldValueList(list);
		}

		public MultiRelativityApplicationFieldValueList()
			: this(new List<RelativityApplication>())
		{
		}

		public MultiRelativityApplicationFieldValueList(params RelativityApplication[] values)
			: this((IEnumerable<RelativityApplication>)values)
		{
		}

		/// <summary>
		/// The list is copied from the input and starts with IsUpdated false, so only later changes
		/// count as updates.
		/// </summary>
		public MultiRelativityApplicationFieldValueList(IEnumerable<RelativityApplication> values)
		{
			_innerList = values.ToList();
			IsUpdated = false;
		}
	}
}
