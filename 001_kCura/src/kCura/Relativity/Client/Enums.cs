using System.Collections.Generic;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// The various schemes of SOAP connections that are supported by the Client. 
	/// </summary>
	public sealed class Scheme
	{
		//A list of all instances of Scheme
		private static readonly Dictionary<string, Scheme> Instance = new Dictionary<string, Scheme>();

		/// <summary>
		/// Denotes a net.pipe scheme.
		/// </summary>
		public static readonly Scheme NetPipe = new Scheme("net.pipe");
		/// <summary>
		/// Denotes a net.tcp scheme.
		/// </summary>
		public static readonly Scheme NetTCP = new Scheme("net.tcp");
		/// <summary>
		/// Denotes the standard http scheme.
		/// </summary>
		public static readonly Scheme HTTP = new Scheme("http");
		/// <summary>
		/// Denotes the standard https scheme.
		/// </summary>
		public static readonly Scheme HTTPS = new Scheme("https");

		/// <summary>
		/// The instance is keyed by this same string, so ToString and the explicit cast round-trip.
		/// </summary>
		private readonly string _scheme;

		/// <summary>
		/// The constructor is private, so the four static fields are the only instances and
		/// reference equality is enough to compare them.
		/// </summary>
		private Scheme(string schemeType)
		{
			this._scheme = schemeType;
			// Registers the instance for the string cast; a later instance with the same text
			// would replace the earlier one.
			Instance[schemeType] = this;
		}

		/// <summary>
		/// Returns the scheme type as a string.
		/// </summary>
		/// <returns>The scheme as a string.</returns>
		public override string ToString()
		{
			return this._scheme;
		}

		/// <summary>
		/// Casts the string, whose text represents one of the known Scheme values, as an instance of Scheme.
		/// </summary>
		/// <param name="str">The string to cast.</param>
		/// <returns>An instance of Scheme that corresponds to the passed-in string.</returns>
		/// <exception cref="System.InvalidCastException">Thrown when the string cannot be cast as an instance of Scheme.</exception>
		public static explicit operator Scheme(string str)
		{
			Scheme scheme;
			// Matching is exact and case-sensitive: "HTTP" is rejected while "http" is found. A
			// null string makes TryGetValue throw ArgumentNullException rather than
			// InvalidCastException.
			if (Instance.TryGetValue(str, out scheme))
				return scheme;
			throw new System.InvalidCastException();
		}
	}

	/// <summary>
	/// This class represents the difference authentication methods that may be used for connecting to the Relativity Service.
	/// </summary>
	public sealed class AuthenticationMethod
	{
		//A list of all instances of AuthenticationMethod
		private static readonly Dictionary<string, AuthenticationMethod> Instance = new Dictionary<string, AuthenticationMethod>();

		/// <summary>
		/// Denotes messages to the Relativity Service should be authenticated with Username-Password (Forms) authentication.
		/// </summary>
		public static readonly AuthenticationMethod UsernamePassword = new AuthenticationMethod("Username-Password Authentication", typeof(UsernamePasswordCredentials));
		/// <summary>
		/// Denotes messages to the Relativity Service should be authenticated with Integrated Windows Authentication.
		/// </summary>
		public static readonly AuthenticationMethod Integrated = new AuthenticationMethod("Integrated Windows Authentication", typeof(IntegratedAuthCredentials));
		/// <summary>
		/// Denotes messages to the Relativity Service should be authenticated with a token allowing for access to the Service.
		/// </summary>
		public static readonly AuthenticationMethod Token = new AuthenticationMethod("Token Authentication", typeof(TokenCredentials));
		/// <summary>
		/// Denotes messages to the Relativity Service should be authenticated with a token allowing for access to the Service
		/// from the HTTP header (OWIN).
		/// </summary>
		public static readonly AuthenticationMethod Bearer = new AuthenticationMethod("Bearer Authentication", typeof(BearerTokenCredentials));

		/// <summary>
		/// This display text is never used as a lookup key.
		/// </summary>
		private readonly string _authMethod;

		private AuthenticationMethod(string authMethod, System.Type authType)
		{
			this._authMethod = authMethod;
			// The key is the credentials type name rather than the display text, so the cast works
			// from the runtime type of an AuthenticationType.
			Instance[authType.FullName] = this;
		}

		/// <summary>
		/// Returns the authentication method as a string.
		/// </summary>
		/// <returns>The authentication method as a string.</returns>
		public override string ToString()
		{
			return this._authMethod;
		}

		/// <summary>
		/// Casts an AuthenticationType to an AuthenticationMethod that represents the same authentication method.
		/// </summary>
		/// <param name="authenticationType">The AuthenticationType to cast to an AuthenticationMethod.</param>
		/// <returns>An instance of AuthenticationMethod that was cast from an AuthenticationType.</returns>
		/// <exception cref="System.InvalidCastException">Thrown when a AuthenticationType cannot be cast to an instance of 
		/// AuthenticationMethod.</exception>
		public static explicit operator AuthenticationMethod(AuthenticationType authenticationType)
		{
			AuthenticationMethod result;
			// The runtime type must match exactly; a subclass of a registered credentials type has
			// a different FullName and is rejected.
			if (Instance.TryGetValue(authenticationType.GetType().FullName, out result))
				return result;
			throw new System.InvalidCastException();
		}
	}
}
