// Stand-in for Infragistics' tree control (Infragistics.Win.UltraWinTree): the nodes of a tree or node; only the members this project calls.
using System.Collections;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
	public class TreeNodesCollection : IEnumerable
	{
		private TreeNodeCollection nodes;

		internal TreeNodesCollection(TreeNodeCollection nodes)
		{
			this.nodes = nodes;
		}

		public UltraTreeNode this[int index]
		{
			get { return (UltraTreeNode)nodes[index]; }
		}

		public int Count
		{
			get { return nodes.Count; }
		}

		public UltraTreeNode Add(UltraTreeNode node)
		{
			nodes.Add(node);
			object image = node.Override.NodeAppearance.Image;
			if (image != null)
				node.ApplyImage(image);
			if (node.LeftImages.Count > 0)
				node.ApplyImage(node.LeftImages[node.LeftImages.Count - 1]);
			return node;
		}

		public void Clear()
		{
			nodes.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			return nodes.GetEnumerator();
		}
	}
}
