// Stand-in for Infragistics' tree control (Infragistics.Win.UltraWinTree): the selected nodes of a tree, at most one here; only the members this project calls.
namespace Infragistics.Win.UltraWinTree
{
	public class SelectedNodesCollection
	{
		private UltraTreeNode node;

		internal SelectedNodesCollection(UltraTreeNode node)
		{
			this.node = node;
		}

		public int Count
		{
			get { return node == null ? 0 : 1; }
		}

		public UltraTreeNode this[int index]
		{
			get
			{
				if (node == null || index != 0)
					throw new System.ArgumentOutOfRangeException("index");
				return node;
			}
		}
	}
}
