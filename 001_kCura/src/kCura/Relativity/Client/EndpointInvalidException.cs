/*
 * Reports a service address that is malformed or cannot be reached, and keeps the login method in
 * use and the address as public read-only properties for callers.
 */
namespace kCura.Relativity.Client
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// Represents exceptions where the endpoint Uri was either malformed or not found.
	/// </summary>
	[Serializable]
	public sealed class EndpointInvalidException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="EndpointInvalidException" /> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="authType">Type of the authentication.</param>
		/// <param name="uri">The URI.</param>
		internal EndpointInvalidException(string message, AuthenticationMethod authType, Uri uri) : base(message)
		{
			this.PopulateProperties(authType, uri);
		}

		/// <summary>
		/// Stores both values exactly as given; nothing here checks them, so a null uri stays null.
		/// </summary>
		private void PopulateProperties(AuthenticationMethod desiredAuthType, Uri uri)
		{
			this.DesiredAuthType = desiredAuthType;
			this.DesiredUri = uri;
		}

		/// <summary>
		/// Used when the exception is deserialized; it restores only base Exception data, so
		/// DesiredAuthType and DesiredUri are left at their defaults.
		/// </summary>
		private EndpointInvalidException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Gets the type of the desired authentication.
		/// </summary>
		/// <value>The type of the authentication.</value>
		/// <remarks>This value represents the <see cref="AuthenticationMethod" /> that was being used when the exception was thrown.</remarks>
		public AuthenticationMethod DesiredAuthType
		{
			get;
			// The internal setter means only this assembly can change the value after
			// construction, while outside callers can only read it.
			internal set;
		}

		/// <summary>
		/// Gets the URI of the desired endpoint.
		/// </summary>
		/// <value>The URI.</value>
		public Uri DesiredUri
		{
			get;
			internal set;
		}
	}
}
