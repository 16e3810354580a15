using System;
using System.Collections;
using System.Windows.Forms;

using Jalnora.ReverseEngineering.Config.Util;
using Jalnora.ReverseEngineering.Core.DB;

namespace Jalnora.ReverseEngineering.Controls
{
	/// <summary>
	/// Tree of database objects under a root node: tables and views, optionally with their
	/// attributes. The selected node gives the selected objects (the root gives all); a double
	/// click or a drop of objects from another tree moves them.
	/// </summary>
	public class DBObjectsTree : UserControl
	{
		public class ObjectSelectionEventArgs : EventArgs
		{
			private DBObjectCollection selectedObjects;

			public ObjectSelectionEventArgs(DBObjectCollection selObjs)
			{
				selectedObjects = selObjs;
			}

			public DBObjectCollection SelectedObjects
			{
				get { return selectedObjects; }
			}
		}

		public delegate void ObjectSelectionEventHandler(object sender, ObjectSelectionEventArgs e);
		public delegate void ObjectsDropedEventHandler(object sender, DragEventArgs e);
		public delegate void FocusLostEventHandler(object sender, EventArgs e);

		public event ObjectSelectionEventHandler ObjectSelected;
		public event ObjectsDropedEventHandler ObjectsDroped;
		public event FocusLostEventHandler FocusLost;

		private TreeView tree;
		private DBObjectCollection dbObjects = new DBObjectCollection();
		private string rootNodeName = "";
		private bool isSelectionTree = false;
		private bool selectRelatedObjects = false;
		private bool showAttributes = false;

		public DBObjectsTree()
		{
			tree = new TreeView();
			tree.Dock = DockStyle.Fill;
			tree.HideSelection = false;
			tree.AllowDrop = true;
			tree.DoubleClick += new EventHandler(tree_DoubleClick);
			tree.Leave += new EventHandler(tree_Leave);
			tree.ItemDrag += new ItemDragEventHandler(tree_ItemDrag);
			tree.DragEnter += new DragEventHandler(tree_DragEnter);
			tree.DragDrop += new DragEventHandler(tree_DragDrop);
			Controls.Add(tree);
		}

		#region Properties
		public DBObjectCollection DBObjects
		{
			get { return dbObjects; }
			set { dbObjects = value; }
		}

		public string RootNodeName
		{
			get { return rootNodeName; }
			set { rootNodeName = value; }
		}

		public bool IsSelectionTree
		{
			get { return isSelectionTree; }
			set { isSelectionTree = value; }
		}

		public bool SelectRelatedObjects
		{
			get { return selectRelatedObjects; }
			set { selectRelatedObjects = value; }
		}

		public bool ShowAttributes
		{
			get { return showAttributes; }
			set { showAttributes = value; }
		}
		#endregion

		/// <summary>
		/// Shows the objects, sorted by name, under the root node.
		/// </summary>
		public void LoadTree()
		{
			tree.BeginUpdate();
			tree.Nodes.Clear();
			TreeNode root = new TreeNode(rootNodeName);
			ArrayList objs = new ArrayList(dbObjects);
			objs.Sort(new NameComparer());
			foreach (DBObject obj in objs)
			{
				TreeNode node = new TreeNode(obj.ExternalName + (obj.IsView() ? " (view)" : ""));
				node.Tag = obj;
				if (showAttributes)
				{
					foreach (DBAttribute att in obj.Attributes)
						node.Nodes.Add(att.ExternalName);
				}
				root.Nodes.Add(node);
			}
			tree.Nodes.Add(root);
			root.Expand();
			tree.EndUpdate();
		}

		private class NameComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				return string.Compare(((DBObject)x).ExternalName, ((DBObject)y).ExternalName, true);
			}
		}

		public void SelectFirstNode()
		{
			if (tree.Nodes.Count > 0 && tree.Nodes[0].Nodes.Count > 0)
				tree.SelectedNode = tree.Nodes[0].Nodes[0];
		}

		/// <summary>
		/// Objects of the selected node: its object, or all for the root.
		/// </summary>
		public DBObjectCollection GetSelectedObjects()
		{
			DBObjectCollection selected = new DBObjectCollection();
			TreeNode node = tree.SelectedNode;
			while (node != null && node.Tag == null && node.Parent != null)
				node = node.Parent;
			if (node == null)
				return selected;
			if (node.Tag == null)
				selected.AddRange(dbObjects);
			else
				selected.Add((DBObject)node.Tag);
			return selected;
		}

		public void AddRange(DBObjectCollection objs)
		{
			foreach (DBObject obj in objs)
			{
				if (!dbObjects.Contains(obj))
					dbObjects.Add(obj);
			}
			LoadTree();
		}

		/// <summary>
		/// Adds the objects of source whose database names are given.
		/// </summary>
		public void AddRange(ArrayList names, DBObjectCollection source)
		{
			foreach (DBObject obj in source)
			{
				if (Contains(names, obj.ExternalName) && !dbObjects.Contains(obj))
					dbObjects.Add(obj);
			}
			LoadTree();
		}

		public void RemoveSelectedObjects()
		{
			dbObjects.Remove(GetSelectedObjects());
			LoadTree();
			SelectFirstNode();
		}

		public void RemoveAllObjects()
		{
			dbObjects.Clear();
			LoadTree();
		}

		/// <summary>
		/// Removes the objects whose database names are given.
		/// </summary>
		public void RemoveObjects(ArrayList names)
		{
			for (int i = dbObjects.Count - 1; i >= 0; i--)
			{
				if (Contains(names, dbObjects[i].ExternalName))
					dbObjects.RemoveAt(i);
			}
			LoadTree();
		}

		private static bool Contains(ArrayList names, string name)
		{
			foreach (string n in names)
			{
				if (StringUtil.EqualsIgnoreCase(n, name))
					return true;
			}
			return false;
		}

		private void tree_DoubleClick(object sender, EventArgs e)
		{
			DBObjectCollection selected = GetSelectedObjects();
			if (selected.Count > 0 && ObjectSelected != null)
				ObjectSelected(this, new ObjectSelectionEventArgs(selected));
		}

		private void tree_Leave(object sender, EventArgs e)
		{
			if (FocusLost != null)
				FocusLost(this, e);
		}

		private void tree_ItemDrag(object sender, ItemDragEventArgs e)
		{
			tree.SelectedNode = (TreeNode)e.Item;
			DoDragDrop(new DragSource(this, GetSelectedObjects()), DragDropEffects.Move);
		}

		private void tree_DragEnter(object sender, DragEventArgs e)
		{
			DragSource source = e.Data.GetData(typeof(DragSource)) as DragSource;
			e.Effect = (source != null && source.Tree != this) ? DragDropEffects.Move : DragDropEffects.None;
		}

		/// <summary>
		/// Objects dropped from another tree are added here; the handlers of ObjectsDroped take
		/// them out of the other tree.
		/// </summary>
		private void tree_DragDrop(object sender, DragEventArgs e)
		{
			DragSource source = e.Data.GetData(typeof(DragSource)) as DragSource;
			if (source == null || source.Tree == this)
				return;
			AddRange(source.Objects);
			if (ObjectsDroped != null)
				ObjectsDroped(this, e);
		}

		private class DragSource
		{
			public DBObjectsTree Tree;
			public DBObjectCollection Objects;

			public DragSource(DBObjectsTree tree, DBObjectCollection objects)
			{
				Tree = tree;
				Objects = objects;
			}
		}
	}
}
