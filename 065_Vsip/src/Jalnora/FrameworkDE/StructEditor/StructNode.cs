/*
 * A StructNode is one row of a StructEditor tree. It holds one StructCell per editor column, the
 * TreeListNode that displays it and, optionally, a hierarchy item whose Data becomes the edited
 * properties object. The tree members (ParentNode, GetPosition, GetChildNodes, ExpandAll) walk the
 * TreeListNode and expect each tree node's Tag to hold its StructNode. TreeNode must be assigned
 * before ParentNode, GetPosition or GetChildNodes are used, because those three read it without a
 * null check. The virtual Can, Validate, After, insert-position and Update members are hooks that
 * subclasses override; here they allow everything or do nothing.
 */
using System;
using System.Collections;
using DevExpress.XtraTreeList.Nodes;
using Jalnora.Common.Helpers.Hierarchy;
using Jalnora.Common.Properties;

namespace Jalnora.Common.Controls.Editors
{
	public class StructNode
	{
	  private StructEditor m_Editor;
    private TreeListNode m_TreeNode;
    private int m_ColCount;
    private object m_PropertyObject;
    private StructCell[] m_Cells;
    private IHierarchyItem m_HierarchyItem;

    public StructNode(StructEditor editor)
		{
      m_Editor = editor;
      // The column count is read once, so the cell array keeps this size even if the editor's
      // ColumnCount changes later.
      m_ColCount = Editor.ColumnCount;
      m_Cells = new StructCell[m_ColCount];

      for (int i = 0; i < m_ColCount; i++)
      {
        m_Cells[i] = new StructCell();
        // Each cell gets its owner and its column index, so m_Cells[i] always belongs to column i.
        m_Cells[i].Initialize(this, i);
      }
    }

    /// <summary>
    /// A node for a hierarchy item: it edits the item's data, one property per column.
    /// </summary>
    public StructNode(StructEditor editor, IHierarchyItem item) : this(editor)
    {
      m_HierarchyItem = item;
      // A null item leaves PropertiesObject null, and the project dialogs leave such nodes out
      // when they gather the selection.
      if (item != null)
        m_PropertyObject = item.Data;
    }

    public IHierarchyItem HierarchyItem
    {
      get { return m_HierarchyItem; }
    }

    /// <summary>
    /// The edited object when it sets its own values.
    /// </summary>
    public ICustomAccessor Accessor
    {
      // Null when there is no properties object or when it does not implement ICustomAccessor.
      get { return m_PropertyObject as ICustomAccessor; }
    }

    public object[] GetCellValues()
    {
      // The result holds each cell's Text rather than its data, one entry per column counted at
      // construction.
      object[] values = new object[m_ColCount];
      for (int i = 0; i < m_ColCount; i++)
        values[i] = m_Cells[i].Text;
      return values;
    }

    /// <summary>
    /// The value of the named property of target, or null when it has none.
    /// </summary>
    public virtual object GetPropertyValue(object target, string propertyName)
    {
      return PropertyAccessor.GetValue(target, propertyName);
    }

    public virtual StructEditor Editor
		{
			get { return m_Editor; }
		}

    public IList Cells
    {
      get { return m_Cells; }
    }

    public StructCell this [int index]
    {
      get { return m_Cells[index]; }
    }

    public TreeListNode TreeNode
    {
      get { return m_TreeNode; }
      set { m_TreeNode = value; }
    }


    public StructNode ParentNode
    {
      get
      {
        // A top-level row has no parent tree node, so it has no parent StructNode either; a parent
        // whose Tag is not a StructNode also gives null.
        if (TreeNode.ParentNode == null)
          return null;

        return (TreeNode.ParentNode.Tag as StructNode);
      }
    }



    public virtual bool CanEdit()
    {
      return true;
    }

    public virtual bool CanDelete()
    {
      return true;
    }

    public virtual bool CanInsertChildren()
    {
      return true;
    }

    public virtual bool CanDrag()
    {
      return false;
    }

    public virtual bool ValidateDataChange(StructCell cell, object newData)
    {
      return true;
    }

    public virtual bool ValidateTextChange(StructCell cell, string newText)
    {
      return true;
    }

    public virtual void AfterDataChange(StructCell cell)
    {
    }

    public virtual void AfterTextChange(StructCell cell)
    {
    }

    public virtual StructPosition GetInsertPosition()
    {
      // The subclass picks a default type, which is then resolved to a position; in this base
      // class both steps return null.
      return GetInsertPosition(GetDefaultInsertType());
    }

    public virtual StructPosition GetInsertPosition(object type)
    {
      return null;
    }

    public virtual object GetDefaultInsertType()
    {
      return null;
    }

    public virtual void Update()
    {
    }

    public StructPosition GetPosition()
    {
      // The position is relative to a neighbour: ROOT, FIRST_CHILD_OF the parent, or AFTER the
      // previous sibling. For example, the child at index 2 under P reports AFTER the child at
      // index 1.
      if (TreeNode.ParentNode == null)
      {
        return new StructPosition(RefTypeEnum.ROOT, null);
      }

      if (TreeNode.ParentNode.Nodes[0] == TreeNode)
      {
        return new StructPosition(RefTypeEnum.FIRST_CHILD_OF, TreeNode.ParentNode.Tag as StructNode);
      }
      else
      {
        // Index 0 was handled above, so IndexOf minus one always points at an existing previous
        // sibling.
        StructNode prev = TreeNode.ParentNode.Nodes[TreeNode.ParentNode.Nodes.IndexOf(TreeNode) -1 ].Tag as StructNode;
        return new StructPosition(RefTypeEnum.AFTER, prev);
      }
    }

    public IList GetChildNodes()
    {
      IList Children = new ArrayList();

      foreach (TreeListNode child in TreeNode.Nodes)
      {
        // Tags are added unchanged, so the list holds whatever each child tree node carries.
        Children.Add(child.Tag);
      }
      return Children;
    }

    public virtual void Expand()
    {
      if (TreeNode == null)
        return;

      TreeNode.Expanded = true;
    }

    public virtual void ExpandAll()
    {
      if (TreeNode == null)
        return;

      // This node is expanded before its children, so after the recursion the whole subtree is
      // open.
      TreeNode.Expanded = true;

      foreach (TreeListNode node in TreeNode.Nodes)
      {
        StructNode child = node.Tag as StructNode;
        // Each child tree node's Tag must be a StructNode for the recursion to reach it.
        child.ExpandAll();
      }
    }

    public virtual bool IsEmpty()
    {
      return false;
    }

    public virtual object PropertiesObject
    {
      get { return m_PropertyObject; }
      set { m_PropertyObject = value; }
    }

	}
}
