using System;
using System.Configuration;
using System.Data;
using System.Web;
using Relativity.CustomPages.Exceptions;

namespace Relativity.CustomPages
{
	public class RequestModule : IHttpModule
	{
		public virtual HttpContext CurrentHttpContext
		{
			get
			{
				return HttpContext.Current;
			} // end get
		} // end property CurrentHttpContext

		public virtual HttpRequest CurrentHttpRequest
		{
			get
			{
				return CurrentHttpContext.Request;
			} // end get
		} // end property CurrentHttpRequest

		public virtual HttpResponse CurrentHttpResponse
		{
			get
			{
				return CurrentHttpContext.Response;
			} // end get
		} // end property CurrentHttpResponse

		public void Dispose()
		{
			// Nothing to do
		} // end function Dispose

		public void Init(HttpApplication context)
		{
			context.PostAcquireRequestState += new EventHandler(context_PostAcquireRequestState);
		} // end function Init

		private void context_PostAcquireRequestState(object sender, EventArgs e)
		{
			IDBContext masterDBContext = ConnectionHelper.MasterDBConnection();
			
			this.ProcessRequest(CurrentHttpContext, CurrentHttpRequest, CurrentHttpResponse, masterDBContext);
		} // end function context_PostAcquireRequestState

		private void ProcessRequest(HttpContext httpContext, HttpRequest httpRequest, HttpResponse httpResponse, IDBContext masterDBContext)
		{
			try
			{
				// Check for overriding authentication
				if (!this.IgnoreRequest())
				{
					// Get the authentication cookie.
					HttpCookie authCookie = new HelperFunctions().GetAuthenticationCookie(httpRequest.Cookies, Constants.RELATIVITY_COOKIE_NAME);

					// Get user data from the database and into the cache location for Session data
					DataTable userData = this.GetUserData(authCookie.Value, masterDBContext);

					// Get the data row
					DataRow userDataRow = this.GetUserDataRow(userData);

					// Get the dates for validation
					DateTime lastUpdated = (DateTime)userDataRow["LastUpdateDateTime"];
					DateTime currentSqlDate = (DateTime)userDataRow["CurrentSqlDate"];

					// Validate Session
					this.ValidateInSession(currentSqlDate, lastUpdated, Constants.SessionTimeout);

					if (this.CurrentHttpContext.Session != null)
						this.PopulateSessionData(userDataRow, httpContext.Session);
				} // end if
			}
			catch (AccessDeniedException)
			{
				this.RedirectAwayFromCustomPage(Constants.RedirectPath, httpResponse);
			}
			catch (Exception)
			{
				// just consider all errors as being unauthorized
				this.RedirectAwayFromCustomPage(Constants.RedirectPath, httpResponse);
			} // end try/catch

			// Continue page processing

		} // end function ProcessRequest

		protected internal void RedirectAwayFromCustomPage(string path, HttpResponse httpResponse)
		{
			// Can't use Response.Redirect(Relativity.CustomPages.Constants.RedirectPath, true);
			// because it would throw a ThreadAbortedException, which would cause our error
			// handling in ProcessRequest to trigger.  So, we'll use our already-captured
			// Response object to carry out the redirect.
			httpResponse.Redirect(path, true);
		} // end function RedirectAwayFromCustomPage

		protected internal DataTable GetUserData(string sessionId, IDBContext masterDBConnection)
		{
			string query = @"
				SELECT TOP 1	[U].[ArtifactID],
											[U].[FirstName],
											[U].[LastName],
											[U].[EmailAddress],
											[US].[CaseArtifactID],
											[US].[LastUpdateDateTime],
											[CurrentSqlDate] = GETDATE()

				FROM					[User] [U] WITH (NOLOCK)
											INNER JOIN [UserStatus] [US] WITH (NOLOCK) ON [U].[ArtifactID] = [US].[UserID]
				
				WHERE					[US].[SessionToken]=@SessionToken
			";

			var sessionTokenParameter = new System.Data.SqlClient.SqlParameter("@SessionToken", SqlDbType.VarChar, 64)
			{
				Value = Crypto.GetHashStringFromString(sessionId, System.Text.Encoding.Unicode)
			};

			return masterDBConnection.ExecuteSqlStatementAsDataTable(query, new System.Data.SqlClient.SqlParameter[] { sessionTokenParameter });
		} // end function GetUserData

		protected internal void PopulateSessionData(DataRow userDataRow, System.Web.SessionState.HttpSessionState session)
		{
			// Cache user data into session
			session["UserID"] = (int)userDataRow["ArtifactID"];
			session["Email"] = userDataRow["EmailAddress"].ToString();
			session["WorkspaceID"] = (int)userDataRow["CaseArtifactID"];
			session["FirstName"] = userDataRow["FirstName"].ToString();
			session["LastName"] = userDataRow["LastName"].ToString();
		} // end function PopulateSessionData

		protected internal void ValidateInSession(DateTime currentSqlDate, DateTime lastUpdated, int sessionTimeout)
		{
			if (currentSqlDate > lastUpdated.AddMinutes(sessionTimeout))
			{
				throw new AccessDeniedException();
			} // end if
		} // end function ValidateInSession

		protected internal DataRow GetUserDataRow(DataTable userData)
		{
			if (userData.Rows.Count <= 0)
			{
				throw new AccessDeniedException();
			} // end if

			return userData.Rows[0];
		} // end function GetUserDataRow

		protected internal bool IgnoreRequest()
		{
			return this.CheckForIgnore(ConfigurationManager.AppSettings["OverrideAuthentication"]);
		} // end function IgnoreRequest

		protected internal bool CheckForIgnore(string input)
		{
			bool ignore = false;
			bool.TryParse(input, out ignore);
			return ignore;
		} // end function CheckForIgnore

	}
}
