// Stand-in for Infragistics' tree control (Infragistics.Win.UltraWinTree): the tree's border style and a node made before its text is known; only the members this project calls.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
	public partial class UltraTree
	{
		private UIElementBorderStyle borderStyle;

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
