namespace kCura.Relativity.Client
{
	/// <summary>
	/// The type of a field, numbered as the host's FieldTypeID. A field built from a name or a GUID
	/// alone carries 0.
	/// </summary>
	public enum FieldType
	{
		FixedLengthText = 0,
		WholeNumber = 1,
		Date = 2,
		YesNo = 3,
		LongText = 4,
		SingleChoice = 5,
		Decimal = 6,
		MultipleChoice = 8,
		File = 9,
		SingleObject = 10,
		User = 11,
		MultipleObject = 13
	}
}
