// Stand-in for Infragistics' tree control (Infragistics.Win.UltraWinTree): a node with a key, text and its own look; only the members this project calls.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
	public partial class UltraTreeNode : TreeNode
	{
		private TreeNodesCollection nodes;
		private Override nodeOverride;

		public UltraTreeNode(string key, string text) : base(text)
		{
			Name = key;
			nodes = new TreeNodesCollection(base.Nodes);
			nodeOverride = new Override(this);
		}

		public UltraTreeNode(string key) : this(key, key)
		{
		}

		public string Key
		{
			get { return Name; }
			set { Name = value; }
		}

		private System.Collections.ArrayList leftImages = new System.Collections.ArrayList();

		/// <summary>
		/// Images shown before the text; the node shows the last one.
		/// </summary>
		public System.Collections.ArrayList LeftImages
		{
			get { return leftImages; }
		}

		public bool Selected
		{
			get { return IsSelected; }
			set
			{
				if (value && TreeView != null)
					TreeView.SelectedNode = this;
			}
		}

		public new TreeNodesCollection Nodes
		{
			get { return nodes; }
		}

		public new UltraTreeNode Parent
		{
			get { return base.Parent as UltraTreeNode; }
		}

		public Override Override
		{
			get { return nodeOverride; }
		}

		public bool Expanded
		{
			get { return IsExpanded; }
			set
			{
				if (value)
					Expand();
				else
					Collapse();
			}
		}

		/// <summary>
		/// Shows the image set on the node's appearance: an image, or an index into the tree's
		/// ImageList.
		/// </summary>
		internal void ApplyImage(object image)
		{
			if (image is int)
			{
				ImageIndex = (int)image;
				SelectedImageIndex = (int)image;
			}
			else if (image is Image && TreeView != null && TreeView.ImageList != null)
			{
				TreeView.ImageList.Images.Add((Image)image);
				ImageIndex = TreeView.ImageList.Images.Count - 1;
				SelectedImageIndex = ImageIndex;
			}
		}
	}
}
