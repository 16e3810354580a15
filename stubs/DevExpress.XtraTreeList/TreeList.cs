// Stand-in for DevExpress.XtraTreeList (DevExpress WinForms tree list): a multi-column tree over a
// standard TreeView (each row shows its column values side by side) with in-place cell editors from
// the XtraEditors repository items; only the members this project calls.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
	[Flags]
	public enum BehaviorOptionsFlags
	{
		AllowShowToolTips = 1, AllowSizeColumns = 2, AllowSortColumns = 4, AllowMoveColumnOutside = 8, AllowDrop = 16,
		AllowModifyChildren = 32, AllowDragNodes = 64, AllowMoveNodes = 128, AllowFocusedNode = 256, FocusOnColumnByClick = 512,
		CanCancelCellValueChangedEvent = 1024
	}

	[Flags]
	public enum ViewOptionsFlags { ShowButtons = 1, ShowColumns = 2, ShowHorzLines = 4, ShowIndicator = 8, ShowVertLines = 16, ShowRoot = 32 }

	public class CellValueChangedEventArgs : EventArgs
	{
		public CellValueChangedEventArgs(TreeListNode node, TreeListColumn column, object value)
		{
			Node = node;
			Column = column;
			Value = value;
		}

		public TreeListNode Node;
		public TreeListColumn Column;
		public object Value;
	}

	public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

	public class GetCustomNodeCellEditEventArgs : EventArgs
	{
		public GetCustomNodeCellEditEventArgs(TreeListNode node, TreeListColumn column, RepositoryItem item)
		{
			Node = node;
			Column = column;
			RepositoryItem = item;
		}

		public TreeListNode Node;
		public TreeListColumn Column;
		public RepositoryItem RepositoryItem;
	}

	public delegate void GetCustomNodeCellEditEventHandler(object sender, GetCustomNodeCellEditEventArgs e);

	public class TreeListMenuItemClickEventArgs : EventArgs
	{
	}

	public delegate void TreeListMenuItemClickEventHandler(object sender, TreeListMenuItemClickEventArgs e);

	public class TreeListHitInfo
	{
		public TreeListNode Node;
		public TreeListColumn Column;
	}

	public class TreeListMultiSelection : IEnumerable
	{
		private ArrayList nodes = new ArrayList();
		private TreeList owner;

		internal TreeListMultiSelection(TreeList owner)
		{
			this.owner = owner;
		}

		public int Count
		{
			get { return nodes.Count; }
		}

		public void Clear()
		{
			nodes.Clear();
		}

		public void Add(TreeListNode node)
		{
			if (!nodes.Contains(node))
				nodes.Add(node);
			owner.OnSelectionChanged();
		}

		internal void Set(TreeListNode node)
		{
			nodes.Clear();
			if (node != null)
				nodes.Add(node);
		}

		public IEnumerator GetEnumerator()
		{
			return nodes.GetEnumerator();
		}
	}

	/// <summary>
	/// The tree: nodes hold one value per column, FocusedColumn picks the cell that ShowEditor edits.
	/// </summary>
	public class TreeList : UserControl, ISupportInitialize
	{
		private TreeView view = new TreeView();
		private TreeListColumnCollection columns;
		private TreeListNodes nodes;
		private TreeListMultiSelection selection;
		private TreeListColumn focusedColumn;
		private BaseEdit activeEditor;
		private TreeListNode editedNode;
		private TreeListColumn editedColumn;
		private int nextId;
		private int updates;
		private RepositoryItemCollection repositoryItems = new RepositoryItemCollection();
		private ViewStyleCollection styles = new ViewStyleCollection();
		private ViewStyleCollection printStyles = new ViewStyleCollection();

		/// <summary>
		/// None of these fields is read by this stub, unlike DevExpress, where the option flags
		/// turn features such as column sizing, node dragging, buttons and grid lines on or off,
		/// and ImageIndexFieldName names the field that holds node image indexes.
		/// </summary>
		public BehaviorOptionsFlags BehaviorOptions;
		public ViewOptionsFlags ViewOptions;
		public bool BestFitVisibleOnly;
		public string ImageIndexFieldName;

		public TreeList()
		{
			columns = new TreeListColumnCollection(this);
			nodes = new TreeListNodes(this, null);
			selection = new TreeListMultiSelection(this);
			view.Dock = DockStyle.Fill;
			view.HideSelection = false;
			view.FullRowSelect = true;
			view.AfterSelect += delegate(object sender, TreeViewEventArgs e)
			{
				selection.Set(e.Node == null ? null : (TreeListNode)e.Node.Tag);
				OnSelectionChanged();
			};
			view.KeyDown += delegate(object sender, KeyEventArgs e) { OnKeyDown(e); };
			view.KeyPress += delegate(object sender, KeyPressEventArgs e) { OnKeyPress(e); };
			view.MouseDown += delegate(object sender, MouseEventArgs e)
			{
				TreeNode hit = view.GetNodeAt(e.X, e.Y);
				if (hit != null)
					view.SelectedNode = hit;
				OnMouseDown(e);
			};
			view.DoubleClick += delegate(object sender, EventArgs e) { OnDoubleClick(e); };
			Controls.Add(view);
		}

		public event GetCustomNodeCellEditEventHandler CustomNodeCellEdit;
		public event CellValueChangedEventHandler CellValueChanged;
		public event CancelEventHandler ShowingEditor;
		public event EventHandler ShownEditor;
		public event EventHandler HiddenEditor;
		public event EventHandler SelectionChanged;
		/// <summary>
		/// TreeListMenuItemClick is never raised by this stub, which shows no column or footer
		/// menu, unlike DevExpress, which raises it when such a menu item is clicked.
		/// </summary>
		public event TreeListMenuItemClickEventHandler TreeListMenuItemClick;

		public TreeListColumnCollection Columns
		{
			get { return columns; }
		}

		public TreeListNodes Nodes
		{
			get { return nodes; }
		}

		public TreeListMultiSelection Selection
		{
			get { return selection; }
		}

		public RepositoryItemCollection RepositoryItems
		{
			get { return repositoryItems; }
		}

		public ViewStyleCollection Styles
		{
			get { return styles; }
		}

		public ViewStyleCollection PrintStyles
		{
			get { return printStyles; }
		}

		public object StateImageList
		{
			get { return view.ImageList; }
			set { view.ImageList = value as ImageList; }
		}

		public TreeListNode FocusedNode
		{
			get { return view.SelectedNode == null ? null : (TreeListNode)view.SelectedNode.Tag; }
			set { view.SelectedNode = value == null ? null : value.TreeNode; }
		}

		public TreeListColumn FocusedColumn
		{
			get { return focusedColumn != null ? focusedColumn : columns.Count > 0 ? columns[0] : null; }
			set { focusedColumn = value; }
		}

		public BaseEdit ActiveEditor
		{
			get { return activeEditor; }
		}

		internal void OnSelectionChanged()
		{
			if (SelectionChanged != null)
				SelectionChanged(this, EventArgs.Empty);
		}

		protected virtual TreeListNode CreateNode(int nodeID, TreeListNodes owner)
		{
			return new TreeListNode(nodeID, owner);
		}

		/// <summary>
		/// nodeData is the row's values, one per column.
		/// </summary>
		public virtual TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
		{
			TreeListNodes owner = parentNode == null ? nodes : parentNode.Nodes;
			TreeListNode node = CreateNode(nextId++, owner);
			object[] values = nodeData as object[];
			if (values != null)
				for (int i = 0; i < values.Length; i++)
					node.SetValue(i, values[i]);
			owner.Add(node);
			return node;
		}

		public virtual TreeListNode AppendNode(object nodeData, int parentNodeId)
		{
			return AppendNode(nodeData, FindNodeByID(parentNodeId, nodes));
		}

		/// <summary>
		/// imageIndex and selectImageIndex are ignored, and stateImageIndex becomes the node's
		/// image in both the normal and selected state, unlike DevExpress, which keeps the image,
		/// the selected image and the state image apart.
		/// </summary>
		public virtual TreeListNode AppendNode(object nodeData, int parentNodeId, int imageIndex, int selectImageIndex, int stateImageIndex)
		{
			TreeListNode node = AppendNode(nodeData, parentNodeId);
			node.StateImageIndex = stateImageIndex;
			return node;
		}

		private TreeListNode FindNodeByID(int id, TreeListNodes list)
		{
			foreach (TreeListNode node in list)
			{
				if (node.Id == id)
					return node;
				TreeListNode found = FindNodeByID(id, node.Nodes);
				if (found != null)
					return found;
			}
			return null;
		}

		public void DeleteNode(TreeListNode node)
		{
			node.owner.Remove(node);
		}

		public void ClearNodes()
		{
			nodes.Clear();
		}

		public int GetNodeIndex(TreeListNode node)
		{
			return node.owner.IndexOf(node);
		}

		public void SetNodeIndex(TreeListNode node, int index)
		{
			TreeListNodes owner = node.owner;
			owner.Remove(node);
			owner.Insert(Math.Max(0, Math.Min(index, owner.Count)), node);
		}

		public void MoveNode(TreeListNode node, TreeListNode destination)
		{
			node.owner.Remove(node);
			(destination == null ? nodes : destination.Nodes).Add(node);
		}

		/// <summary>
		/// Only Node is filled in, never Column, unlike DevExpress, which also reports the column
		/// under the point.
		/// </summary>
		public TreeListHitInfo CalcHitInfo(Point pt)
		{
			TreeListHitInfo hit = new TreeListHitInfo();
			TreeNode node = view.GetNodeAt(pt);
			hit.Node = node == null ? null : (TreeListNode)node.Tag;
			return hit;
		}

		public void BeginUnboundLoad()
		{
			BeginUpdate();
		}

		public void EndUnboundLoad()
		{
			EndUpdate();
		}

		public void BeginUpdate()
		{
			if (updates++ == 0)
				view.BeginUpdate();
		}

		public void EndUpdate()
		{
			if (--updates == 0)
				view.EndUpdate();
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		/// <summary>
		/// Opens the editor of the focused cell over its row: the column's editor, or the one that
		/// CustomNodeCellEdit hands back, or a text editor.
		/// </summary>
		public void ShowEditor()
		{
			TreeListNode node = FocusedNode;
			TreeListColumn column = FocusedColumn;
			if (node == null || column == null)
				return;
			CloseEditor();
			CancelEventArgs cancel = new CancelEventArgs();
			if (ShowingEditor != null)
				ShowingEditor(this, cancel);
			if (cancel.Cancel)
				return;
			// CustomNodeCellEdit is raised here only when an editor opens, unlike DevExpress,
			// which also raises it for cells being drawn.
			GetCustomNodeCellEditEventArgs args = new GetCustomNodeCellEditEventArgs(node, column, column.ColumnEdit);
			if (CustomNodeCellEdit != null)
				CustomNodeCellEdit(this, args);
			RepositoryItem item = args.RepositoryItem != null ? args.RepositoryItem : new RepositoryItemTextEdit();
			activeEditor = item.CreateEditor();
			activeEditor.EditValue = node.GetValue(column.AbsoluteIndex);
			Rectangle bounds = node.TreeNode.Bounds;
			// The editor spans from the left edge of the row text to the control's right edge, at
			// least 120 by 20 pixels, unlike DevExpress, which places it over the focused cell
			// alone.
			activeEditor.SetBounds(bounds.Left, bounds.Top, Math.Max(120, Width - bounds.Left), Math.Max(bounds.Height, 20));
			activeEditor.KeyDown += delegate(object sender, KeyEventArgs e)
			{
				if (e.KeyCode == Keys.Return)
					CloseEditor();
				else if (e.KeyCode == Keys.Escape)
					CancelCurrentEdit();
			};
			editedNode = node;
			editedColumn = column;
			view.Controls.Add(activeEditor);
			activeEditor.FocusEditor();
			if (ShownEditor != null)
				ShownEditor(this, EventArgs.Empty);
		}

		/// <summary>
		/// Writes the editor's value to its cell and raises CellValueChanged when it differs.
		/// </summary>
		public void PostEditor()
		{
			if (activeEditor == null)
				return;
			object value = activeEditor.EditValue;
			object old = editedNode.GetValue(editedColumn.AbsoluteIndex);
			if (!Equals(value, old) && !(value != null && old != null && value.ToString() == old.ToString()))
			{
				editedNode.SetValue(editedColumn.AbsoluteIndex, value);
				if (CellValueChanged != null)
					CellValueChanged(this, new CellValueChangedEventArgs(editedNode, editedColumn, value));
			}
		}

		public void CloseEditor()
		{
			if (activeEditor == null)
				return;
			PostEditor();
			CancelCurrentEdit();
		}

		public void CancelCurrentEdit()
		{
			if (activeEditor == null)
				return;
			BaseEdit editor = activeEditor;
			activeEditor = null;
			view.Controls.Remove(editor);
			editor.Dispose();
			if (HiddenEditor != null)
				HiddenEditor(this, EventArgs.Empty);
		}

		internal TreeView View
		{
			get { return view; }
		}

		/// <summary>
		/// Cells are padded to fixed stops of 30 characters per column position (a second column
		/// after "abc" gets 27 spaces, so it starts at character 30), and no header row is drawn,
		/// so Caption and Width are not shown, unlike DevExpress, which draws each column in its
		/// own sized cell under a caption header.
		/// </summary>
		internal void RefreshText(TreeListNode node)
		{
			System.Text.StringBuilder text = new System.Text.StringBuilder();
			foreach (TreeListColumn column in columns)
			{
				if (column.VisibleIndex < 0)
					continue;
				object value = node.GetValue(column.AbsoluteIndex);
				string cell = value == null ? "" : value.ToString();
				if (text.Length > 0)
					text.Append(new string(' ', Math.Max(2, (column.AbsoluteIndex * 30) - text.Length)));
				text.Append(cell);
			}
			node.TreeNode.Text = text.ToString();
		}
	}
}

namespace DevExpress.XtraTreeList.Columns
{
	public class TreeListColumn
	{
		internal TreeList owner;
		private int visibleIndex = -1;

		public string Name = "";
		public int Width;
		public string FieldName;
		public string Caption;
		public RepositoryItem ColumnEdit;

		public int VisibleIndex
		{
			get { return visibleIndex; }
			set { visibleIndex = value; }
		}

		public int AbsoluteIndex
		{
			get { return owner.Columns.IndexOf(this); }
		}

		public TreeList TreeList
		{
			get { return owner; }
		}
	}

	public class TreeListColumnCollection : CollectionBase
	{
		private TreeList owner;

		internal TreeListColumnCollection(TreeList owner)
		{
			this.owner = owner;
		}

		public TreeListColumn Add()
		{
			TreeListColumn column = new TreeListColumn();
			column.owner = owner;
			List.Add(column);
			return column;
		}

		public TreeListColumn this[int index]
		{
			get { return index >= 0 && index < Count ? (TreeListColumn)List[index] : null; }
		}

		public TreeListColumn this[string name]
		{
			get { return ColumnByName(name); }
		}

		public TreeListColumn ColumnByName(string name)
		{
			foreach (TreeListColumn column in List)
			{
				if (column.Name == name)
					return column;
			}
			return null;
		}

		public int IndexOf(TreeListColumn column)
		{
			return List.IndexOf(column);
		}
	}
}

namespace DevExpress.XtraTreeList.Nodes
{
	public class TreeListNode
	{
		private int id;
		internal TreeListNodes owner;
		private TreeListNodes nodes;
		private Hashtable values = new Hashtable();
		private TreeNode treeNode = new TreeNode();
		private int stateImageIndex = -1;

		public object Tag;

		public TreeListNode(int id, TreeListNodes owner)
		{
			this.id = id;
			this.owner = owner;
			nodes = new TreeListNodes(owner.TreeList, this);
			treeNode.Tag = this;
		}

		public int Id
		{
			get { return id; }
		}

		public TreeListNodes Nodes
		{
			get { return nodes; }
		}

		public TreeListNode ParentNode
		{
			get { return owner.ParentNode; }
		}

		public TreeList TreeList
		{
			get { return owner.TreeList; }
		}

		internal TreeNode TreeNode
		{
			get { return treeNode; }
		}

		public bool Expanded
		{
			get { return treeNode.IsExpanded; }
			set
			{
				if (value)
					treeNode.Expand();
				else
					treeNode.Collapse();
			}
		}

		public int StateImageIndex
		{
			get { return stateImageIndex; }
			set
			{
				stateImageIndex = value;
				treeNode.ImageIndex = value;
				treeNode.SelectedImageIndex = value;
			}
		}

		/// <summary>
		/// ImageIndex and StateImageIndex share one value here, unlike DevExpress, where a node's
		/// image and its state image are separate.
		/// </summary>
		public int ImageIndex
		{
			get { return stateImageIndex; }
			set { StateImageIndex = value; }
		}

		public object GetValue(int column)
		{
			return values[column];
		}

		public void SetValue(int column, object value)
		{
			values[column] = value;
			TreeList.RefreshText(this);
		}
	}

	public class TreeListNodes : IEnumerable
	{
		private ArrayList list = new ArrayList();
		private TreeList treeList;
		private TreeListNode parent;

		public TreeListNodes(TreeList treeList, TreeListNode parent)
		{
			this.treeList = treeList;
			this.parent = parent;
		}

		public TreeList TreeList
		{
			get { return treeList; }
		}

		public TreeListNode ParentNode
		{
			get { return parent; }
		}

		private TreeNodeCollection ViewNodes
		{
			get { return parent == null ? treeList.View.Nodes : parent.TreeNode.Nodes; }
		}

		public int Count
		{
			get { return list.Count; }
		}

		public TreeListNode this[int index]
		{
			get { return index >= 0 && index < list.Count ? (TreeListNode)list[index] : null; }
		}

		public int IndexOf(TreeListNode node)
		{
			return list.IndexOf(node);
		}

		internal void Add(TreeListNode node)
		{
			Insert(list.Count, node);
		}

		internal void Insert(int index, TreeListNode node)
		{
			node.owner = this;
			list.Insert(index, node);
			ViewNodes.Insert(index, node.TreeNode);
			treeList.RefreshText(node);
		}

		internal void Remove(TreeListNode node)
		{
			list.Remove(node);
			node.TreeNode.Remove();
		}

		public void Clear()
		{
			list.Clear();
			ViewNodes.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			return ((ArrayList)list.Clone()).GetEnumerator();
		}
	}
}
