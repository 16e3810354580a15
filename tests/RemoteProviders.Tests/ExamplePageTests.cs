using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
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
		public void TheTabControlPageKeepsItsTabsOnAPostback()
		{
			WebClient client = new WebClient();
			string page = client.DownloadString(servers.ExamplesUrl + "TabControl.aspx");
			Assert.Contains("changeTabs(this, 'PermissionsPanel');", page);

			// Choosing tab 2 posts the page back with the view state that keeps the tabs.
			page = Encoding.UTF8.GetString(client.UploadValues(servers.ExamplesUrl + "TabControl.aspx", new NameValueCollection {
				{ "__VIEWSTATE", Regex.Match(page, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value },
				{ "__EVENTTARGET", "Tabs" }, { "__EVENTARGUMENT", "2" } }));
			Assert.Contains("id=TabMid3", page);
			Assert.DoesNotContain("id=TabMid4", page);
			Assert.Matches("id=TabMid2 [^>]*tab_on_mid", page);
		}
	}
}
