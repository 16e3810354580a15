// Stand-in for Infragistics' toolbars (Infragistics.Win.UltraWinToolbars): where a dock area sits, the toolbar look and how a tool shows; only the members this project calls.
namespace Infragistics.Win.UltraWinToolbars
{
	public enum DockedPosition {Top, Bottom, Left, Right}

	public enum ToolbarStyle {Default, WindowsXP, OfficeXP}

	public enum ToolDisplayStyle {Default, ImageOnly, TextOnlyAlways, ImageAndText}
}
