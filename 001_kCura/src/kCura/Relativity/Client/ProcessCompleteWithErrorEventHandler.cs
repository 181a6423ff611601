namespace kCura.Relativity.Client
{
    /// <summary>
    /// Represents the <see cref="EventHandler"/> that is invoked when a process has completed with error(s).
    /// </summary>
    public delegate void ProcessCompleteWithErrorEventHandler(object sender, ProcessCompleteWithErrorEventArgs eventArgs);
}
