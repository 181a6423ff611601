namespace kCura.Relativity.Client
{
	/// <summary>
	/// The category of a field, numbered as the host's FieldCategoryID.
	/// </summary>
	public enum FieldCategory
	{
		Generic = 0,
		Identifier = 2
	}
}
