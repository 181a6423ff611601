using System;

namespace kCura.Relativity.Client
{
    /// <summary>
    /// Represents the <see cref="EventHandler"/> that is invoked when a process completes.
    /// </summary>
    public delegate void ProcessCompleteEventHandler(object sender, ProcessCompleteEventArgs eventArgs);
}
