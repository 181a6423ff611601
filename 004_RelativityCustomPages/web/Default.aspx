<%@ Page Language="C#" %>
<%@ Import Namespace="Relativity.API" %>
<%@ Import Namespace="Relativity.CustomPages" %>
<script runat="server">
	// A custom page: RequestModule has put the signed-in user in the session.
	protected string Database, ServicesURL, Token;

	protected void Page_Load(object sender, EventArgs e)
	{
		int workspaceID = Session["WorkspaceID"] == null ? -1 : (int)Session["WorkspaceID"];
		using (ICPHelper helper = ConnectionHelper.Helper())
		{
			Database = helper.GetDBContext(workspaceID).Database;
			ServicesURL = helper.GetServicesManager().GetServicesURL().ToString();
			try
			{
				Token = helper.GetAuthenticationManager().GetAuthenticationToken();
			}
			catch (Exception ex)
			{
				Token = "none: " + ex.Message;
			}
		}
	}
</script>
<html>
<head><title>Custom page</title></head>
<body>
	<dl>
		<dt>UserID</dt><dd id="UserID"><%: Session["UserID"] %></dd>
		<dt>Email</dt><dd id="Email"><%: Session["Email"] %></dd>
		<dt>WorkspaceID</dt><dd id="WorkspaceID"><%: Session["WorkspaceID"] %></dd>
		<dt>FirstName</dt><dd id="FirstName"><%: Session["FirstName"] %></dd>
		<dt>LastName</dt><dd id="LastName"><%: Session["LastName"] %></dd>
		<dt>Database</dt><dd id="Database"><%: Database %></dd>
		<dt>ServicesURL</dt><dd id="ServicesURL"><%: ServicesURL %></dd>
		<dt>Token</dt><dd id="Token"><%: Token %></dd>
	</dl>
</body>
</html>
