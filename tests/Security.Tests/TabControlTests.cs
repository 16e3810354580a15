/*
 * Renders a TabControl into a string through HtmlTextWriter and checks pieces of the resulting
 * HTML.
 */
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
	public void FramesTabsRenderOneFrameEachAndOnlyTheSelectedShows()
	{
		TabControl tabs = new TabControl();
		tabs.TabType = TabControl.TabTypes.Frames;
		tabs.ContentWidth = "*";
		tabs.AddTab("A", "", "a.aspx");
		tabs.AddTab("B", "", "b.aspx");
		// Tabs are counted from 1: TabSelected 2 shows frame TabContent2 and hides TabContent1;
		// ContentWidth "*" comes out as width 100%.
		tabs.TabSelected = 2;

		string html = Render(tabs);

		Assert.Contains("id='TabContent1' name='TabContent1' src='a.aspx' frameborder=0 style='display:none;'", html);
		Assert.Contains("id='TabContent2' name='TabContent2' src='b.aspx' frameborder=0 style='display:block;'", html);
		Assert.Contains("width='100%'", html);
	}

	[Fact]
	public void WithoutTabsItSaysSo()
	{
		// With no tabs added, the control renders a message instead of tabs.
		Assert.Contains("No tabs added to Tab Control!", Render(new TabControl()));
	}
}
