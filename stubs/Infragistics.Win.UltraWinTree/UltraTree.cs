// Stand-in for Infragistics' tree control (Infragistics.Win.UltraWinTree) over a WinForms TreeView; only the members this project calls.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
	public partial class UltraTree : TreeView, ISupportInitialize
	{
		private TreeNodesCollection nodes;
		private ColumnSettings columnSettings = new ColumnSettings();
		private Override treeOverride = new Override();

		public UltraTree()
		{
			nodes = new TreeNodesCollection(base.Nodes);
		}

		public new TreeNodesCollection Nodes
		{
			get { return nodes; }
		}

		public ColumnSettings ColumnSettings
		{
			get { return columnSettings; }
		}

		public Override Override
		{
			get { return treeOverride; }
			set { treeOverride = value; }
		}

		/// <summary>
		/// Raised when the user or the code selects a node.
		/// </summary>
		public new event AfterNodeSelectEventHandler AfterSelect;

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect(e);
			if (AfterSelect != null)
				AfterSelect(this, new SelectEventArgs());
		}

		/// <summary>
		/// The selected node, when there is one.
		/// </summary>
		public SelectedNodesCollection SelectedNodes
		{
			get { return new SelectedNodesCollection(SelectedNode as UltraTreeNode); }
		}

		public UltraTreeNode ActiveNode
		{
			get { return SelectedNode as UltraTreeNode; }
			set { SelectedNode = value; }
		}

		/// <summary>
		/// The node with that key at any depth; null when there is none.
		/// </summary>
		public UltraTreeNode GetNodeByKey(string key)
		{
			TreeNode[] found = base.Nodes.Find(key, true);
			return found.Length > 0 ? found[0] as UltraTreeNode : null;
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
