// Stand-in for Infragistics' tree control (Infragistics.Win.UltraWinTree): the tree's border style, the node clicked made active, and a node made before its text is known; only the members this project calls.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
	public partial class UltraTree
	{
		private UIElementBorderStyle borderStyle;

		/// <summary>
		/// The node under the mouse becomes the active node as the button goes down, before the
		/// click is raised.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			TreeNode node = GetNodeAt(e.X, e.Y);
			if (node != null)
				SelectedNode = node;
			base.OnMouseDown(e);
		}

		/// <summary>
		/// None shows no border; any other style shows a single line.
		/// </summary>
		public new UIElementBorderStyle BorderStyle
		{
			get { return borderStyle; }
			set
			{
				borderStyle = value;
				base.BorderStyle = value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
			}
		}
	}

	public partial class UltraTreeNode
	{
		public UltraTreeNode() : this("", "")
		{
		}
	}
}
