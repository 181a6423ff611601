/*
 * Contract for handlers whose Execute runs the work and returns a Response.
 */
namespace kCura.EventHandler
{
	public interface IExecutable
	{
		Response Execute();
	}
}
