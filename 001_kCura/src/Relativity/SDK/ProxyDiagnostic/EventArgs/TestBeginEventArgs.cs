namespace Relativity.SDK.ProxyDiagnostic.EventArgs
{
	/// <summary>
	/// Event data raised before a single test runs, with its name and description for display.
	/// </summary>
	internal sealed class TestBeginEventArgs : TestEventArgsBase
	{
		#region Constructors
			/// <summary>
			/// Initializes a new instance of the <see cref="TestBeginEventArgs"/> class.
			/// </summary>
			internal TestBeginEventArgs()
			{
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="TestBeginEventArgs"/> class.
			/// </summary>
			/// <param name="testName">Name of the test.</param>
			/// <param name="testDescription">Description of the test.</param>
			internal TestBeginEventArgs(string testName, string testDescription)
			{
				// Neither value is checked, so listeners may receive null for either.
				this.TestDescription = testDescription;
				this.TestName = testName;
			}

		#endregion Constructors

		#region Instance Properties

			public string TestDescription { get; internal set; }

			public string TestName { get; internal set; }

		#endregion Instance Properties
	}
}
