// Stand-in for Infragistics' tab control (Infragistics.Win.UltraWinTabControl): a tab, its caption and the page control it shows; only the members this project calls.
namespace Infragistics.Win.UltraWinTabControl
{
	public class UltraTab
	{
		private UltraTabPageControl tabPage;
		private string text = "";

		public UltraTabPageControl TabPage
		{
			get { return tabPage; }
			set { tabPage = value; }
		}

		public string Text
		{
			get { return text; }
			set { text = value; }
		}
	}
}
