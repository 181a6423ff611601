/*
 * Declares an empty internal class in the Repositories namespace, with no behavior.
 */
namespace kCura.Relativity.Client.Repositories
{
	internal class NamespaceDoc
	{
	}
}
