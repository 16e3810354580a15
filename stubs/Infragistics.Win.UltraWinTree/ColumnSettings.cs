// Stand-in for Infragistics' tree control (Infragistics.Win.UltraWinTree): the column layout of a tree, kept but not shown; only the members this project calls.
namespace Infragistics.Win.UltraWinTree
{
	public class ColumnSettings
	{
		private UltraTreeColumnSet rootColumnSet;

		public UltraTreeColumnSet RootColumnSet
		{
			get { return rootColumnSet; }
			set { rootColumnSet = value; }
		}
	}

	public class UltraTreeColumnSet
	{
	}
}
