/*
 * An empty serializable base type for the actions carried in a Response's PostExecuteActions list.
 */
namespace kCura.EventHandler.PostExecuteAction
{
	[System.Serializable()]
	public class Base
	{
	}
}
