<%@ WebService Class="Vallevan.Security.RemoteProvidersServer.RemotePermissionProvider, Vallevan.Security.RemoteProvidersServer" %>
