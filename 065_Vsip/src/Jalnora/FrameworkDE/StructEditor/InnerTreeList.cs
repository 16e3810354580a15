/*
 * A TreeList subclass that holds the StructEditor it belongs to. Its node-creation override and
 * its three AppendNode overloads each forward to the base TreeList with the same arguments, so
 * nodes behave exactly as in a plain TreeList.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Jalnora.Common.Controls.Editors
{
	/// <summary>
	/// Summary description for InnerTreeList.
	/// </summary>
	public class InnerTreeList : TreeList
	{
		/// <summary>
		/// Set once by the constructor; no member of this class reads it afterwards.
		/// </summary>
		StructEditor parent;

		public InnerTreeList(StructEditor parent) : base()
		{
			this.parent = parent;
		}
		protected override TreeListNode CreateNode(int nodeID, TreeListNodes owner)
		{

			TreeListNode node = base.CreateNode (nodeID, owner);
					
			return node;
		}

		public override TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
		{
			return base.AppendNode (nodeData, parentNode);

		}

		public override TreeListNode AppendNode(object nodeData, int parentNodeId)
		{
			return base.AppendNode (nodeData, parentNodeId);
		}

		public override TreeListNode AppendNode(object nodeData, int parentNodeId, int imageIndex, int selectImageIndex, int stateImageIndex)
		{
			return base.AppendNode (nodeData, parentNodeId, imageIndex, selectImageIndex, stateImageIndex);
		}
	}
}
