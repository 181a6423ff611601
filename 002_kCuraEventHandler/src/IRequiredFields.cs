/*
 * Exposes the FieldCollection of fields that a handler declares it needs.
 */
namespace kCura.EventHandler
{
	public interface IRequiredFields
	{
		FieldCollection RequiredFields { get; }
	}
}
