namespace Relativity.SDK.ProxyDiagnostic.EventArgs
{
	/// <summary>
	/// Base for all test event data; lets a listener mark that the event has been handled.
	/// </summary>
	internal abstract class TestEventArgsBase
	{
		#region Public Methods and Operators

			/// <summary>
			/// Allows interested parties to acknowledge that they were on the call stack an event was raised for a given test.
			/// </summary>
			public void ProcessEvent()
			{
				// This flag only ever becomes true; nothing shown here resets it, so an instance
				// cannot be reused across raises.
				this.EventProcessed = true;
			}

		#endregion Public Methods and Operators

		#region Instance Properties

			public bool EventProcessed { get; private set; }

		#endregion Instance Properties
	}
}
