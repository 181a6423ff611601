/*
 * Polls a server-side process by asking the artifact manager for its state over and over, raising
 * progress events as the share of completed operations grows and one final event when polling
 * ends. RunPolling first waits out the Idle state at the minimum interval. It then loops while the
 * process is running, running with a warning, or cancelling, sleeping for an interval learned from
 * past progress and clamped between the two limits. Setting StopPolling ends either loop before
 * the next query, and the last state fetched decides which final event, if any, is raised.
 */
using System.ServiceModel;
using System;

namespace kCura.Relativity.Client
{
	using System.Linq;
	using System.Threading;

	/// <summary>
	/// This class encapsulates functionality to determine whether the current or next process thread in a process batch has completed processing.
	/// It is used by the ArtifactManager class.
	/// The ArtifactManager class will call the constructor and the RunPolling method at certain points, depending on the variant of the process
	/// being called.
	/// </summary>
	internal class ProcessPoller
	{
		#region Fields

		/// <summary>
		/// Lower and upper bounds, in milliseconds, applied to every sleep between state queries in
		/// the main loop.
		/// </summary>
		private const int MinPollingInterval = 100;
		private const int MaxPollingInterval = 30000;
		private readonly Guid _processID;
		private readonly IArtifactManager _artifactManager;
		private readonly APIOptions _apiOpt;

		/// <summary>
		/// Smallest rise in percent that raises a progress event: 100 / total operations, but at
		/// least 1, so 40 operations give 2 and 200 operations give 1.
		/// </summary>
		private Int32 _percentChangeTrigger = 1;
		private Int32 _lastPercentageTriggerAt = 0;
		private Int32 _totalOperations = 0;
		private Int32 _percentageComplete = 0;
		private Int32 _adjustedPollingInterval = 250;
		/// <summary>
		/// Sum of the sleep times since RunPolling began, idle waits included; time spent in the
		/// state calls is not counted.
		/// </summary>
		private Int32 _accumulatedTimeTaken;
		/// <summary>
		/// Read only between sleeps, so setting it stops polling after at most one more interval
		/// and query.
		/// </summary>
		public Boolean StopPolling;

		#endregion

		#region Events

		//The event needs to be notified of the current status of the process thread that is being polled.
		public event ProcessCancelEventHandler ProcessCancelled;
		public event ProcessFailureEventHandler ProcessFailure;
		public event ProcessProgressEventHandler ProcessProgress;
		public event ProcessCompleteEventHandler ProcessComplete;
		#endregion

		#region Constructor

		internal ProcessPoller(APIOptions apiOpt, Guid processID, IArtifactManager artifactManager)
		{
			// Only the token and workspace ID from the caller's options are carried into the
			// poller's own options.
			this._apiOpt = new APIOptions(apiOpt.Token, apiOpt.WorkspaceID);
			this._artifactManager = artifactManager;
			this._processID = processID;
		}

		#endregion

		#region Internal Methods

		internal void RunPolling()
		{
			ProcessInformation processInformation = this._artifactManager.GetProcessState(this._apiOpt, this._processID);
			this._accumulatedTimeTaken = 0;
			processInformation = this.WaitUntilProcessIsRunning(processInformation);

			// A total of zero or less is treated as 1, so the percentage division below never
			// divides by zero.
			this._totalOperations = processInformation.TotalOperations > 0 ? processInformation.TotalOperations : 1;
			if (processInformation.Success && this._totalOperations > 0)
				this._percentChangeTrigger = Math.Max(1, 100 / this._totalOperations);

			while (processInformation.Success && !this.StopPolling && (processInformation.State == ProcessStateValue.Running || processInformation.State == ProcessStateValue.RunningWarning || processInformation.State == ProcessStateValue.Cancelling))
			{
				// For example, 7 of 20 operations completed gives 35.
				this._percentageComplete = (Int32)((decimal)processInformation.OperationsCompleted / this._totalOperations * 100);
				Int32 compareDifference = this._percentageComplete - this._lastPercentageTriggerAt;

				if (compareDifference >= this._percentChangeTrigger)
				{
					this.OnProcessProgress(this, new ProcessProgressEventArgs(processInformation));
					// Rounds the trigger point down to a multiple of the step: with a step of 2,
					// 35 becomes 34. The divisor is at least 1 here because the difference already
					// reached the step. With 1700 ms accumulated and 35 / 2 = 17 steps, the
					// interval becomes 100 ms.
					this._lastPercentageTriggerAt = this._percentageComplete / this._percentChangeTrigger * this._percentChangeTrigger;
					this._adjustedPollingInterval = this._accumulatedTimeTaken / (this._percentageComplete / this._percentChangeTrigger);
				}
				// Clamps the learned interval; for example, 40000 ms becomes 30000.
				Int32 adjustedPollingInterval = Math.Max(MinPollingInterval, this._adjustedPollingInterval);
				adjustedPollingInterval = Math.Min(adjustedPollingInterval, MaxPollingInterval);
				Thread.Sleep(TimeSpan.FromMilliseconds(adjustedPollingInterval));

				processInformation = this._artifactManager.GetProcessState(this._apiOpt, this._processID);
				this._accumulatedTimeTaken += adjustedPollingInterval;
			}
			this.SendEventOnFinalStatus(processInformation);
		}

		#endregion

		#region Private Methods

		private ProcessInformation WaitUntilProcessIsRunning(ProcessInformation processInformation)
		{
			// Idle waits also add to the accumulated time, which makes the first learned interval
			// longer.
			while (processInformation.State == ProcessStateValue.Idle && !this.StopPolling)
			{
				this._accumulatedTimeTaken += MinPollingInterval;
				Thread.Sleep(TimeSpan.FromMilliseconds(MinPollingInterval));
				processInformation = this._artifactManager.GetProcessState(this._apiOpt, this._processID);
			}
			return processInformation;
		}
		private void SendEventOnFinalStatus(ProcessInformation processInformation)
		{
			// A failed state query raises a failure whatever the state. States not listed below,
			// such as Running after StopPolling, raise no event.
			if (!processInformation.Success)
			{
				this.OnProcessFailure(this, new ProcessFailureEventArgs(processInformation));
			}
			else
			{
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
				}
			}
		}
		#endregion

		#region Event Handlers

		private void OnProcessCancelled(object sender, ProcessCancelEventArgs eventArgs)
		{
			//make a copy of the reference for thread-safety purposes
			ProcessCancelEventHandler temp = this.ProcessCancelled;
			if (temp != null)
				temp(this, eventArgs);
		}

		private void OnProcessFailure(object sender, ProcessFailureEventArgs eventArgs)
		{
			//make a copy of the reference for thread-safety purposes
			ProcessFailureEventHandler temp = this.ProcessFailure;
			if (temp != null)
				temp(this, eventArgs);
		}

		private void OnProcessProgress(object sender, ProcessProgressEventArgs eventArgs)
		{
			//make a copy of the reference for thread-safety purposes
			ProcessProgressEventHandler temp = this.ProcessProgress;
			if (temp != null)
				temp(this, eventArgs);
		}

		private void OnProcessComplete(object sender, ProcessCompleteEventArgs eventArgs)
		{
			//make a copy of the reference for thread-safety purposes
			ProcessCompleteEventHandler temp = this.ProcessComplete;
			if (temp != null)
				temp(this, eventArgs);
		}
		#endregion
	}
}
