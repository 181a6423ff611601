using System;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Represents the <see cref="EventHandler"/> that is invoked when a process is preparing to be cancelled.
	/// </summary>
	public delegate void CancelEventHandler(CancelEventArgs eventArgs);
}
