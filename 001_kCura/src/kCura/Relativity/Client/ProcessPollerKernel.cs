using System;
using System.Threading;

namespace kCura.Relativity.Client
{
	#region "PollingKernel"

	internal class ProcessPollerKernel
	{
		#region "Declarations"

		private readonly Guid _processID;
		private readonly IRSAPIClient _artifactManager;
		private readonly APIOptions _apiOpt;

		// 0.1 sec
		private const int MinPollingInterval = 100;

		// 30 sec
		private const int MaxPollingInterval = 30000;

		private int _percentChangeTrigger = 1;
		private int _lastPercentageTriggerAt;

		private int _totalOperations;
		private int _percentageComplete;
		private int _adjustedPollingInterval = 250; // 0.25 sec;
		private int _accumulatedTimeTaken;

		/// <summary>
		/// Checked only between polls, so stopping can take up to one full sleep.
		/// </summary>
		public bool StopPolling;

		#endregion

		#region "Events"

		/// <summary>
		/// Handle this event to be notified that the related object has been cancelled by the server.
		/// </summary>
		public event ProcessCancelEventHandler ProcessCancelled;

		/// <summary>
		/// Handle this event to gain access to the related object failing on the server.
		/// </summary>
		public event ProcessFailureEventHandler ProcessFailure;

		/// <summary>
		/// Handle this event to gain access to the related object progress reporting from the server.
		/// </summary>
		public event ProcessProgressEventHandler ProcessProgress;

		/// <summary>
		/// Handle this event to be notified that the related object has been completed on the server.
		/// </summary>
		public event ProcessCompleteEventHandler ProcessComplete;

		/// <summary>
		/// Handle this event to be notified that the related object has been completed with errors on the server.
		/// </summary>
		public event ProcessCompleteWithErrorEventHandler ProcessCompleteWithError;

		#endregion

		#region "Methods"

		#region "Internal"

		internal ProcessPollerKernel(APIOptions apiOpt, Guid processID, IRSAPIClient artifactManager)
		{
			// Only the token and workspace ID are carried into this poller's own options.
			_apiOpt = new APIOptions(apiOpt.Token, apiOpt.WorkspaceID);
			_artifactManager = artifactManager;
			_processID = processID;
		}

		internal void RunPolling()
		{
			ProcessInformation pi = _artifactManager.GetProcessState(_apiOpt, _processID);
			_accumulatedTimeTaken = 0;

			// Wait for status to move out of Ready
			pi = this.WaitUntilProcessIsRunning(pi);

			// A count of 0 or less is treated as 1, so the division below can never be by zero.
			_totalOperations = pi.TotalOperations > 0 ? pi.TotalOperations : 1;
			if (pi.Success && _totalOperations > 0)
			{
				// Integer division. With 25 operations each one is 4%, so progress is reported
				// once per operation. Any count of 100 or more gives 1.
				this._percentChangeTrigger = Math.Max(1, 100 / _totalOperations);
			}

			// Loop until the process has finished processing or failed
			while (pi.Success 
				&& (!this.StopPolling) 
				&& (pi.State == ProcessStateValue.Running
					|| pi.State == ProcessStateValue.RunningWarning
					|| pi.State == ProcessStateValue.Cancelling))
			{
				// Divide in decimal so the fraction isn't truncated to 0 before scaling. For
				// example, 3 of 8 gives 37.
				_percentageComplete = (int)(((decimal)pi.OperationsCompleted / (decimal)_totalOperations) * 100M);
				if ((_percentageComplete - _lastPercentageTriggerAt) >= this._percentChangeTrigger)
				{
					OnProcessProgress(this, new ProcessProgressEventArgs(pi));

					// Snap the mark down to a multiple of the trigger, so a trigger of 4 at 10%
					// records 8.
					_lastPercentageTriggerAt = (_percentageComplete / this._percentChangeTrigger) * this._percentChangeTrigger;
					// Average sleep time per trigger step so far, used as the next interval. With
					// a trigger of 1 and 20% reached after 4000 ms, the next sleep is 200 ms. The
					// divisor is at least 1 here, because this branch needs the percentage to be
					// at least one trigger above the last mark, which starts at 0.
					_adjustedPollingInterval = (_accumulatedTimeTaken / (_percentageComplete / this._percentChangeTrigger));
				}

				// Clamp the sleep to the 100 ms to 30 s range.
				int sleepTime = Math.Max(ProcessPollerKernel.MinPollingInterval, _adjustedPollingInterval);
				sleepTime = Math.Min(sleepTime, ProcessPollerKernel.MaxPollingInterval);
				Thread.Sleep(TimeSpan.FromMilliseconds(sleepTime));

				pi = _artifactManager.GetProcessState(_apiOpt, _processID);
				// Only sleep time is counted, not the time spent on the status request.
				_accumulatedTimeTaken += sleepTime;

			}

			SendEventOnFinalStatus(pi);
		}

		#endregion

		#region "Private"

		private ProcessInformation WaitUntilProcessIsRunning(ProcessInformation processInformation)
		{
			while (processInformation.State == ProcessStateValue.Idle && !this.StopPolling)
			{
				// Time spent waiting in Idle counts toward the total, so a slow start lengthens
				// the first adaptive interval.
				_accumulatedTimeTaken += ProcessPollerKernel.MinPollingInterval;
				Thread.Sleep(TimeSpan.FromMilliseconds(ProcessPollerKernel.MinPollingInterval));
				processInformation = _artifactManager.GetProcessState(_apiOpt, _processID);
			}

			return processInformation;
		}

		private void SendEventOnFinalStatus(ProcessInformation processInformation)
		{
			// A failed status call raises a failure whatever the reported state.
			if (processInformation.Success == false)
			{
				this.OnProcessFailure(this, new ProcessFailureEventArgs(processInformation));
				return; // Exit subroutine
			}

			switch (processInformation.State)
			{
				case ProcessStateValue.HandledException:
				case ProcessStateValue.UnhandledException:
					this.OnProcessFailure(this, new ProcessFailureEventArgs(processInformation));
					break;
				case ProcessStateValue.Canceled:
					this.OnProcessCancelled(this, new ProcessCancelEventArgs(processInformation));
					break;
				case ProcessStateValue.Completed:
					this.OnProcessComplete(this, new ProcessCompleteEventArgs(processInformation));
					break;
				case ProcessStateValue.CompletedWithError:
					this.OnProcessCompleteWithError(this, new ProcessCompleteWithErrorEventArgs(processInformation));
					break;
				// Any other state raises no event. This includes leaving the loop through
				// StopPolling while the job is still running.
				default:
					break;
			}
		}

		private void OnProcessCancelled(object sender, ProcessCancelEventArgs eventArgs)
		{
			if (ProcessCancelled != null)
			{
				ProcessCancelled(this, eventArgs);
			}
		}

		private void OnProcessFailure(object sender, ProcessFailureEventArgs eventArgs)
		{
			if (ProcessFailure != null)
			{
				ProcessFailure(this, eventArgs);
			}
		}

		private void OnProcessProgress(object sender, ProcessProgressEventArgs eventArgs)
		{
			if (ProcessProgress != null)
			{
				ProcessProgress(this, eventArgs);
			}
		}

		private void OnProcessComplete(object sender, ProcessCompleteEventArgs eventArgs)
		{
			if (ProcessComplete != null)
			{
				ProcessComplete(this, eventArgs);
			}
		}

		private void OnProcessCompleteWithError(object sender, ProcessCompleteWithErrorEventArgs eventArgs)
		{
			if (ProcessCompleteWithError != null)
			{
				ProcessCompleteWithError(this, eventArgs);
			}
		}

		#endregion

		#endregion

	}

	#endregion
}
