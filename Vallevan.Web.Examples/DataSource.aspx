<%@ Page Language="C#" %>
<%@ Register TagPrefix="vallevan" Namespace="Vallevan.Web.DataSource" Assembly="Vallevan.Web.DataSource" %>
<html>
<head><title>Roles</title></head>
<body>
<form runat="server">
  <vallevan:VallevanDataSource ID="RoleSource" runat="server"
    VallevanComponent="Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL.RoleDataAdapter"
    FillMethodName="Fill" />
  <asp:GridView ID="RoleGrid" runat="server" DataSourceID="RoleSource" AllowPaging="true" AllowSorting="true" PageSize="10" />
</form>
</body>
</html>
