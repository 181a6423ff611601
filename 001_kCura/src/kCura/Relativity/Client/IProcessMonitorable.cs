using System;
using kCura.Relativity.Client.DTOs;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Provides a mechanism for any class to monitor the status of an instance of a process running in Relativity.
	/// </summary>
	public interface IProcessMonitorable
	{
		/// <summary>
		/// Fires when a Process is preparing to be cancelled.
		/// </summary>
		event ProcessCancelEventHandler ProcessCancelled;

		/// <summary>
		/// Fires when a Process has experienced a failure.
		/// </summary>
		event ProcessFailureEventHandler ProcessFailure;

		/// <summary>
		/// Whenever a Process reports progress, this event is fired.
		/// </summary>
		event ProcessProgressEventHandler ProcessProgress;

		/// <summary>
		/// Whenever a Process completes its execution, this event is fired.
		/// </summary>
		event ProcessCompleteEventHandler ProcessComplete;

		/// <summary>
		/// When a process has completed, but has some major concern or exception occurred.
		/// </summary>
		event ProcessCompleteWithErrorEventHandler ProcessCompleteWithError;

		/// <summary>
		/// Monitors a process that is running or in the background job table.
		/// </summary>
		ProcessOperationResult MonitorProcessState(APIOptions apiOpt, System.Guid processID);
	}
}
