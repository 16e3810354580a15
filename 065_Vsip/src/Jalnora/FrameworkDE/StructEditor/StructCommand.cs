/*
 * Undoable edit commands for a StructEditor. Each command's Do records the editor's Dirty flag
 * before changing anything, and its Undo reverses the change and then restores that flag.
 * Subclasses therefore call base.Do first and base.Undo last. Several commands capture their
 * "before" state in the constructor, so a command should be built just before it is executed.
 */
using DevExpress.XtraTreeList.Nodes;


namespace Jalnora.Common.Controls.Editors
{
	/// <summary>
	/// Summary description for StructCommand.
	/// </summary>
	public abstract class StructCommand
	{
		private string m_Description;
		/// <summary>
		/// Dirty value seen at the start of Do; Undo puts it back, so undoing the first edit after
		/// a save leaves the editor clean again.
		/// </summary>
		private bool m_OldDirtyState;

		public StructCommand()
		{
			Description = "Command";
		}

		public StructCommand(string desc)
		{
			Description = desc;
		}

		public string Description
		{
			get { return m_Description; }
			set { m_Description = value; }
		}

		/// <summary>
		/// The command is being removed from the undo queue, and the
		/// dirty state of the editor should be reverted to what it
		/// was before the command was "Done".
		/// </summary>
		public virtual void Undo(StructEditor editor) 
		{
			editor.Dirty = m_OldDirtyState;
		}

		/// <summary>
		/// The command is being added to the undo queue, and the
		/// dirty state of the editor should be set now so that we
		/// can restore that state should the command be undone.
		/// Returns whatever was done.
		/// </summary>
		public virtual object Do(StructEditor editor)
		{
			m_OldDirtyState = editor.Dirty;
			return null;
		}
	}

	public class CmdAddNode : StructCommand
	{
		StructPosition m_Pos;
		object m_NodeType;
		StructNode m_Node;

		/// <summary>
		/// A null position means "add at the root", so callers can pass null for top-level inserts.
		/// </summary>
		public CmdAddNode(StructPosition pos, object nodeType)
		{
			if (pos == null)
				pos = new StructPosition(RefTypeEnum.ROOT, null);

			m_Pos = pos;
			m_NodeType = nodeType;
			m_Node = null;			
		}

		public override object Do(StructEditor editor)
		{
			base.Do(editor);
			// The created node is kept so that Undo can delete exactly this node; before Do runs
			// it is null.
			m_Node = editor.AddNode(m_Pos, m_NodeType) as StructNode;
			return m_Node;
		}

		public override void Undo(StructEditor editor) 
		{
			editor.DeleteNode(m_Node);
			base.Undo(editor);
		}
	}

	public class CmdSetText : StructCommand
	{
		StructNode m_Node;
		int m_Cell;
		string m_NewText;
		string m_OldText;

		public CmdSetText(StructNode node, int cell, string newText)
		{
			m_Node = node;
			m_Cell = cell;
			m_NewText = newText;
			// The old text is read now rather than in Do, so Undo returns the cell to its value at
			// the time the command was built.
			m_OldText = node[cell].Text;
		}

		public override object Do(StructEditor editor)
		{
			base.Do(editor);
			// The assignment below goes through StructCell.Text, which the node may veto or follow
			// up on. The visible tree cell is then set to the requested text either way, all
			// inside one Begin/EndUpdate pair so the tree redraws once.
			if(m_Node.TreeNode != null)
			{
				m_Node.TreeNode.TreeList.BeginUpdate();
			}
			m_Node[m_Cell].Text = m_NewText;
			if(m_Node.TreeNode != null)
			{
				m_Node.TreeNode.SetValue(m_Cell, m_NewText);
			}
			if(m_Node.TreeNode != null)
			{
				m_Node.TreeNode.TreeList.EndUpdate();
			}
			return null;
		}

		public override void Undo(StructEditor editor) 
		{
			m_Node[m_Cell].Text = m_OldText;
			if(m_Node.TreeNode != null)
			{
				m_Node.TreeNode.SetValue(m_Cell, m_OldText);
				m_Node.TreeNode.TreeList.Update();
			}
			base.Undo(editor);
		}
	}

	public class CmdSetIcon : StructCommand
	{
		StructNode m_Node;
		int m_NewIndex;
		/// <summary>
		/// Stays -1 when the node has no tree node yet, so undoing such a command writes -1 back
		/// into any tree node attached later.
		/// </summary>
		int m_OldIndex = -1;

		public CmdSetIcon(StructNode node, int newIcon)
		{
			m_Node = node;
			m_NewIndex = newIcon;

			if(m_Node.TreeNode != null)
			{
				m_OldIndex = m_Node.TreeNode.StateImageIndex;
			}
		}

		public override object Do(StructEditor editor)
		{
			base.Do(editor);

			if(m_Node.TreeNode != null)
			{
				m_Node.TreeNode.StateImageIndex = m_NewIndex;
			}
			// Returns the previous icon index, or -1 as described above.
			return m_OldIndex;
		}
		public override void Undo(StructEditor editor) 
		{
			if(m_Node.TreeNode != null)
				m_Node.TreeNode.StateImageIndex = m_OldIndex;
			base.Undo(editor);
		}
	}

	/// <summary>
	/// Composite command that adds a node through an inner CmdAddNode and then opens column 0 of
	/// the new node for editing.
	/// </summary>
	public class CmdAddAndEdit : StructCommand
	{
		StructPosition m_Pos;
		CmdAddNode m_CmdAdd;

		public CmdAddAndEdit(StructPosition pos, object type)
		{

			m_Pos = pos;
			m_CmdAdd = new CmdAddNode(pos, type);
		}

		public override object Do(StructEditor editor)
		{
			// Both this call and the inner command's Do record the Dirty flag. Undo runs the inner
			// Undo first and this base.Undo last, so the flag captured here is the one that
			// finally sticks.
			base.Do(editor);

			StructNode node = m_CmdAdd.Do(editor) as StructNode;

			if(node != null)
			{
				editor.SelectSubItem(node, 0);
				editor.EditCurrentSubitem();
			}

			return node;
		}

		public override void Undo(StructEditor editor) 
		{
			m_CmdAdd.Undo(editor);
			base.Undo(editor);
		}
	}

	public class CmdDeleteNode : StructCommand
	{
		StructNode m_Node;
		StructPosition m_Pos;

		public CmdDeleteNode(StructNode node)
		{
			m_Node = node;
			// The position is captured before deletion so that Undo can reinsert the same node
			// object at the same place.
			m_Pos = node.GetPosition();
		}

		public override object Do(StructEditor editor)
		{
			base.Do(editor);
			editor.DeleteNode(m_Node);
			return null;
		}

		public override void Undo(StructEditor editor)
		{

			editor.InsertNode(m_Pos, m_Node);
			base.Undo(editor);

		}
	}
}
