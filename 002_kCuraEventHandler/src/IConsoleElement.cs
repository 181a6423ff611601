/*
 * A console item that renders itself as an HTML string through ToHTML.
 */
namespace kCura.EventHandler
{
	public interface IConsoleElement : IConsoleItem
	{
		string ToHTML();
	}
}
