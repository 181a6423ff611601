namespace kCura.EventHandler
{
	/// <summary>
	/// An item that a Console renders in its body.
	/// </summary>
	public interface IConsoleItem
	{
	}
}
