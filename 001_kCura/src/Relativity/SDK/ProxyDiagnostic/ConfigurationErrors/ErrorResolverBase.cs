/*
 * Matches a message against one regex and, on success, fills a resolution template with the
 * regex's captured groups. The captures are kept in a field between calls so subclasses can
 * reformat them after calling the base method.
 */
using System;
using System.Text.RegularExpressions;

namespace Relativity.SDK.ProxyDiagnostic.ConfigurationErrors
{
	/// <summary>
	/// Provides an abstract base class to inherit from when creating new error resolvers
	/// </summary>
	internal abstract class ErrorResolverBase : IErrorResolver
	{
		private readonly Regex _errorRegEx;
		private readonly string _errorResolutionFormatter;
		private object[] _formatterObjects;

		protected object[] FormatterObjects
		{
			get { return _formatterObjects; }
		}

		internal ErrorResolverBase(string errorRegEx, string errorResolutionFormatter)
		{
			if (string.IsNullOrWhiteSpace(errorRegEx))
			{
				throw new ArgumentNullException("errorRegEx");
			}

			if (string.IsNullOrWhiteSpace(errorResolutionFormatter))
			{
				throw new ArgumentNullException("errorResolutionFormatter");
			}

			_errorRegEx = new Regex(errorRegEx);
			_errorResolutionFormatter = errorResolutionFormatter;
		}

		public virtual string AttemptMatch(string inputErrorMessage)
		{
			Match errorRegExMatch = _errorRegEx.Match(inputErrorMessage);
			// Cleared first so a failed match never leaves the previous call's captures visible to
			// a subclass.
			_formatterObjects = null;

			if (errorRegExMatch.Success)
			{
				GroupCollection groupCollection = errorRegExMatch.Groups;
				int numGroups = groupCollection.Count;

				// Group 0 is the whole match, so captures start at index 1; for example a single
				// (.+) matching 'srv' yields ['srv'] for {0}.
				if (numGroups > 1)
				{
					//There were matches
					_formatterObjects = new object[numGroups - 1];

					for (int i = 1; i < numGroups; i++)
					{
						_formatterObjects[i - 1] = groupCollection[i].Value;
					}

					return String.Format(_errorResolutionFormatter, _formatterObjects);
				}

				return _errorResolutionFormatter;
			}

			return null;
		}
	}
}
