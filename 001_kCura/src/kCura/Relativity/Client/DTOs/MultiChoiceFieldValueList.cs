/*
 * A list of Choice values that converts implicitly to and from List<Choice>. Every constructor
 * ends in the IEnumerable overload, which copies the input and clears IsUpdated.
 */
namespace kCura.Relativity.Client.DTOs
{
	using System.Collections.Generic;
	using System.Linq;

	public class MultiChoiceFieldValueList : FieldValueList<Choice>
	{
		/// <summary>
		/// Gets or sets the behavior for updating. Defaults to Replace.
		/// </summary>
		public MultiChoiceUpdateBehavior UpdateBehavior { get; set; }

		public static implicit operator List<Choice>(MultiChoiceFieldValueList fieldValueList)
		{
			return fieldValueList.ToList();
		}

		public static implicit operator MultiChoiceFieldValueList(List<Choice> list)
		{
			return new MultiChoiceFieldValueList(list);
		}

		public MultiChoiceFieldValueList()
			: this(new List<Choice>())
		{
		}

		/// <summary>
		/// The cast picks the IEnumerable overload; without it, the call would bind back to this
		/// params constructor.
		/// </summary>
		public MultiChoiceFieldValueList(params Choice[] values)
			: this((IEnumerable<Choice>)values)
		{
		}

		public MultiChoiceFieldValueList(IEnumerable<Choice> values)
		{
			_innerList = values.ToList();
			IsUpdated = false;
		}
	}
}
