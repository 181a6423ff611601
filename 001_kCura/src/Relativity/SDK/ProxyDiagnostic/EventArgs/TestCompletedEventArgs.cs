namespace Relativity.SDK.ProxyDiagnostic.EventArgs
{
	/// <summary>
	/// Event data raised after a single test, with its outcome and a message already formatted for
	/// display.
	/// </summary>
	internal sealed class TestCompletedEventArgs : TestEventArgsBase
	{
		#region Constructors

			/// <summary>
			/// Initializes a new instance of the <see cref="TestCompletedEventArgs"/> class.
			/// </summary>
			internal TestCompletedEventArgs()
			{
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="TestCompletedEventArgs"/> class.
			/// </summary>
			/// <param name="success">Whether the test succeeded.</param>
			/// <param name="formattedMessage">The formatted message.</param>
			internal TestCompletedEventArgs(bool success, string formattedMessage)
			{
				this.FormattedMessage = formattedMessage;
				this.Success = success;
			}

		#endregion Constructors

		#region Instance Properties

			public string FormattedMessage { get; internal set; }
			/// <summary>
			/// Defaults to false when the parameterless constructor is used.
			/// </summary>
			public bool Success { get; internal set; }

		#endregion Instance Properties
	}
}
