/*
 * Holds Credential values in a FieldValueList and converts implicitly to and from
 * List<Credential>. Construction copies the given sequence and leaves the list marked as not
 * updated.
 */
namespace kCura.Relativity.Client.DTOs
{
    using System.Collections.Generic;
    using System.Linq;

    public class MultiCredentialFieldValueList : FieldValueList<Credential>
    {
		/// <summary>
		/// Gets or sets the behavior for updating. Defaults to Replace.
		/// </summary>
		public MultiChoiceUpdateBehavior UpdateBehavior { get; set; }

		public static implicit operator List<Credential>(MultiCredentialFieldValueList fieldValueList)
		{
			return fieldValueList.ToList();
		}

		public static implicit operator MultiCredentialFieldValueList(List<Credential> list)
		{
			return new MultiCredentialFieldValueList(list);
		}

		public MultiCredentialFieldValueList()
			: this(new List<Credential>())
		{
		}

		public MultiCredentialFieldValueList(params Credential[] values)
			: this((IEnumerable<Credential>)values)
		{
		}

		public MultiCredentialFieldValueList(IEnumerable<Credential> values)
		{
			// ToList makes a separate copy, so later edits to the caller's sequence don't reach
			// this list; a null sequence throws ArgumentNullException.
			_innerList = values.ToList();
			IsUpdated = false;
		}
    }
}
