<%@ WebService Class="Vallevan.Security.RemoteProvidersServer.RemoteMembershipProvider, Vallevan.Security.RemoteProvidersServer" %>
