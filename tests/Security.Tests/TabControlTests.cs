using System.IO;
using System.Web.UI;
using Vallevan.Web;
using Xunit;

public class TabControlTests
{
	static string Render(TabControl tabs)
	{
		StringWriter text = new StringWriter();
		tabs.RenderControl(new HtmlTextWriter(text));
		return text.ToString();
	}

	[Fact]
	public void RendersTheTabStripWithTheSelectedTabOnAndRowBreaks()
	{
		TabControl tabs = new TabControl();
		tabs.TabType = TabControl.TabTypes.Dynamic;
		tabs.ControlImagePath = "img/";
		tabs.AddTab("Users", "", "usersPanel");
		tabs.AddTab("Roles <b>", "roles.gif", "rolesPanel");
		tabs.NewRow();
		tabs.AddTab("Permissions", "", "permissionsPanel");
		tabs.SelectTabName("Permissions");

		string html = Render(tabs);

		Assert.Contains("id=TabMid1", html);
		Assert.Contains("id=TabMid3", html);
		Assert.Contains("Roles &lt;b&gt;", html);
		Assert.Contains("<img src='roles.gif'", html);
		Assert.Contains("rolesPanel", html.Substring(html.IndexOf("id=TabMid2")));
		Assert.Contains("url('img/tab_on_left.gif')", html);
		Assert.Equal(2, html.Split(new string[] { "tab_off_left.gif" }, System.StringSplitOptions.None).Length - 1);
		int rowBreak = html.IndexOf("</tr></table><table");
		Assert.True(rowBreak > html.IndexOf("id=TabMid2") && rowBreak < html.IndexOf("id=TabMid3"));
	}

	[Fact]
	public void FramesTabsRenderOneFrameEachAndOnlyTheSelectedShows()
	{
		TabControl tabs = new TabControl();
		tabs.TabType = TabControl.TabTypes.Frames;
		tabs.ContentWidth = "*";
		tabs.AddTab("A", "", "a.aspx");
		tabs.AddTab("B", "", "b.aspx");
		tabs.TabSelected = 2;

		string html = Render(tabs);

		Assert.Contains("id='TabContent1' name='TabContent1' src='a.aspx' frameborder=0 style='display:none;'", html);
		Assert.Contains("id='TabContent2' name='TabContent2' src='b.aspx' frameborder=0 style='display:block;'", html);
		Assert.Contains("width='100%'", html);
	}

	[Fact]
	public void WithoutTabsItSaysSo()
	{
		Assert.Contains("No tabs added to Tab Control!", Render(new TabControl()));
	}
}
