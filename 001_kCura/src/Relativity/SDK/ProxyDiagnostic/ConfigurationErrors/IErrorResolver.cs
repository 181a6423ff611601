/*
 * Declares one operation that maps an input error message to a string result.
 */
namespace Relativity.SDK.ProxyDiagnostic.ConfigurationErrors {
	interface IErrorResolver {
		string AttemptMatch(string inputErrorMessage);
	}
}
