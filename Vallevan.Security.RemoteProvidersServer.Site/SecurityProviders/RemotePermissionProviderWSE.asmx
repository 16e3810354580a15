<%@ WebService Class="Vallevan.Security.RemoteProvidersServer.RemotePermissionProviderWSE, Vallevan.Security.RemoteProvidersServer" %>
