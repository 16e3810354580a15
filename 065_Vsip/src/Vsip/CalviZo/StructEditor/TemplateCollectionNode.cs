/*
 * Non-deletable, non-editable folder row with a fixed name and icon that groups template nodes.
 * New children default to templates and are appended as last children, and Flush puts the edited
 * list back through Templates.
 */
using System.Collections;
using DevExpress.XtraTreeList.Nodes;
using Jalnora.Common.Controls.Editors;

namespace Vsip.CalviZo.StructEditor
{
	public class TemplateCollectionNode: StructNode
	{
		private string name;
		private int icon;
		/// <summary>
		/// Stored by reference from the constructor, so the caller's ArrayList and this node share
		/// one list.
		/// </summary>
		private ArrayList templates;
		

		public TemplateCollectionNode(Jalnora.Common.Controls.Editors.StructEditor editor, string name, int iIndex, ArrayList templates)  : base(editor)
		{
			this.name = name;
			this.icon = iIndex;
			this.templates = templates;
		}

		public ArrayList Templates
		{
			get { return this.templates; }
			// Clears and refills the shared list in place, so other holders of the same ArrayList
			// see the new contents.
			set { this.templates.Clear(); this.templates.AddRange(value); }
		}

		public override object GetDefaultInsertType()
		{
			return ProjectNodeType.TemplateNodeType;
		}
		
		public override StructPosition GetInsertPosition(object type)
		{
			return new StructPosition(RefTypeEnum.LAST_CHILD_OF, this);
		}

		public override void Update()
		{
			base.Update ();
			
			this.Editor.ExecuteCommand(new CmdSetText(this, 0, this.name));
			this.Editor.ExecuteCommand(new CmdSetIcon(this, this.icon));
		}

		public override bool CanDelete()
		{
			return false;	
		}

		public override bool CanEdit()
		{
			return false;
		}
	}
}
