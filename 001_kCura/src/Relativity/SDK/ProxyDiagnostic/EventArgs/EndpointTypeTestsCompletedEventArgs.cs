namespace Relativity.SDK.ProxyDiagnostic.EventArgs
{
	using kCura.Relativity.Client;

	/// <summary>
	/// Event data raised after all tests for one endpoint type finish, carrying the type and
	/// whether they all succeeded.
	/// </summary>
	internal sealed class EndpointTypeTestsCompletedEventArgs : TestEventArgsBase
	{
		#region Constructors

			/// <summary>
			/// Initializes a new instance of the <see cref="EndpointTypeTestsCompletedEventArgs"/> class.
			/// </summary>
			internal EndpointTypeTestsCompletedEventArgs()
			{
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="EndpointTypeTestsCompletedEventArgs"/> class.
			/// </summary>
			/// <param name="endpointType">Type of the endpoint under test.</param>
			/// <param name="success">If set to <c>true</c> the endpoint type tests completed successfully.</param>
			internal EndpointTypeTestsCompletedEventArgs(EndpointType endpointType, bool success)
			{
				// With the parameterless constructor Success defaults to false, which listeners
				// would read as a failure until it is set.
				this.EndpointType = endpointType;
				this.Success = success;
			}

		#endregion Constructors

		#region Instance Properties

			/// <summary>
			/// Gets the type of the endpoint being tested.
			/// </summary>
			/// <value>
			/// The type of the endpoint under test
			/// </value>
			public EndpointType EndpointType { get; internal set; }

			/// <summary>
			/// Gets a value indicating whether the endpoint type tests completed successfully.
			/// </summary>
			/// <value>
			/// If <c>true</c> the has completed successfully
			/// </value>
			public bool Success { get; internal set; }

		#endregion Instance Properties
	}
}
