// Stand-in for the platform's artifact service (IDataManipulation), long-running processes
// (GetProcessState, FlagProcessForCancellationAsync) of the Store's Processes: those that this
// service starts (batch sets, application installs) and those that others record (a workspace's
// creation). The platform hands a process to its agents; this stand-in has none: a process started
// here carries out its next operation on the store each time its state is asked for, so a caller
// that polls (as the client's MonitorProcessState does) sees it run, progress and end. A process
// flagged for cancellation ends as canceled at its next step; one whose work meets an error ends
// with a handled exception and the error as its message.
using System;
using System.Collections.Generic;
using System.Linq;
using kCura.Relativity.Client;

namespace ServicesServer
{
	public partial class DataManipulationService
	{
		private const string NO_PROCESS = "No process with ID {0}.";
		private const string PROCESS_ENDED = "The process has already ended ({0}).";

		/// <summary>
		/// The operations of the processes that this service started, by process ID, run one a
		/// step; their states are the Store's Processes.
		/// </summary>
		private readonly Dictionary<Guid, IEnumerator<int>> _operations = new Dictionary<Guid, IEnumerator<int>>();

		/// <summary>
		/// Registers a process whose operations the iterator carries out; each operation yields
		/// the ID of the artifact it touched, and may set the process's TotalOperations first.
		/// The caller holds the store's lock.
		/// </summary>
		private ProcessOperationResult StartProcess(string name, Func<ProcessInformation, IEnumerable<int>> operations)
		{
			ProcessInformation information = new ProcessInformation { ProcessID = Guid.NewGuid(), Success = true, State = ProcessStateValue.Idle, Name = name };
			_store.Processes[information.ProcessID] = information;
			_operations[information.ProcessID] = operations(information).GetEnumerator();
			return new ProcessOperationResult { Success = true, ProcessID = information.ProcessID };
		}

		/// <summary>
		/// The workspace of the options, after checking their token (refused with ProcessException,
		/// the fault of the process and application operations). The caller holds the store's lock.
		/// </summary>
		private Dictionary<int, StoredArtifact> ProcessWorkspace(APIOptions apiOpt)
		{
			_store.RequireUser(apiOpt.Token, m => new ProcessException(m));
			return _store.Workspace(apiOpt.WorkspaceID);
		}

		/// <summary>
		/// True while the process may still run: idle or running.
		/// </summary>
		private static bool IsLive(ProcessInformation information)
		{
			return information.State == ProcessStateValue.Idle || information.State == ProcessStateValue.Running;
		}

		/// <summary>
		/// Carries out the process's next operation, or ends it.
		/// </summary>
		private void Step(ProcessInformation information)
		{
			IEnumerator<int> operations;
			if (information.State == ProcessStateValue.Cancelling)
			{
				information.State = ProcessStateValue.Canceled;
			}
			if (!IsLive(information) || !_operations.TryGetValue(information.ProcessID, out operations))
			{
				return;
			}
			try
			{
				bool done = !operations.MoveNext();
				if (!done)
				{
					information.OperationArtifactIDs.Add(operations.Current);
					information.OperationsCompleted++;
				}
				information.State = done || information.OperationsCompleted >= information.TotalOperations ? ProcessStateValue.Completed : ProcessStateValue.Running;
			}
			catch (InvalidOperationException e)
			{
				information.State = ProcessStateValue.HandledException;
				information.Message = e.Message;
			}
		}

		public ProcessInformation GetProcessState(APIOptions apiOpt, Guid processID)
		{
			lock (_store.Lock)
			{
				_store.RequireUser(apiOpt.Token, m => new ProcessException(m));
				ProcessInformation information;
				if (!_store.Processes.TryGetValue(processID, out information))
				{
					return new ProcessInformation { ProcessID = processID, Success = false, Message = string.Format(NO_PROCESS, processID) };
				}
				Step(information);
				return new ProcessInformation
				{
					ProcessID = processID, Success = information.Success, Message = information.Message, Name = information.Name, State = information.State,
					TotalOperations = information.TotalOperations, OperationsCompleted = information.OperationsCompleted,
					OperationArtifactIDs = information.OperationArtifactIDs.ToList()
				};
			}
		}

		public ProcessOperationResult FlagProcessForCancellationAsync(APIOptions apiOpt, Guid processID)
		{
			lock (_store.Lock)
			{
				_store.RequireUser(apiOpt.Token, m => new ProcessException(m));
				ProcessInformation information;
				if (!_store.Processes.TryGetValue(processID, out information))
				{
					return new ProcessOperationResult { Success = false, ProcessID = processID, Message = string.Format(NO_PROCESS, processID) };
				}
				if (!IsLive(information))
				{
					return new ProcessOperationResult { Success = false, ProcessID = processID, Message = string.Format(PROCESS_ENDED, information.State) };
				}
				information.State = ProcessStateValue.Cancelling;
				return new ProcessOperationResult { Success = true, ProcessID = processID };
			}
		}
	}
}
