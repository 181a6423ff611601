// Stand-in for the platform's sign-in service (IAuthentication): issues, exchanges and ends tokens
// of the Store for the users of the stand-in's .config and the integrated placeholder user.
using System.ServiceModel;
using kCura.Relativity.Client;
using Relativity.SDK.Services.Interfaces;

namespace ServicesServer
{
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
	public class AuthenticationService : IAuthentication
	{
		private const string LOGIN_FAILED = "Invalid user name or password.";
		private const string UNKNOWN_USER = "No such user.";

		private readonly Store _store;

		public AuthenticationService(Store store)
		{
			_store = store;
		}

		/// <summary>
		/// Signs in by the caller's transport identity; the stand-in has none but the integrated one.
		/// </summary>
		public string Login()
		{
			return LoginWithCredentials(Store.INTEGRATED_USER, string.Empty);
		}

		/// <summary>
		/// The contract declares no fault here, so a refusal is a plain fault.
		/// </summary>
		public string LoginWithCredentials(string username, string password)
		{
			string token;
			lock (_store.Lock)
			{
				token = _store.SignIn(username, password);
			}
			if (token == null)
			{
				throw new FaultException(LOGIN_FAILED);
			}
			return token;
		}

		/// <summary>
		/// Exchanges a token issued here for a new one for the same user.
		/// </summary>
		public string TokenLogin(string sessionToken)
		{
			lock (_store.Lock)
			{
				return _store.IssueToken(_store.RequireUser(sessionToken, m => new LoginFailureException(m)));
			}
		}

		/// <summary>
		/// A new token for the caller, in the result's Message.
		/// </summary>
		public ReadResult GenerateRelativityAuthenticationToken(APIOptions apiOpt)
		{
			lock (_store.Lock)
			{
				return new ReadResult { Success = true, Message = _store.IssueToken(_store.RequireUser(apiOpt.Token)) };
			}
		}

		/// <summary>
		/// A new token for the named user, in the result's Message; a failed result for a user the
		/// stand-in does not know.
		/// </summary>
		public ReadResult GetAuthenticationToken(APIOptions apiOpt, string onBehalfOfUserName)
		{
			lock (_store.Lock)
			{
				_store.RequireUser(apiOpt.Token);
				if (!_store.IsUser(onBehalfOfUserName))
				{
					return new ReadResult { Success = false, Message = UNKNOWN_USER };
				}
				return new ReadResult { Success = true, Message = _store.IssueToken(onBehalfOfUserName) };
			}
		}

		public void Logout(APIOptions apiOpt)
		{
			lock (_store.Lock)
			{
				_store.EndToken(apiOpt.Token);
			}
		}
	}
}
