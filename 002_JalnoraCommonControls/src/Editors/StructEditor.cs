/*
 * Presents a hierarchy of items as an editable DevExpress tree list, with one row per StructNode
 * and one column per property name, and writes cell edits back to the items. Initialize must run
 * first: it stores the factory and icon source, adds the root node, and walks the item's children
 * depth-first through AddNode. AddNode sets each cell text by command, places the node in the
 * tree, sets its icon when an icon source exists, and raises NodeAdded. A cell edit picks its
 * editor in CustomNodeCellEdit, then CellValueChanged passes the value to SetValue. Opening an
 * editor depends on the controledFocus flag, which double-click and Tab set. GetHierarchy rebuilds
 * each item's children from the tree's current order, so moves made by drag and drop show up
 * there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.ComponentModel.Design;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;

using Jalnora.Common.Properties;
using Jalnora.Common.Helpers.Hierarchy;

using System.ComponentModel.Design.Serialization;

namespace Jalnora.Common.Controls.Editors
{
	/// <summary>
	/// Summary description for StructEditor.
	/// </summary>
	public class StructEditor : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Each row's Tag holds its StructNode, and the node keeps the row back in TreeNode; most
		/// lookups here read the Tag and cast it with "as", so rows without a StructNode give null.
		/// </summary>
		private InnerTreeList treeList1;

		// Component designer variable
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageList1;

		/// <summary>
		/// Factory used by CreateNode when no item is given; it stays null until Initialize assigns
		/// it.
		/// </summary>
		protected IHierarchyItemFactory factory;

		/// <summary>
		/// Receives the types registered through AddNodeType; it is only used when Initialize is
		/// called without an explicit factory.
		/// </summary>
		private HierarchyItemFactory defaultFactory;

		/// <summary>
		/// Icon source for nodes; when null, AddNode skips setting icons, but RefreshIcon and
		/// GetNodeImageIndex use it without checking.
		/// </summary>
		protected Hierarchy.IUIHierarchy		hierarchyUI;
		/// <summary>
		/// Receives icons registered through AddNodeType, keyed by the short type name;
		/// Initialize(item) passes it as the icon source.
		/// </summary>
		private Hierarchy.SimpleUIHierarchy		defaultHierarchyUI;

		/// <summary>
		/// While true, ShowingEditor lets an editor open even though CancelAutomaticEdit would
		/// refuse it; EditCurrentSubitem and Tab handling set it around their calls, and
		/// HiddenEditor clears it.
		/// </summary>
		private bool controledFocus;

        /// <summary>
        /// The public events use explicit add and remove over these private delegates, which the
        /// On... methods test for null before raising.
        /// </summary>
        private EventHandler<StructNodeEventArgs> NodeAddedEvent;
        public event EventHandler<StructNodeEventArgs> NodeAdded
        {
            add { NodeAddedEvent += value; }
            remove { NodeAddedEvent-= value; }
        }
        private EventHandler<StructNodeEventArgs> NodeDeletedEvent;
        public event EventHandler<StructNodeEventArgs> NodeDeleted
        {
            add { NodeDeletedEvent += value; }
            remove { NodeDeletedEvent -= value; }
        }
        private EventHandler<StructNodeColumnEventArgs> NodeColumnEditedEvent;
        public event EventHandler<StructNodeColumnEventArgs> NodeColumnEdited
        {
            add { NodeColumnEditedEvent += value; }
            remove { NodeColumnEditedEvent -= value; }
        }

        private EventHandler<StructNodesEventArgs> SelectionChangedEvent;
        public event EventHandler<StructNodesEventArgs> SelectionChanged
        {
            add { SelectionChangedEvent += value; }
            remove { SelectionChangedEvent -= value; }
        }

		/// <summary>
		/// InitializeComponent must come first because it creates treeList1, which the next lines
		/// configure.
		/// </summary>
		public StructEditor()
		{
			InitializeComponent();
			defaultFactory = new HierarchyItemFactory();

			defaultHierarchyUI = new Hierarchy.SimpleUIHierarchy();

			treeList1.Dock = DockStyle.Fill;
			// These two handlers are attached here; the others are attached inside
			// InitializeComponent.
			treeList1.MouseDown += new MouseEventHandler(treeList1_MouseDown);
            treeList1.CustomNodeCellEdit += new GetCustomNodeCellEditEventHandler(treeList1_CustomNodeCellEdit);
		}

        /// <summary>
        /// Chooses the cell editor in three steps: an editor of type StructItemEditor declared on
        /// the matching property, then GetDefaultEditor by property type, and finally GetEditor,
        /// which by default is the column's ColumnEdit.
        /// </summary>
        private void treeList1_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
        {
            StructNode node = e.Node.Tag as StructNode;
            string column = e.Column.Name;
            // The column name doubles as the property name on the node's PropertiesObject; a null
            // descriptor leaves the type null, so GetDefaultEditor also returns null.
            PropertyDescriptor descriptor = PropertyAccessor.GetDescriptor(node.PropertiesObject, column);
            StructItemEditor propertyEditor = null;
            Type propertyType = null;
            object propertyValue = null;
            if (descriptor != null)
            {
                // The resolver is attached only while the value and editor are read, so assembly
                // names that cannot be loaded normally are matched against assemblies already in
                // the domain, and the hook is removed straight afterwards.
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
                propertyValue = descriptor.GetValue(node.PropertiesObject);
                propertyType = descriptor.PropertyType;
                propertyEditor = (StructItemEditor)descriptor.GetEditor(typeof(StructItemEditor));
                AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            }
            if (propertyEditor == null)
                propertyEditor = GetDefaultEditor(propertyType, node, column);
            // When no editor is found, GetEditor gives it; by default that is the column's own
            // editor.
            if (propertyEditor != null)
            {
                // Each call builds a new repository item from the current value and attaches the
                // key handlers to that item.
                e.RepositoryItem = (RepositoryItem)propertyEditor.GetItem(propertyValue, this);
                e.RepositoryItem.KeyDown += new KeyEventHandler(RepositoryItem_KeyDown);
                e.RepositoryItem.KeyPress += new KeyPressEventHandler(RepositoryItem_KeyPress);
                e.RepositoryItem.KeyUp += new KeyEventHandler(RepositoryItem_KeyUp);
            }
            else
                e.RepositoryItem = GetEditor(node, e.Column);
        }

        private void editor_KeyDown(object sender, KeyEventArgs e)
        {
            OnCellKeyDown(sender, e);
        }

        private void treeList1_KeyDown(object sender, KeyEventArgs e)
        {
            // Return adds a child item and is marked handled only when one was added, so it
            // otherwise reaches the tree list; Delete is always marked handled, even when
            // CanDelete refuses.
            switch (e.KeyCode)
            {
                case Keys.Return:
                    if (ExecuteNewItem())
                        e.Handled = true;
                    break;
                case Keys.Delete:
                    ExecuteDeleteItem();
                    e.Handled = true;
                    break;
            }
        }
        private void treeList1_DragEnter(object sender, DragEventArgs e)
        {
			// When the node under the cursor can be dragged, the effect is left as it was; every
			// other position gets Copy.
			StructNode nodeTo = NodeFromPoint(new Point(e.X, e.Y));
            if (nodeTo != null)
            {
                if (nodeTo.CanDrag())
                    return;
            }
            e.Effect = DragDropEffects.Copy;
        }

        private void treeList1_ShownEditor(object sender, EventArgs e)
        {
            OnBeginEdit(GetCurrentNode(), GetCurrentColumn(), treeList1.ActiveEditor);
        }
        /// <summary>
        /// Matches only on the exact full name among assemblies already loaded; returning null lets
        /// the resolution fail as it would without the handler.
        /// </summary>
        private System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            AppDomain currentDomain = (AppDomain)sender;
            foreach (System.Reflection.Assembly assembly in currentDomain.GetAssemblies())
            {
                if (assembly.FullName == args.Name)
                    return assembly;
            }
            return null;
        }

		private void treeList1_DragOver(object sender, DragEventArgs e)
		{
			// Move is shown only over a node that accepts children; empty space and nodes that
			// refuse children show None.
			StructNode nodeTo = NodeFromPoint(new Point(e.X, e.Y));
			if (nodeTo != null)
			{
				if (CanInsertChildren(nodeTo))				
					e.Effect = DragDropEffects.Move;
				else
					e.Effect = DragDropEffects.None;
			}
			else
				e.Effect = DragDropEffects.None;
		}

		private void treeList1_CellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
		{
			StructNode node = e.Node.Tag as StructNode;
			if (node == null)
				return;
			string displayString;
			// SetValue returns the text to show; when it reports failure the cell text is not
			// changed and no event is raised.
			bool set = SetValue(node, e.Column.Name, e.Value, out displayString);
			if (set)
			{
				// Columns.IndexOf gives the column's position in the collection, which is the
				// node's cell index as long as columns are only added through AddColumn.
				node[treeList1.Columns.IndexOf(e.Column)].Text = displayString;
				// OnAfterCellEdit runs before the NodeColumnEdited event, so clearing the first
				// column may already have deleted the node when listeners are called.
				OnAfterCellEdit(node, e.Column.Name, e.Value);
				OnNodeColumnEdited(node, e.Column.Name, e.Value);
				Dirty = true;
			}
		}

        private void OnNodeColumnEdited(StructNode node, string p, object val)
        {
            if (NodeColumnEditedEvent != null) 
                NodeColumnEditedEvent(this, new StructNodeColumnEventArgs (node, p, val));
        }

        /// <summary>
		/// Gets the cell text of the given node
		/// </summary>
		/// <param name="node">The node where it belongs to</param>
		/// <param name="columnName">The column (subitem) to check</param>
		/// <returns></returns>
		public string GetCellText(StructNode node, string columnName)
		{
			TreeListColumn column = GetColumn(columnName);
			if (column != null)
				return node[column.AbsoluteIndex].Text;
			else
				return "";
		}

		/// <summary>
		/// Returns the column given its name.
		/// </summary>
		/// <param name="columnName">Column name.</param>
		/// <returns>The column, or null if it doesn't find it.</returns>
		private TreeListColumn GetColumn(string columnName)
		{
			TreeListColumn col = treeList1.Columns.ColumnByName (columnName);
			return col;
		}

        /// <summary>
        /// Called after a cell is edited (subitem)
        /// </summary>
        /// <param name="node">The node where it belongs to</param>
        /// <param name="columnName">The column (subitem) that was changed</param>
        protected virtual void OnAfterCellEdit(StructNode node, string columnName, object cellValue)
		{
			// Clean up node if it's empty...
			TreeListColumn column = GetColumn(columnName);
			// Only the first column counts: emptying its text removes the whole node with its
			// children, subject to CanDelete; a null cellValue would throw here.
			if (column.AbsoluteIndex == 0 && node != null && cellValue.ToString().Length == 0)
				DeleteNode(node);
		}


        /// <summary>
        /// To be implemented in inherited classes to allow different string representation of graphical elements (for example, enums)
        /// </summary>
        /// <param name="node"></param>
        /// <param name="columnName"></param>
        /// <param name="cellValue"></param>
        /// <returns></returns>
        protected virtual string GetDisplayString(StructNode node, string columnName, object cellValue)
        {
            // Null becomes an empty string, so a cell for a missing property shows blank.
            if (cellValue != null)
                return cellValue.ToString();
            return "";
        }

        private void treeList1_KeyPress(object sender, KeyPressEventArgs e)
		{
			
		}

		private void treeList1_MouseDown(object sender, MouseEventArgs e)
		{
			// Only the right button is handled here; OnContextMenu focuses the row that was
			// clicked.
			if (e.Button == MouseButtons.Right)
				OnContextMenu(e);
		}

        private void RepositoryItem_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void RepositoryItem_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void RepositoryItem_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void editor_KeyUp(object sender, KeyEventArgs e)
        {

        }
        private void treeList1_TreeListMenuItemClick(object sender, TreeListMenuItemClickEventArgs e)
        {
        }

        /// <summary>
        /// True when focusing the column must not open its editor.
        /// </summary>
        public virtual bool CancelAutomaticEdit(TreeListColumn column)
        {
            // With the base EditOnFocus returning false, this is true for every column, so focus
            // alone never opens an editor.
            return !EditOnFocus(column);
        }

        /// <summary>
        /// Fills the combo with the values of an enumeration.
        /// </summary>
        public static void LoadTypeCombo(RepositoryItemComboBox combo, Type enumType)
        {
            combo.Items.Clear();
            // Items are added as enum values, not strings, in the order Enum.GetValues returns
            // them, which is by underlying value.
            foreach (object value in Enum.GetValues(enumType))
                combo.Items.Add(value);
        }

        /// <summary>
        /// When a column gets focus, if allows the editing only if typing a character (to allow tab to move to the other cell)
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        public virtual bool EditOnFocus(TreeListColumn column)
        {
            return false;
        }

        /// <summary>
        /// The editor is cancelled unless controledFocus is set or CancelAutomaticEdit (by default
        /// !EditOnFocus) allows the column.
        /// The focused cell switches to window colours while editing, and HiddenEditor restores the
        /// highlight colours.
        /// </summary>
        private void treeList1_ShowingEditor(object sender, CancelEventArgs e)
        {
            TreeListColumn column = GetFocusedColumn();
            // The colour change below happens even when the editor is cancelled; HiddenEditor
            // restores the highlight colours.
            if (!controledFocus && CancelAutomaticEdit(column))
                e.Cancel = true;

            treeList1.Styles["FocusedCell"].ForeColor = System.Drawing.SystemColors.WindowText;
            treeList1.Styles["FocusedCell"].BackColor = System.Drawing.SystemColors.Window;
        }


		private void treeList1_HiddenEditor(object sender, EventArgs e)
		{
			// Clearing the flag here ends any forced edit, so the next plain focus change is
			// governed by CancelAutomaticEdit again.
			controledFocus = false;
            treeList1.Styles["FocusedCell"].ForeColor = System.Drawing.SystemColors.HighlightText;
            treeList1.Styles["FocusedCell"].BackColor = System.Drawing.SystemColors.Highlight;

		}

        private void treeList1_DoubleClick(object sender, EventArgs e)
        {
            EditCurrentSubitem();
        }

        private void editor_KeyPress(object sender, KeyPressEventArgs e)
        {
            OnCellKeyPress(sender, e);
        }


        protected void LoadHierarchy(TreeListNode node, HierarchyItem itemParent)
        {
            // The item's children are cleared and re-added in tree order, depth-first, so a node
            // moved in the tree ends up under its new parent item at its new position.
            itemParent.Items.Clear();
            foreach (TreeListNode childNode in node.Nodes)
            {
                StructNode structnode = childNode.Tag as StructNode;
                HierarchyItem item = structnode.HierarchyItem as HierarchyItem;
                // Recursion runs before the child is added, so each item's subtree is complete by
                // the time it joins its parent; every row must carry a StructNode or this throws.
                LoadHierarchy(childNode, item);
                itemParent.Items.Add(item);
            }
        }

        protected void OnNodeAdded(StructNode node)
        {
            if (NodeAddedEvent != null)
                NodeAddedEvent(this, new StructNodeEventArgs(node));
        }

		/// <summary>
		/// Inserts a node into the tree, subitem structure
		/// </summary>
		/// <param name="pos">position for the new node</param>
		/// <param name="node">node to add</param>
        public void InsertNode(StructPosition pos, StructNode node)
        {
            // ROOT leaves the parent null so AppendNode places the node at top level; both child
            // cases append under the reference node as its last child.
            TreeListNode parentnode = null;
            int parentInsertIndex = 0;

            switch (pos.RefType)
            {
                case RefTypeEnum.ROOT:
                    parentnode = null;
                    break;

                case RefTypeEnum.FIRST_CHILD_OF:
                    parentnode = pos.RefNode.TreeNode;
                    break;

                case RefTypeEnum.LAST_CHILD_OF:
                    parentnode = pos.RefNode.TreeNode;
                    break;

                case RefTypeEnum.AFTER:
                    parentnode = pos.RefNode.TreeNode.ParentNode;
                    // For AFTER, a reference at index 2 gives index 3; for BEFORE, it gives 2,
                    // which pushes the reference to 3.
                    parentInsertIndex = treeList1.GetNodeIndex(pos.RefNode.TreeNode) + 1;
                    break;
                case RefTypeEnum.BEFORE:
                    parentnode = pos.RefNode.TreeNode.ParentNode;
                    parentInsertIndex = treeList1.GetNodeIndex(pos.RefNode.TreeNode);
                    break;
            }

            // The append and reorder are done inside one unbound-load block so the tree list
            // updates once at EndUnboundLoad.
            treeList1.BeginUnboundLoad();
            TreeListNode treenode = treeList1.AppendNode(node.GetCellValues(), parentnode);
            treenode.Tag = node;
            node.TreeNode = treenode;
            if (pos.RefType == RefTypeEnum.AFTER ||
                pos.RefType == RefTypeEnum.BEFORE)
            {
                // AppendNode always puts the node last under its parent, so only the sibling cases
                // need an explicit index.
                treeList1.SetNodeIndex(node.TreeNode, parentInsertIndex);
            }
            treeList1.EndUnboundLoad();
            Dirty = true;
        }

        /// <summary>
		/// Inserts all subitems for the node
		/// </summary>
		/// <param name="node"></param>
		private	void InsertNodes(StructNode node)
		{
			// Go depth first and first hierarchy item to avoid problems with class accessor changes
			// when inserting the children.
			IHierarchyItem item = node.HierarchyItem;
			// Children are created and added before their own children, depth-first, so each
			// parent row exists before its children are appended under it.
			foreach (IHierarchyItem subitem in item.Items)
			{
				StructNode child = CreateNode(null, subitem);
				AddNode(new StructPosition(RefTypeEnum.LAST_CHILD_OF, node), child);
				// Go depth first
				InsertNodes(child);
			}
		}

		/// <summary>
		/// Order matters: cell texts are set before the node joins the tree, the node's Update runs
		/// after it has a row, and NodeAdded fires last, once the icon is set.
		/// </summary>
		public void AddNode(StructPosition pos, StructNode node)
		{
			// Update columns values on item.
			UpdateColumnsValues(node);

			// Insert node
			InsertNode(pos, node);

			node.Update();

			// Without an icon source the node keeps the default state image; nothing else in this
			// method depends on it.
			if (hierarchyUI != null)
			{
				// choose iconindex.
				int index = GetNodeImageIndex(node, pos);
				ExecuteCommand(new CmdSetIcon(node, index));
			}

			OnNodeAdded(node);
		}

		/// <summary>
		/// Updates all the columns values from the node. Columns names will be used for the property names.
		/// </summary>
		/// <param name="node"></param>
		protected void UpdateColumnsValues(StructNode node)
		{
			foreach (TreeListColumn col in treeList1.Columns)
			{
				UpdateColumnValue(node, col);
			}
		}

		/// <summary>
		/// Updates one column value from node
		/// </summary>
		/// <param name="node"></param>
		/// <param name="column"></param>
		private void UpdateColumnValue(StructNode node, TreeListColumn column)
		{
			// A node with no item keeps whatever cell texts it already has.
			if (node.HierarchyItem == null)
				return;
			object target = node.HierarchyItem.Data;
			string propname = column.Name;		// The column name is the property name
			object val = node.GetPropertyValue(target, propname);
			// The property value comes from HierarchyItem.Data through the node, and the text goes
			// through GetDisplayString, so subclasses can change how values such as enums are
			// shown.
			ExecuteCommand(new CmdSetText(node, column.AbsoluteIndex, GetDisplayString(node, propname, val)));
		}

		protected void UpdateColumnValue(StructNode node, string columnName)
		{
			TreeListColumn col = GetColumn(columnName);

			if (col != null)
			{
				UpdateColumnValue(node, col);
			}
		}

		/// <summary>
		/// Update the editor used on the given column.
		/// </summary>
		/// <param name="columnName"></param>
		/// <param name="node"></param>
		private void UpdateEditorForColumn(string columnName, StructNode node)
		{
		}


		protected TreeListColumn GetFocusedColumn()
		{
			TreeListColumn col = treeList1.FocusedColumn;
			return col;

		}

		/// <summary>
		/// Selects the given subitem
		/// </summary>
		/// <param name="node">node where the subitem belongs.</param>
		/// <param name="subitem">The subitem to select. The first subitem is index 0.</param>
		public void SelectSubItem(StructNode node, int subitem)
		{
			
			// Selection is reduced to this single row before focus moves, so SelectionChanged
			// listeners see only this node.
			treeList1.Selection.Clear();

            treeList1.Selection.Add(node.TreeNode);
            treeList1.FocusedNode = node.TreeNode;
			// subitem indexes the column collection, not the visible order; an index past the last
			// column throws.
			treeList1.FocusedColumn = treeList1.Columns[subitem];
		}
		

		#region Drag and drop
		private StructNode NodeFromPoint(Point pt)
		{
			// Drag events give screen coordinates; subtracting the tree's screen origin turns them
			// into client coordinates, e.g. a tree at (100, 200) and a drag at (130, 260) give
			// (30, 60).
			Point pt2 = treeList1.PointToScreen(new Point(0, 0));
			pt.Offset(-pt2.X, -pt2.Y);
			TreeListHitInfo hit = treeList1.CalcHitInfo(pt);
            TreeListNode treenode = hit.Node;
			StructNode structnode = null;
			if (treenode != null)
				structnode = treenode.Tag as StructNode;
			return structnode;
		}

		private void treeList1_DragDrop(object sender, DragEventArgs e)
		{
			OnDrop(NodeFromPoint(new Point(e.X, e.Y)), e);
		}

        private TreeListNode GetDragNode(IDataObject data)
        {
            // Only a TreeListNode carried by the drag data counts as a move; any other data yields
            // null.
            return data.GetData(typeof(TreeListNode)) as TreeListNode;
        }

		#endregion

		private void treeList1_SelectionChanged(object sender, EventArgs e)
		{
            OnSelectionChanged();
        }
        /// <summary>
        /// The sequence passed to listeners is lazy, so it reflects the selection at the moment a
        /// handler enumerates it.
        /// </summary>
        public virtual void OnSelectionChanged()
        {
            if (SelectionChangedEvent != null)
                SelectionChangedEvent(this, new StructNodesEventArgs(GetSelectedNodes() as IEnumerable<StructNode>));
        }
        protected void SetColumnEditor(string column, RepositoryItem editor)
        {
            // The column is found by its name, the same string AddColumn stored as Name.
            treeList1.Columns[column].ColumnEdit = editor;
        }
        /// <summary>
        /// Registers some editor event handlers.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="column"></param>
        /// <param name="editor"></param>
        private void OnBeginEdit(StructNode node, string column, BaseEdit editor)
        {
            // Handlers are added each time an editor is shown, without removing earlier ones.
            editor.KeyPress += new KeyPressEventHandler(editor_KeyPress);
            editor.KeyDown += new KeyEventHandler(editor_KeyDown);
            editor.KeyUp += new KeyEventHandler(editor_KeyUp);
        }

        #region ProcessCmdKey
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            // Tab is caught here, while an editor is active, before the form can use it to move
            // focus to another control, and it is sent to OnCellKeyDown, which moves to the next
            // column.
            if (keyData == Keys.Tab && IsEditing())
            {
                OnCellKeyDown(this, new KeyEventArgs(keyData));
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion ProcessCmdKey


		#region Public properties
		/// <summary>
		/// Clears the editor
		/// </summary>
		public virtual void Clear()
		{
			// Columns are removed too, so AddColumn must be called again before nodes can show
			// cell values.
			treeList1.Columns.Clear();
			treeList1.Nodes.Clear();
		}

        public void AddNodeType<NodeType>(Icon image) where NodeType : new()
        {
            // The type is registered only in the default factory and default icon source; an
            // Initialize call that passes its own factory or icon source does not see it.
            defaultFactory.AddType<NodeType>();
            if (image != null)
                defaultHierarchyUI.Add(typeof(NodeType).Name, image);
        }

		/// <summary>
		/// Adds a column to allow the user to edit item properties
		/// </summary>
		/// <param name="name">Column name. Will be used to search for property names.</param>
		/// <param name="width">Width in pixels for the column. -1 if it doesn't matter.</param>
		public void AddColumn(string name, int width)
		{
            AddColumn(name, width, true);
		}

        /// <summary>
        /// The name is used as Name, FieldName and Caption; a visible column goes to the end of the
        /// visible order, e.g. the third column added gets VisibleIndex 2.
        /// </summary>
        public void AddColumn(string name, int width, bool visible)
        {
            TreeListColumn col = treeList1.Columns.Add();
            col.Name = name;
            col.Width = width;
            col.FieldName = name;
            col.Caption = name;
            if (visible)
                col.VisibleIndex = treeList1.Columns.Count - 1;
        }

		public void RefreshIcon(StructNode node)
		{
			// Needs Initialize to have set a non-null hierarchyUI.
			int index = hierarchyUI.GetImageIndex(node.HierarchyItem);
			ExecuteCommand(new CmdSetIcon(node, index));
		}

		/// <summary>
		/// Adds a new item to the structure.
        /// <para>
        /// This method is smart enough to return null if the node cannot be added to the tree given the defined (grammar) restrictions.
        /// </para>
		/// </summary>
		/// <param name="pos">Position where the item is to be inserted in the StructEditor. Must be compatible with HierarchyItem.AddType.
		/// The other fields are optional.</param>
		/// <param name="nodetype">The node type name to add.</param>
		/// <returns>null if it cannot be inserted, the adequate XTL node otherwise.</returns>
		public object	AddNode(StructPosition pos, object nodetype)
		{
			// Ok, let's differentiate between items with associated objects, and items without.
			StructNode node = CreateNode(nodetype);
			// A null node means nothing was inserted and no NodeAdded event was raised.
			if (node != null)
			{
				AddNode(pos, node);
				return node;
			}
			return null;
		}

		/// <summary>
		/// Gets the hierarchy item associated with the control.
		/// The children of each item are reloaded from the current tree structure.
		/// </summary>
		/// <returns>The root HierarchyItem of the editor.</returns>
		public IHierarchyItem GetHierarchy()
		{
			// The first top-level row is taken as the root; its item's children are rebuilt from
			// the current tree before it is returned.
			StructNode rootNode = GetRootNode();
			HierarchyItem item = rootNode.HierarchyItem as HierarchyItem;
			LoadHierarchy(rootNode.TreeNode, item);
			return item;
		}

		/// <summary>
		/// Sets up the StructEditor with the given Hierarchy. 
		/// </summary>
		/// <param name="item"></param>
		public virtual void Initialize(IHierarchyItem item)
		{
            // Uses the default factory and the default icon source, which hold whatever
            // AddNodeType registered.
            Initialize(item, defaultHierarchyUI);
		}

        public void Initialize(IHierarchyItem item, Hierarchy.IUIHierarchy hierarchyUI)
        {
            Initialize(item, defaultFactory, hierarchyUI);
        }

        public void Initialize(IHierarchyItem item, IHierarchyItemFactory factory, Hierarchy.IUIHierarchy hierarchyUI)
        {
            this.hierarchyUI = hierarchyUI;

            if (this.hierarchyUI != null)
            {
                treeList1.StateImageList = this.hierarchyUI.ImageList;
            }
            // A null factory gets a fresh HierarchyItemFactory, not defaultFactory, so types added
            // through AddNodeType are not available then.
            if (factory == null)
            {
                this.factory = new HierarchyItemFactory();
            }
            else
                this.factory = factory;

            // The root node wraps the given item directly, so no factory call is made for it;
            // InsertNodes then adds its children from the item's Items.
            StructNode node = CreateNode(null, item);
            AddNode(new StructPosition(RefTypeEnum.ROOT, node), node);
            InsertNodes(node);
            StructNode rootNode = GetRootNode();
            if (rootNode != null)
                rootNode.ExpandAll();
        }
        /// <summary>
        /// Deletes the given node, with its children (if any)
        /// </summary>
        /// <param name="node"></param>
        public void DeleteNode(StructNode node)
        {
            // The tree row and its child rows go away together; the node's TreeNode is cleared
            // before NodeDeleted fires.
            if (CanDelete(node))
            {
                treeList1.DeleteNode(node.TreeNode);
                node.TreeNode = null;
                OnAfterDeleteNode(node);
                Dirty = true;
            }
        }
        private void OnAfterDeleteNode(StructNode node)
        {
            if (NodeDeletedEvent != null)
                NodeDeletedEvent(this, new StructNodeEventArgs (node));
        }
        public object ExecuteCommand(StructCommand cmd)
        {
            // Commands act on this editor and return their own result, which this method passes
            // back to the caller.
            return cmd.Do(this);
        }
        public bool ExecuteNewItem()
        {
            // With no focused node, the position and type lookups both see no current node.
            if (GetCurrentNode() == null)
            {
                ExecuteCommand(new CmdAddAndEdit(GetInsertPosition(), GetDefaultInsertType()));
                return true;
            }
            else
            {
                if (CanInsertChildren(GetCurrentNode()))
                {
                    // New item insertion is handled by Current node...
                    if (GetCurrentNode().GetDefaultInsertType() != null)
                    {
                        // The node's own default type wins; the editor-wide default is used only
                        // when the node has none.
                        ExecuteCommand(new CmdAddAndEdit(GetInsertPosition(),
                                                         GetCurrentNode().GetDefaultInsertType()));
                    }
                    else
                    {
                        ExecuteCommand(new CmdAddAndEdit(GetInsertPosition(),
                                                         GetDefaultInsertType()));
                    }
                    return true;
                }
                else
                    return false;
            }
        }

        public bool ExecuteDeleteItem()
		{
			if (GetCurrentNode() != null)
				DeleteNode(GetCurrentNode());
			// Returns true whether or not anything was deleted.
			return true;
		}

		/// <summary>
		/// A node of the given type; by default the type names an item kind of the factory.
		/// </summary>
		public virtual StructNode CreateNode(object nodetype)
		{
			// A nodetype that is not a string reaches the factory as null.
			return CreateNode(nodetype as string, null);
		}

		/// <summary>
		/// Creates a node for the structure
		/// </summary>
		/// <param name="nodetype">A node type to look for on the associated FactoryNodeTypes.</param>
		/// <param name="item"></param>
		/// <returns></returns>
		public virtual StructNode CreateNode(string nodetype, IHierarchyItem item)
		{
			// The factory is needed only when no item is given; it is set by Initialize.
			if (item == null)
				item = factory.Create(nodetype);

			StructNode node = new StructNode(this, item);
			return node;
		}
		/// <summary>
		/// Returns the current selected StructNode
		/// </summary>
		/// <returns></returns>
		public StructNode GetCurrentNode()
		{
			// Current means the focused row, which can differ from the selection after
			// Ctrl-clicks.
			if (treeList1.FocusedNode != null)
				return treeList1.FocusedNode.Tag as StructNode;
			return null;
		}

		/// <summary>
		/// Returns the currently selected subitem.
		/// </summary>
		/// <returns></returns>
		public string GetCurrentColumn()
		{
			// Returns the column's Name, which is the property name used by SetValue and the
			// descriptor lookups.
			return treeList1.FocusedColumn.Name;
		}

		public StructNode GetRootNode()
		{
			// The root is taken as the first top-level row.
			if (treeList1.Nodes [0] != null)
				return treeList1.Nodes [0].Tag as StructNode;
			return null;
		}

		/// <summary>
		/// Forces a subitem editor to show even if a different behavior is specified.
		/// </summary>
		public void EditCurrentSubitem()
		{
			// The flag is raised so ShowingEditor lets the editor open despite
			// CancelAutomaticEdit.
			controledFocus = true;
			StructNode node = GetCurrentNode();
			string column = GetCurrentColumn();

			if (node != null && CanEdit(node) && CanEditColumn(node, column))
			{
				// A failed ShowEditor is tried once more; an exception from the second try reaches
				// the caller.
				try
				{
					treeList1.ShowEditor();
				}
				catch
				{
					treeList1.ShowEditor();
				}
			}
			controledFocus = false;
		}

        /// <summary>
        /// Gets or sets the dirty flag for the structure.
        /// </summary>
        public virtual bool Dirty
        {
            // In this class the getter always reports false and the setter discards the value, so
            // the Dirty assignments throughout have effect only where a subclass overrides the
            // property.
            get { return false; }
            set { }
		}

		#region Derivations

		public override void Refresh()
		{
			// The inner tree list is refreshed before the control itself.
			treeList1.Refresh();
			base.Refresh();
		}

        /// <summary>
        /// Get the list of selected StructNode
        /// </summary>
        /// <returns>An enumeration of the selected nodes</returns>
        public IEnumerable<StructNode> GetSelectedNodes()
        {
            // Rows without a Tag are skipped; a Tag of another type yields null in the sequence.
            foreach (TreeListNode node in treeList1.Selection)
            {
                if (node != null && node.Tag != null)
                {
                    StructNode snode = node.Tag as StructNode;
                    yield return snode;
                }
            }
        }

        public IEnumerable<IHierarchyItem> SelectedHierarchyItems
        {
            get
            {
                foreach (StructNode node in GetSelectedNodes())
                {
                    IHierarchyItem item = node.HierarchyItem;
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Gets if the graphical editor has control
        /// </summary>
        /// <returns></returns>
        public bool IsEditing()
        {
            // True only while an in-place editor is open; ProcessCmdKey uses this to decide
            // whether to take over Tab.
            return treeList1.ActiveEditor != null;
        }

        /// <summary>
		/// Sets the value for the underlying property, and returns its representative string.
		/// We'll try to find the underlying property in the object, converting the value to the property type when needed.
		/// </summary>
        virtual protected bool SetValue(StructNode node, string columnName, object val, out string displayString)
        {
            bool set = false;
            // The accessor gets the first chance and may set its own display text; when it
            // refuses, the raw value's text is used.
            displayString = Convert.ToString(val);
            if (node.Accessor != null)
                set = node.Accessor.SetValue(columnName, val, out displayString);
            if (!set)
                displayString = Convert.ToString(val);
            if (!set)
            {
                // With no accessor result, the value goes to the property named like the column,
                // converted from its text with the property type's converter, e.g. "42" for an int
                // property becomes 42 via ConvertFromInvariantString.
                PropertyDescriptor pdesc = PropertyAccessor.GetDescriptor(node.PropertiesObject, columnName);
                if (pdesc != null)
                {
                    // Convert the cell value to the data type of the property.
                    Type propType = pdesc.PropertyType;
                    try
                    {
                        // String properties take the value unconverted, and types whose converter
                        // cannot read strings get the raw value.
                        if (!propType.Equals(typeof(string)))
                        {
                            TypeConverter tc = TypeDescriptor.GetConverter(propType);
                            if (tc.CanConvertFrom(typeof(string)))
                            {
                                val = tc.ConvertFromInvariantString(val.ToString());
                            }
                        }
                        pdesc.SetValue(node.PropertiesObject, val);
                        return true;
                    }
                    catch { return false; }
                }
            }
            // Reached when the accessor set the value, or when no matching property exists; both
            // report success with displayString already set.
            return true;
        }

		public bool AllowFocusEditor
		{
			get
			{
				// Exposes the same flag that ShowingEditor checks, so callers can allow the next
				// editor to open.
				return controledFocus;
			}
			set
			{
				controledFocus = value;
			}
		}

        public int ColumnCount
        {
            get
            {
                return treeList1.Columns.Count;
            }
        }

        protected TreeList TreeList
        {
            get { return treeList1; }
        }

        protected IHierarchyItemFactory Factory
        {
            get { return factory; }
        }

        #endregion //Derivations


        #endregion // Public Properties
        #region Editor implementation
        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// The components container owns the image list, so disposing it also releases the
			// images.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StructEditor));
            this.treeList1 = new InnerTreeList(this);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            this.SuspendLayout();
            // 
            // treeList1
            // 
            this.treeList1.AllowDrop = true;
            this.treeList1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.treeList1.BehaviorOptions = ((DevExpress.XtraTreeList.BehaviorOptionsFlags)(((((((((((DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowShowToolTips | DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowSizeColumns)
                        | DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowSortColumns)
                        | DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowMoveColumnOutside)
                        | DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowDrop)
                        | DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowModifyChildren)
                        | DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowDragNodes)
                        | DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowMoveNodes)
                        | DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowFocusedNode)
                        | DevExpress.XtraTreeList.BehaviorOptionsFlags.FocusOnColumnByClick)
                        | DevExpress.XtraTreeList.BehaviorOptionsFlags.CanCancelCellValueChangedEvent)));
            this.treeList1.BestFitVisibleOnly = true;
            this.treeList1.ImageIndexFieldName = "";
            this.treeList1.Location = new System.Drawing.Point(0, 0);
            this.treeList1.Name = "treeList1";
            this.treeList1.PrintStyles.AddReplace("HeaderPanel", new DevExpress.Utils.ViewStyle("HeaderPanel", "TreeListPrinter", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.UseAll, true, false, false, DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.Silver, System.Drawing.Color.Black));
            this.treeList1.PrintStyles.AddReplace("FooterPanel", new DevExpress.Utils.ViewStyle("FooterPanel", "TreeListPrinter", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.UseAll, true, true, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.DarkGray, System.Drawing.Color.Black));
            this.treeList1.PrintStyles.AddReplace("GroupFooter", new DevExpress.Utils.ViewStyle("GroupFooter", "TreeListPrinter", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.UseAll, true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.LightGray, System.Drawing.Color.Black));
            this.treeList1.PrintStyles.AddReplace("Lines", new DevExpress.Utils.ViewStyle("Lines", "TreeListPrinter", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.UseAll, false, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.Color.DarkGray));
            this.treeList1.PrintStyles.AddReplace("Row", new DevExpress.Utils.ViewStyle("Row", "TreeListPrinter", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.UseAll, false, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.White, System.Drawing.Color.Black));
            this.treeList1.PrintStyles.AddReplace("Preview", new DevExpress.Utils.ViewStyle("Preview", "TreeListPrinter", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.UseAll, true, true, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Top, null, System.Drawing.Color.White, System.Drawing.Color.DimGray));
            this.treeList1.Size = new System.Drawing.Size(456, 232);
            this.treeList1.StateImageList = this.imageList1;
            this.treeList1.Styles.AddReplace("Preview", new DevExpress.Utils.ViewStyle("Preview", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled, true, true, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Window, System.Drawing.Color.Blue));
            this.treeList1.Styles.AddReplace("FooterPanel", new DevExpress.Utils.ViewStyle("FooterPanel", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled, true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Control, System.Drawing.SystemColors.ControlText));
            this.treeList1.Styles.AddReplace("GroupButton", new DevExpress.Utils.ViewStyle("GroupButton", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.ControlDark));
            this.treeList1.Styles.AddReplace("EvenRow", new DevExpress.Utils.ViewStyle("EvenRow", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(0)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.LightSkyBlue, System.Drawing.SystemColors.WindowText));
            this.treeList1.Styles.AddReplace("TreeLine", new DevExpress.Utils.ViewStyle("TreeLine", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.ControlDark));
            this.treeList1.Styles.AddReplace("PressedColumn", new DevExpress.Utils.ViewStyle("PressedColumn", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "HeaderPanel", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseForeColor, true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.ControlDark, System.Drawing.SystemColors.ControlLightLight));
            this.treeList1.Styles.AddReplace("HideSelectionRow", new DevExpress.Utils.ViewStyle("HideSelectionRow", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseDrawFocusRect | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor | DevExpress.Utils.StyleOptions.UseImage, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.InactiveCaption, System.Drawing.SystemColors.InactiveCaptionText));
            this.treeList1.Styles.AddReplace("GroupFooter", new DevExpress.Utils.ViewStyle("GroupFooter", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled, true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Control, System.Drawing.SystemColors.ControlText));
            this.treeList1.Styles.AddReplace("HorzLine", new DevExpress.Utils.ViewStyle("HorzLine", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Control, System.Drawing.SystemColors.Control));
            this.treeList1.Styles.AddReplace("HeaderPanel", new DevExpress.Utils.ViewStyle("HeaderPanel", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled, true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Control, System.Drawing.SystemColors.ControlText));
            this.treeList1.Styles.AddReplace("Empty", new DevExpress.Utils.ViewStyle("Empty", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.Window));
            this.treeList1.Styles.AddReplace("VertLine", new DevExpress.Utils.ViewStyle("VertLine", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled, true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Control, System.Drawing.SystemColors.Control));
            this.treeList1.Styles.AddReplace("FocusedCell", new DevExpress.Utils.ViewStyle("FocusedCell", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseDrawFocusRect | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor | DevExpress.Utils.StyleOptions.UseImage, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
            this.treeList1.Styles.AddReplace("OddRow", new DevExpress.Utils.ViewStyle("OddRow", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(0)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.LightSalmon, System.Drawing.SystemColors.WindowText));
            this.treeList1.Styles.AddReplace("SelectedRow", new DevExpress.Utils.ViewStyle("SelectedRow", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseDrawFocusRect | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor | DevExpress.Utils.StyleOptions.UseImage, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Highlight, System.Drawing.SystemColors.HighlightText));
            this.treeList1.Styles.AddReplace("FocusedRow", new DevExpress.Utils.ViewStyle("FocusedRow", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseDrawFocusRect | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor | DevExpress.Utils.StyleOptions.UseImage, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Highlight, System.Drawing.SystemColors.HighlightText));
            this.treeList1.Styles.AddReplace("Row", new DevExpress.Utils.ViewStyle("Row", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
            this.treeList1.TabIndex = 0;
            this.treeList1.ViewOptions = ((DevExpress.XtraTreeList.ViewOptionsFlags)(((((DevExpress.XtraTreeList.ViewOptionsFlags.ShowButtons | DevExpress.XtraTreeList.ViewOptionsFlags.ShowColumns)
                        | DevExpress.XtraTreeList.ViewOptionsFlags.ShowHorzLines)
                        | DevExpress.XtraTreeList.ViewOptionsFlags.ShowIndicator)
                        | DevExpress.XtraTreeList.ViewOptionsFlags.ShowVertLines)));
            this.treeList1.TreeListMenuItemClick += new DevExpress.XtraTreeList.TreeListMenuItemClickEventHandler(this.treeList1_TreeListMenuItemClick);
            this.treeList1.DoubleClick += new System.EventHandler(this.treeList1_DoubleClick);
            this.treeList1.HiddenEditor += new System.EventHandler(this.treeList1_HiddenEditor);
            this.treeList1.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.treeList1_CellValueChanged);
            this.treeList1.SelectionChanged += new System.EventHandler(this.treeList1_SelectionChanged);
            this.treeList1.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeList1_DragDrop);
            this.treeList1.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeList1_DragEnter);
            this.treeList1.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.treeList1_ShowingEditor);
            this.treeList1.DragOver += new System.Windows.Forms.DragEventHandler(this.treeList1_DragOver);
            this.treeList1.ShownEditor += new System.EventHandler(this.treeList1_ShownEditor);
            this.treeList1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.treeList1_KeyPress);
            this.treeList1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeList1_KeyDown);
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // StructEditor
            // 
            this.Controls.Add(this.treeList1);
            this.Name = "StructEditor";
            this.Size = new System.Drawing.Size(456, 232);
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Find out the default editor to use for a type.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        protected virtual StructItemEditor GetDefaultEditor(Type type, StructNode node, string columnName)
        {
            // Without a property type no default editor is chosen, so the caller falls back to
            // GetEditor.
            if (type == null)
                return null;
            else if (type.IsEnum)
            {
                return new ComboStructItemEditor();
            }
            else if (type.Equals(typeof(bool)))
            {
                return new CheckStructItemEditor();
            }
            return null;
        }

		public virtual RepositoryItem GetEditor(StructNode node, TreeListColumn column)
		{
			// Returns the column-wide repository item, or null when none was set.
			return column.ColumnEdit;
		}


		public virtual StructPosition GetInsertPosition()
		{
			return GetInsertPosition(GetDefaultInsertType());
		}

		public virtual StructPosition GetInsertPosition(object type)
		{
			// With no focused node there is no position; otherwise the node decides where an item
			// of the given type goes.
			StructNode node = GetCurrentNode();
			if (node == null)
				return null;
			return node.GetInsertPosition(type);
		}

		/// <summary>
		/// Returns the imageindex of a node
		/// </summary>
		/// <param name="node">node to check</param>
		/// <param name="pos">possible insert position</param>
		/// <returns></returns>
		public virtual int GetNodeImageIndex(StructNode node, StructPosition pos)
		{
			// Nodes with an item get their index from hierarchyUI, which must be non-null here;
			// the others use GetDefaultImageIndex.
			if (node.HierarchyItem != null)
			{
				return hierarchyUI.GetImageIndex(node.HierarchyItem);
			}
			return GetDefaultImageIndex(node, pos);
		}

		protected virtual int GetDefaultImageIndex(StructNode node, StructPosition pos)
		{
			// Index 0 is the first image of the state image list.
			return 0;
		}

		/// <summary>
		/// Gets if the node may be edited
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		public virtual bool CanEdit(StructNode node)
		{
			// The base rule defers to the node; CanEditColumn uses the same answer for every
			// column.
			return node.CanEdit();
		}

        /// <summary>
        /// Gets of the node column may be edited
        /// </summary>
        /// <param name="node"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        public virtual bool CanEditColumn(StructNode node, string column)
        {
            return CanEdit(node);
        }

		/// <summary>
		/// Gets if the node may be deleted. Should be implementation dependant.
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		public virtual bool CanDelete(StructNode node)
		{
			// DeleteNode and the Delete key both go through this check.
			return node.CanDelete();
		}

		/// <summary>
		/// Gets the default node type for insertion - if there's no more specific node type to fetch
		/// </summary>		
		public virtual object GetDefaultInsertType()
		{
			// The default type comes from the focused node, or is null when nothing is focused.
			StructNode node = GetCurrentNode();
			if (node == null)
				return null;
			return node.GetDefaultInsertType();
		}

		/// <summary>
		/// Called on cell keypress. To be used by derived classes.
		/// </summary>
		protected virtual void OnCellKeyPress(object sender, KeyPressEventArgs e)
		{
		}

		protected virtual void OnCellKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Tab)
			{
				controledFocus = true;
				StructNode node = GetCurrentNode();
				// Moves focus to the next column and wraps at the end, e.g. with 3 columns and
				// column 2 focused, (2 + 1) % 3 = 0 selects the first column of the same row.
				SelectSubItem (node, (this.treeList1.Columns.IndexOf(this.treeList1.FocusedColumn) +1) % this.treeList1.Columns.Count);
				EditCurrentSubitem();
				controledFocus = false;
				e.Handled = true;
			}

		}

        public virtual bool CanInsertChildren(StructNode node)
        {
           // A null node never accepts children, so dragging over empty space shows None.
           return (node != null && node.CanInsertChildren());
        }

		public virtual void OnContextMenu(MouseEventArgs e)
		{
			// Select the clicked node and item
			TreeListHitInfo hit = treeList1.CalcHitInfo (new Point (e.X,e.Y));
			if (hit != null)
			{
                TreeListNode treenode = hit.Node;
				StructNode structnode = null;
				if (treenode != null)
					structnode = treenode.Tag as StructNode;
				// Focuses the first column of the clicked row; clicks outside any row leave the
				// selection as it is.
				if (structnode != null)
					SelectSubItem(structnode, 0);
			}
		}

		protected virtual void OnDrop(StructNode node, DragEventArgs e)
		{
			// Try move
			e.Effect = DragDropEffects.None;

            // Only rows dragged from a tree list are moved; other drag data has no effect.
            TreeListNode dragTreeNode = GetDragNode(e.Data);
			if (dragTreeNode != null)
			{
				StructNode snode = dragTreeNode.Tag as StructNode;
				if (snode != null && snode.CanDrag())
				{
					// The target's own insert rule decides: LAST_CHILD_OF makes the dragged row
					// its last child, any other answer places it beside the target.
					if (node.GetInsertPosition().RefType == RefTypeEnum.LAST_CHILD_OF)
					{
						// Move dragnode to node.
						treeList1.MoveNode(dragTreeNode, node.TreeNode);
					}
					else
					{
						// Move dragnode next to node, under the same parent.
						TreeListNode p = node.ParentNode.TreeNode;
						int index = -1;
						if (p != null)
						{
							// The target's index among its siblings is read before the move, e.g.
							// a target at index 1 gives index 1, which puts the dragged row just
							// before it.
							index = p.Nodes.IndexOf(node.TreeNode);
							treeList1.MoveNode (dragTreeNode, p);
							treeList1.SetNodeIndex(dragTreeNode, index);

						}
					}
					Dirty = true;
				}
			}
		}

        public virtual string DoAutoComplete(IAutoCompleteHelper helper, string p, out int start, out int len)
        {
            // The base version suggests nothing: empty text with a zero-length range at position
            // 0.
            start = 0;
            len = 0;
            return "";
        }
        #endregion
	}
}
