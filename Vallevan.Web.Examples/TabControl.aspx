<%@ Page Language="C#" %>
<%@ Register TagPrefix="vallevan" Namespace="Vallevan.Web" Assembly="Vallevan.Web" %>
<script runat="server">
	void Page_Load(object sender, EventArgs e)
	{
		// On a postback the tab control has its tabs back from view state.
		if (IsPostBack) return;
		Tabs.AddTab("Users", "", "UsersPanel");
		Tabs.AddTab("Roles", "", "RolesPanel");
		Tabs.AddTab("Permissions", "", "PermissionsPanel");
	}
</script>
<html>
<head><title>Tabs</title></head>
<body>
<form runat="server">
  <vallevan:TabControl ID="Tabs" runat="server" />
  <div id="UsersPanel">Users</div>
  <div id="RolesPanel">Roles</div>
  <div id="PermissionsPanel">Permissions</div>
</form>
</body>
</html>
