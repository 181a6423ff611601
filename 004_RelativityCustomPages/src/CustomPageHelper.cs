using kCura.Data.RowDataGateway;
using Relativity.API;

namespace Relativity.CustomPages
{
	class CustomPageHelper : ICPHelper
	{
		#region ICPHelper Implementations
		public Relativity.API.IDBContext GetDBContext(int workspaceID)
		{
			if (workspaceID == -1)
			{
				return new DBContext(new Context());
			}
			else
			{
				string dbloc = AppCache.Instance.AppLocation(workspaceID);

				string appID = workspaceID.ToString();
				string database = string.Format("EDDS{0}", appID);
				var connectionString = string.Format(kCura.Data.RowDataGateway.Config.ConnectionFormatString, dbloc, database);

				return new DBContext(new kCura.Data.RowDataGateway.Context(connectionString));
			} // end if-else

		} // end function GetDBContext

		public IServicesMgr GetServicesManager()
		{
			return new ServicesMgr();
		} // end function GetServicesManager

		public IAuthenticationMgr GetAuthenticationManager()
		{
			return new AuthenticationMgr();
		} // end function GetAuthenticationManager

		#endregion

		#region IDisposable Implementations

		public void Dispose()
		{
			// nothing to do.
		} // end function Dispose

		#endregion

	} // end class CustomPageHelper
} // end namespace
