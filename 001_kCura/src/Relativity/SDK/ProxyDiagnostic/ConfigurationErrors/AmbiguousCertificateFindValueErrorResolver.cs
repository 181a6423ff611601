/*
 * Turns the error raised when several certificates match one subject name into advice for the
 * user. The base class gets a pattern whose FindValue part is a (.*) group and a template with a
 * {0} slot. AttemptMatch keeps the base result, except when the first formatter value is blank;
 * then it returns a message saying no find value was given.
 */
namespace Relativity.SDK.ProxyDiagnostic.ConfigurationErrors
{
	using System.Linq;

	internal class AmbiguousCertificateFindValueErrorResolver : ErrorResolverBase
	{
		#region Constructors and Destructors

			/// <summary>
			/// Initializes a new instance of the <see cref="AmbiguousCertificateFindValueErrorResolver"/> class.
			/// </summary>
			internal AmbiguousCertificateFindValueErrorResolver()
				: base(
					"Found multiple X.509 certificates using the following search criteria: StoreName 'My', StoreLocation 'LocalMachine', FindType 'FindBySubjectName', FindValue '(.*)'. Provide a more specific find value.",
					"The value '{0}' was specified as the server-side CertificateFindValue, but there is more than one matching certificate.  Remove certificates with duplicate SubjectName values from the Certificate Store, or provide a more specific SubjectName.")
			{
			}

		#endregion Constructors and Destructors

		#region Public Methods and Operators

			public override string AttemptMatch(string inputErrorMessage)
			{
				string matchedErrorMessage = base.AttemptMatch(inputErrorMessage);

				// The null and Any checks keep the index from throwing when no formatter values
				// are present; only then is the first value tested for null, empty or whitespace.
				if (this.FormatterObjects != null &&
					this.FormatterObjects.Any() &&
					string.IsNullOrWhiteSpace((string)this.FormatterObjects[0]))
				{
					return
						"Nothing was specified as the server-side CertificateFindValue.  Provide the SubjectName value of a valid certificate in the Certificate Store.";
				}

				return matchedErrorMessage;
			}

		#endregion Public Methods and Operators
	}
}
