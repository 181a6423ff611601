using System;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// A utility object for generating calls to the process complete with error event.
	/// </summary>
	/// <seealso cref="EventArgs"/>
	public class ProcessCompleteWithErrorEventArgs : ProcessEventArgs
	{
		/// <summary>
		/// A utility method for calling the protected constructor of the base class.
		/// </summary>
		/// <param name="processInformation">The process information object.</param>
		internal ProcessCompleteWithErrorEventArgs(ProcessInformation processInformation)
			: base(processInformation)
		{
		}
	}
}
