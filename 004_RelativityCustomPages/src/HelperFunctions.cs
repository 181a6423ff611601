using System.Web;
using Relativity.CustomPages.Exceptions;

namespace Relativity.CustomPages
{
	class HelperFunctions
	{
		protected internal HttpCookie GetAuthenticationCookie(HttpCookieCollection reqCookies, string cookieName)
		{
			HttpCookie authCookie = reqCookies[cookieName];

			// Check that the cookie exists in the request
			if (authCookie == null)
			{
				throw new AccessDeniedException();
			} // end if 	

			return authCookie;
		} // end function GetAuthenticationCookie
	}
}
