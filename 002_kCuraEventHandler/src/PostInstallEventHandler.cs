/*
 * Abstract base for post-install handlers that adds nothing to InstallEventHandlerBase.
 */
namespace kCura.EventHandler
{
	[System.Serializable]
	abstract public class PostInstallEventHandler : InstallEventHandlerBase
	{
		#region Constructors
		#endregion
	}
}
