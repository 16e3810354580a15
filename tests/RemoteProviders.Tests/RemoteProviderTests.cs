using System;
using System.Web.Security;
using Xunit;

namespace RemoteProviders.Tests
{
	/// <summary>
	/// Each job through the client of each transport, answered by its server from the store.
	/// </summary>
	[Collection("Remote servers")]
	public class RemoteProviderTests
	{
		readonly ClientJobs clients;
		readonly RemoteServers servers;

		public RemoteProviderTests(RemoteServers servers)
		{
			clients = servers.Clients;
			this.servers = servers;
		}

		[Theory, InlineData("Remoting"), InlineData("WCF"), InlineData("Wse")]
		public void CreatesAndValidatesAUser(string transport)
		{
			string membership = transport + "Membership";
			Assert.Equal(MembershipCreateStatus.Success, clients.CreateUser(membership, transport + "ann", "secret1"));
			// A refused user comes back as the provider's refusal, and the server goes on serving.
			Assert.Equal(MembershipCreateStatus.InvalidPassword, clients.CreateUser(membership, transport + "bob", "ab"));
			Assert.True(clients.ValidateUser(membership, transport + "ann", "secret1"));
			Assert.False(clients.ValidateUser(membership, transport + "ann", "secret2"));
			Assert.Equal(new[] { transport + "ann" }, clients.FindUsersByEmail(membership, transport + "ann@%"));
		}

		[Theory, InlineData("Remoting"), InlineData("WCF"), InlineData("Wse")]
		public void ChangesThePasswordThroughAFetchedUser(string transport)
		{
			clients.CreateUser(transport + "Membership", transport + "eve", "secret1");
			Assert.True(clients.ChangePasswordThroughTheUser(transport + "Membership", transport + "eve", "secret1", "secret2"));
		}

		[Theory, InlineData("Remoting"), InlineData("WCF"), InlineData("Wse")]
		public void AddsAUserToARole(string transport)
		{
			clients.CreateUser(transport + "Membership", transport + "cid", "secret1");
			clients.CreateRole(transport + "Roles", transport + "clerks");
			clients.AddUserToRole(transport + "Roles", transport + "cid", transport + "clerks");
			Assert.True(clients.IsUserInRole(transport + "Roles", transport + "cid", transport + "clerks"));
			clients.CreateRole(transport + "Roles", transport + "auditors");
			Assert.False(clients.IsUserInRole(transport + "Roles", transport + "cid", transport + "auditors"));
		}

		/// <summary>
		/// Mono's Remoting and WCF carry no caller identity, so their hosts answer for the account
		/// they run as (this one); the web service client sends the token of its signed-in user.
		/// </summary>
		[Theory, InlineData("Remoting"), InlineData("WCF"), InlineData("Wse")]
		public void GetsThePermissionsOfThePrincipal(string transport)
		{
			string user = transport == "Wse" ? "wsedee" : Environment.UserName;
			if (!clients.UserExists(transport + "Membership", user))
				clients.CreateUser(transport + "Membership", user, "secret1");
			clients.CreateRole(transport + "Roles", transport + "approvers");
			clients.AddUserToRole(transport + "Roles", user, transport + "approvers");
			clients.SignIn(user, "secret1");

			string[] permissions = clients.GrantAndGetPermissions(transport + "Permissions", transport + "approvers", transport + ".Approve");

			Assert.Contains(transport + ".Approve", permissions);
			if (transport == "Wse")
				Assert.True(clients.AuthorizeThroughWse(servers.SiteUrl + "SecurityProviders/RemotePermissionProviderWSE.asmx", transport + ".Approve"));
		}
	}
}
