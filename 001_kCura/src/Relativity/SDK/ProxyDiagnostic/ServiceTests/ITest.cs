namespace Relativity.SDK.ProxyDiagnostic.ServiceTests {
	/// <summary>
	///		Defines what a test of the web service SDK should look like.
	/// </summary>
	interface ITest {
		/// <summary>
		/// Runs one test against the service and reports its result.
		/// </summary>
		TestResult Run();
	}
}
