// Stand-in for Infragistics' tree control (Infragistics.Win.UltraWinTree): how nodes are sorted; only the members this project calls.
namespace Infragistics.Win.UltraWinTree
{
	public enum SortType {Default, None, Ascending, Descending}
}
