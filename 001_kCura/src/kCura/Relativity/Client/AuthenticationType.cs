namespace kCura.Relativity.Client
{
	using System;

	/// <summary>
	/// Provides selection of authentication types.
	/// </summary>
	public abstract class AuthenticationType
	{
		#region " Methods "

		/// <summary>
		/// Creates an encoded header-friendly string.
		/// </summary>
		/// <returns>Basic encoded header string.</returns>
		public abstract string GetAuthenticationHeaderValue();

		#endregion
	}

	/// <summary>
	/// Provides a selection for Basic authentication.
	/// </summary>
	public class UsernamePasswordCredentials : AuthenticationType
	{
		#region " Constructors "

		/// <summary>
		/// Initializes a new instance of the <see cref="UsernamePasswordCredentials" /> class.
		/// </summary>
		/// <param name="username">Username for basic authentication</param>
		/// <param name="password">Password for the Username</param>
		public UsernamePasswordCredentials(string username, string password)
		{
			Username = username;
			Password = password;
		}

		#endregion

		#region " Properties "

		/// <summary>
		/// Gets the username for basic authentication.
		/// </summary>
		public string Username { get; private set; }

		/// <summary>
		/// Gets the password for the given Username.
		/// </summary>
		public string Password { get; private set; }

		#endregion

		#region " Methods "

		/// <summary>
		/// Makes a Basic authentication base64 encoded string for http headers.
		/// </summary>
		/// <returns>Returns the Basic authentication string for the headers.</returns>
		/// <remarks>It is usual following the tag Basic.</remarks>
		public override string GetAuthenticationHeaderValue()
		{
			// Encode username:password to Base 64

			byte[] b = System.Text.Encoding.ASCII.GetBytes(string.Format("{0}:{1}", Username, Password));
			// ASCII turns each non-ASCII character into '?'. A colon inside the username cannot be
			// told apart from the separator.
			return string.Format("Basic {0}", Convert.ToBase64String(b));
		}

		#endregion
	}

	/// <summary>
	/// Provides a selection for Integrated authentication.
	/// </summary>
	public class IntegratedAuthCredentials : AuthenticationType
	{
		#region " Methods "

		/// <summary>
		/// Integrated authentication does not provide a header value.
		/// </summary>
		/// <exception cref="System.NotImplementedException">Always thrown.</exception>
		/// <returns>Never returns.</returns>
		public override string GetAuthenticationHeaderValue()
		{
			throw new NotImplementedException();
		}

		#endregion
	}

	/// <summary>
	/// Provides a selection for Token authentication.
	/// </summary>
	public class TokenCredentials : AuthenticationType
	{
		#region " Constructors "

		/// <summary>
		/// Initializes a new instance of the <see cref="TokenCredentials" /> class.
		/// </summary>
		/// <param name="token">The token.</param>
		public TokenCredentials(string token)
		{
			Token = token;
		}

		#endregion

		#region " Properties "

		/// <summary>
		/// Gets or sets the token.
		/// </summary>
		public string Token { get; set; }

		#endregion

		#region " Methods "

		/// <summary>
		/// Makes a Token authentication base64 encoded string for http headers.
		/// </summary>
		/// <returns>Returns the Token authentication string for the headers.</returns>
		/// <remarks>It is usually following the tag Token.</remarks>
		public override string GetAuthenticationHeaderValue()
		{
			// Encode the token to Base 64 string
			byte[] b = System.Text.Encoding.ASCII.GetBytes(Token);
			// A null Token makes GetBytes throw.
			return string.Format("Token {0}", Convert.ToBase64String(b));
		}

		#endregion
	}

	/// <summary>
	/// Provides a selection for Bearer token authentication.
	/// </summary>
	public class BearerTokenCredentials : AuthenticationType
	{
		#region " Constructors "

		/// <summary>
		/// Initializes a new instance of the <see cref="BearerTokenCredentials" /> class.
		/// </summary>
		/// <param name="token">The token.</param>
		public BearerTokenCredentials(string token)
		{
			Token = token;
		}

		#endregion

		#region " Properties "

		/// <summary>
		/// Gets or sets the token.
		/// </summary>
		public string Token { get; set; }
		#endregion

		#region " Methods "

		/// <summary>
		/// Makes a Bearer authentication string for http headers.
		/// </summary>
		/// <returns>Returns the Bearer authentication string for the headers.</returns>
		/// <remarks>The token follows the tag Bearer unencoded.</remarks>
		public override string GetAuthenticationHeaderValue()
		{
			// A null token yields just "Bearer " with nothing after it.
			return string.Format("Bearer {0}", Token);
		}

		#endregion
	}
}
