/*
 * Builds an outline tree that mirrors a layout's control hierarchy, with one tree node per visited
 * grid, attribute control, group, tab page or tab, each tagged with the object it shows. The
 * visitor keeps a current parent node, which starts at the tree's first root node. Visiting a
 * group, page or tab adds its node and makes that node the new parent, and LeaveVisitor moves back
 * up one level. Container nodes get their expansion from a dictionary keyed by name that the
 * caller supplies.
 */
using Vallevan.Editors.Layout.Common;
namespace Vallevan.Editors.Layout{                                
	public class OutlinerVisitor:Vallevan.Patterns.Visitor
	{
	private Infragistics.Win.UltraWinTree.UltraTree tree;
	private Infragistics.Win.UltraWinTree.UltraTreeNode currentParent;
	Vallevan.Editors.Layout.Common.ControlImageList imageList;
	/// <summary>
	/// The constructor replaces this initial dictionary with the caller's, so lookups read the
	/// caller's instance.
	/// </summary>
	System.Collections.Generic.Dictionary<string, bool> expandedStates = new System.Collections.Generic.Dictionary<string, bool>();

	public OutlinerVisitor(Infragistics.Win.UltraWinTree.UltraTree tree, System.Collections.Generic.Dictionary<string, bool> expandState )
	{
		this.tree = tree;
		// The tree must already have at least one root node, or indexing Nodes[0] fails.
		currentParent = tree.Nodes[0];
		imageList = new ControlImageList(this.tree.ImageList);
		expandedStates = expandState;
	}

	public void Visit(Controls.Grid grid)
	{
		Infragistics.Win.UltraWinTree.UltraTreeNode node = new Infragistics.Win.UltraWinTree.UltraTreeNode(grid.LevelName, grid.LevelName);
		node.Tag = grid;
		// Grids take their image from the DataGrid type through Utils, not from the
		// attribute-based image list.
		node.Override.NodeAppearance.Image = Utils.GetImage(typeof(System.Windows.Forms.DataGrid));
		currentParent.Nodes.Add(node);
	}

	public void Visit(Controls.AttributeControl control)
	{
		Infragistics.Win.UltraWinTree.UltraTreeNode node = new Infragistics.Win.UltraWinTree.UltraTreeNode(control.AttributeItem.Name, control.AttributeItem.Description);
		node.Tag = control;
		node.Override.NodeAppearance.Image = imageList.GetImage(control.AttributeItem);
		currentParent.Nodes.Add(node);
	}

	public void Visit(Controls.Group group)
	{
		Infragistics.Win.UltraWinTree.UltraTreeNode node = new Infragistics.Win.UltraWinTree.UltraTreeNode(group.Name, group.Text);
		node.Tag = group;
		node.Override.NodeAppearance.Image = 2;
		currentParent.Nodes.Add(node);
		SetExpandState(group.Name, node);
		currentParent = node;
	}

	private void SetExpandState(string name, Infragistics.Win.UltraWinTree.UltraTreeNode node)
	{
		bool expanded = false;

		// A missing name collapses the node: with {"Main": true}, a node named Main expands and
		// any other stays collapsed.
		if (expandedStates.TryGetValue(name, out expanded))
		{
			node.Expanded = expanded;
		}
		else
		{
			node.Expanded = false;
		}
	}

	public void Visit(System.Windows.Forms.TabPage page)
	{
		Infragistics.Win.UltraWinTree.UltraTreeNode node = new Infragistics.Win.UltraWinTree.UltraTreeNode(page.Name, page.Text);
		node.Tag = page;
		node.Override.NodeAppearance.Image =3;
		SetExpandState(page.Name, node);
		currentParent.Nodes.Add(node);
		currentParent = node;
	}

	public void Visit(Vallevan.LayoutEditor.Controls.Tab tab)
	{
		Infragistics.Win.UltraWinTree.UltraTreeNode node = new Infragistics.Win.UltraWinTree.UltraTreeNode(tab.Name, tab.Name);
		node.Tag = tab;
		node.Override.NodeAppearance.Image =1;
		SetExpandState(tab.Name, node);
		currentParent.Nodes.Add(node);
		currentParent = node;
	}

	public override void  EnterVisitor(object visitable)
	{
	}

	public override void  LeaveVisitor(object visitable)
	{
		// This moves up one level for any visitable, so it must match a group, page or tab visit
		// to keep the parent in step.
		currentParent = currentParent.Parent;
	}
    }
}
