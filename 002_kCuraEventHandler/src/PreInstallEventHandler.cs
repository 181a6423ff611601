/*
 * Abstract base for pre-install handlers that adds nothing to InstallEventHandlerBase.
 */
namespace kCura.EventHandler
{
	using System;

	[Serializable]
	abstract public class PreInstallEventHandler : InstallEventHandlerBase
	{

		#region Constructors
		#endregion
	}
}
