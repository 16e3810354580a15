using System.Net;
using Xunit;

namespace RemoteProviders.Tests
{
	/// <summary>
	/// The example pages of the web controls, fetched from the site that serves them.
	/// </summary>
	[Collection("Remote servers")]
	public class ExamplePageTests
	{
		readonly RemoteServers servers;

		public ExamplePageTests(RemoteServers servers)
		{
			this.servers = servers;
		}

		[Fact]
		public void TheDataSourcePageListsTheRolesOfTheStore()
		{
			servers.Clients.CreateRole("RemotingRoles", "Shippers");
			string page = new WebClient().DownloadString(servers.ExamplesUrl + "DataSource.aspx");
			Assert.Contains("<td>Shippers</td>", page);
		}

		[Fact]
		public void TheTabControlPageRendersTheTabStrip()
		{
			string page = new WebClient().DownloadString(servers.ExamplesUrl + "TabControl.aspx");
			Assert.Contains("id=TabMid3", page);
			Assert.Contains("changeTabs(this, 'PermissionsPanel');", page);
		}
	}
}
