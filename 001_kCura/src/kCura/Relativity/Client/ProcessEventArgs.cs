namespace kCura.Relativity.Client
{
	/// <summary>
	/// A base class for handling events for processes.
	/// </summary>
	public class ProcessEventArgs
	{
		/// <summary>
		/// A utility method for instantiating the Process object.
		/// </summary>
		/// <param name="processInformation">The process information object.</param>
		internal ProcessEventArgs(ProcessInformation processInformation)
		{
			// The private setter makes the value fixed once the event args are built.
			ProcessInformation = processInformation;
		}

		/// <summary>
		/// The process information associated with the push operation.
		/// </summary>
		public ProcessInformation ProcessInformation { get; private set; }
	}
}
