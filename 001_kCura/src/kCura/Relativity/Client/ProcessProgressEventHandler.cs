using System;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Represents the <see cref="EventHandler"/> that is invoked when a process has progress notifications.
	/// </summary>
	public delegate void ProcessProgressEventHandler(object sender, ProcessProgressEventArgs eventArgs);
}
