namespace Relativity.SDK.ProxyDiagnostic.EventArgs
{
	using kCura.Relativity.Client;

	/// <summary>
	/// Provides the event data for beginning <see cref="EndpointType"/> tests
	/// </summary>
	/// <seealso cref="TestEventArgsBase" />
	internal sealed class EndpointTypeTestsBeginEventArgs : TestEventArgsBase
	{
		#region Constructors

			/// <summary>
			/// Initializes a new instance of the <see cref="EndpointTypeTestsBeginEventArgs"/> class.
			/// </summary>
			internal EndpointTypeTestsBeginEventArgs()
			{
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="EndpointTypeTestsBeginEventArgs"/> class.
			/// </summary>
			/// <param name="endpointType">Type of the endpoint under test.</param>
			internal EndpointTypeTestsBeginEventArgs(EndpointType endpointType)
			{
				// The parameterless constructor leaves EndpointType at its default; the internal
				// setter lets it be filled in later.
				this.EndpointType = endpointType;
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

		#endregion Instance Properties
	}
}
