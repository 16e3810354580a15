<%@ WebService Class="Vallevan.Security.RemoteProvidersServer.RemoteRoleProviderWSE, Vallevan.Security.RemoteProvidersServer" %>
