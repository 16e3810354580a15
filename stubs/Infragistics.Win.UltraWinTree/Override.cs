// Stand-in for Infragistics' tree control (Infragistics.Win.UltraWinTree): the settings a node overrides; only the members this project calls.
namespace Infragistics.Win.UltraWinTree
{
	public class Override
	{
		private NodeImageAppearance nodeAppearance;

		private SortType sort;

		public Override()
		{
			// With no node, an image set here reaches no node, unlike Infragistics.
			nodeAppearance = new NodeImageAppearance(null);
		}

		internal Override(UltraTreeNode node)
		{
			nodeAppearance = new NodeImageAppearance(node);
		}

		public SortType Sort
		{
			get { return sort; }
			set { sort = value; }
		}

		public Appearance NodeAppearance
		{
			get { return nodeAppearance; }
		}

		private class NodeImageAppearance : Appearance
		{
			private UltraTreeNode node;

			public NodeImageAppearance(UltraTreeNode node)
			{
				this.node = node;
			}

			public override object Image
			{
				get { return base.Image; }
				set
				{
					base.Image = value;
					if (node != null)
						node.ApplyImage(value);
				}
			}
		}
	}
}
