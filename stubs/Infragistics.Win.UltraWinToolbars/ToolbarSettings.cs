// Stand-in for Infragistics' toolbars (Infragistics.Win.UltraWinToolbars): what the user may do with the toolbars; only the members this project calls.
namespace Infragistics.Win.UltraWinToolbars
{
	public class ToolbarSettings
	{
		public DefaultableBoolean AllowCustomize;
		public DefaultableBoolean AllowDockBottom;
		public DefaultableBoolean AllowDockLeft;
		public DefaultableBoolean AllowDockRight;
		public DefaultableBoolean AllowHiding;
		public int PaddingTop;
		public int ToolSpacing;
	}
}
