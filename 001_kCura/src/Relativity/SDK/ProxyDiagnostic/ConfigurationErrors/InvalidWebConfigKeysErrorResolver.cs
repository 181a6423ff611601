/*
 * Recognises the invalid-keys message and rewrites its HTML line-break-separated key list into a
 * comma-separated one.
 */
namespace Relativity.SDK.ProxyDiagnostic.ConfigurationErrors
{
	/// <summary>
	/// Provides an error resolver for when key validation has failed against the web.config
	/// </summary>
	internal class InvalidWebConfigKeysErrorResolver : ErrorResolverBase
	{
		private const string ERROR_RESOLUTION_FORMATTER = "The '{0}' section of the web.config contains invalid keys: {1}. Ensure no typographical errors were made and that each key is in the appropriate section.";

		internal InvalidWebConfigKeysErrorResolver()
			: base("The following invalid keys were found in the '(.+)' section of the web.config:<br>(.+)<br>",
				"The '{0}' section of the web.config contains invalid keys: {1}. Ensure no typographical errors were made and that each key is in the appropriate section.") { }

		public override string AttemptMatch(string inputErrorMessage)
		{
			string returnResolution = base.AttemptMatch(inputErrorMessage);

			// Two captures exist only after a successful match, since the pattern has exactly two
			// groups; otherwise the base result, null, is returned.
			if (FormatterObjects != null && FormatterObjects.Length == 2)
			{
				// The greedy second group stops at the last '<br>', so 'keyA<br>keyB<br>' captures
				// 'keyA<br>keyB', which becomes 'keyA, keyB'.
				string badKeys = FormatterObjects[1].ToString().Replace("<br>", ", ");
				returnResolution = string.Format(ERROR_RESOLUTION_FORMATTER, FormatterObjects[0], badKeys);
			}

			return returnResolution;
		}
	}
}
