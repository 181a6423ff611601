/*
 * Maps an exception message to advice text by running it through every resolver and keeping the
 * one non-blank answer; when none match, the message is wrapped in a generic notice. Resolvers are
 * built fresh on each lookup, so the captures each keeps between calls are never shared across
 * lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Relativity.SDK.ProxyDiagnostic.ConfigurationErrors
{
	/// <summary>
	/// Provides lookups for common error resolutions by exception message
	/// </summary>
	internal static class ErrorInformation
	{
		internal static string GetErrorResolution(string errorMessage)
		{
			if (string.IsNullOrWhiteSpace(errorMessage))
			{
				throw new ArgumentNullException("errorMessage");
			}

			// If two resolvers both return text, SingleOrDefault throws InvalidOperationException,
			// so resolver patterns must not overlap.
			string returnResolution = ErrorResolvers.Select(e => e.AttemptMatch(errorMessage))
													.SingleOrDefault(e => !string.IsNullOrWhiteSpace(e));

			if (returnResolution != null)
			{
				return returnResolution;
			}

			return String.Format("An unknown error occurred: {0}", errorMessage);
		}

		private static IEnumerable<IErrorResolver> ErrorResolvers
		{
			get
			{
				yield return new AmbiguousCertificateFindValueErrorResolver();
				yield return new InvalidCertificateFindValueErrorResolver();
				yield return new InvalidURIErrorResolver();
				yield return new InvalidWebConfigKeysErrorResolver();
				yield return new KeysetFailureErrorResolver();
				yield return new NoBaseAddressErrorResolver();
				yield return new RemoteNameFailureErrorResolver();
				yield return new SSLRequiredErrorResolver();
				yield return new SSLTrustRelationshipErrorResolver();
			}
		}
	}
}
