<%@ WebService Class="Vallevan.Security.RemoteProvidersServer.RemoteMembershipProviderWSE, Vallevan.Security.RemoteProvidersServer" %>
