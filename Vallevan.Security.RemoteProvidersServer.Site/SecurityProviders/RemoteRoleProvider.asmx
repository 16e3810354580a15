<%@ WebService Class="Vallevan.Security.RemoteProvidersServer.RemoteRoleProvider, Vallevan.Security.RemoteProvidersServer" %>
