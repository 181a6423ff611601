using System;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Represents the <see cref="EventHandler"/> that is invoked when a process experiences a failure.
	/// </summary>
	public delegate void ProcessFailureEventHandler(object sender, ProcessFailureEventArgs eventArgs);
}
