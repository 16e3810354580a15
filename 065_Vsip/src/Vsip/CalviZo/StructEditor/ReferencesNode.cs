/*
 * Fixed "References" folder row with icon 2 that cannot be dragged, deleted or edited. Update also
 * creates one ReferenceNode per reference in the project, appending each as its last child; new
 * references are inserted there too.
 */
using System;
using DevExpress.XtraTreeList;
using Jalnora.Common.Controls.Editors;
using Vallevan.AddIns.Definition;

namespace Vsip.CalviZo.StructEditor
{
	public class ReferencesNode : StructNode
	{
		private OutputProject project;
		
		public ReferencesNode(Jalnora.Common.Controls.Editors.StructEditor editor, OutputProject def) : base(editor)
		{
			this.project = def;
		}
		
		
		public override StructPosition GetInsertPosition(object type)
		{
			return new StructPosition(RefTypeEnum.LAST_CHILD_OF, this);
		}

		public override object GetDefaultInsertType()
		{
			return ProjectNodeType.ReferenceProjectNodeType;
		}

		public override void Update()
		{
			base.Update ();
			this.Editor.ExecuteCommand(new CmdSetText(this, 0, "References"));
			this.Editor.ExecuteCommand(new CmdSetIcon(this, 2));

			if(this.project.References != null)
			{
				foreach(OutputProjectReference pr in this.project.References)
				{
					// A reference with a null or empty name is given its type's name, written into
					// the model, so the row is never blank.
					if(pr.Name == null || pr.Name.Length == 0)
						pr.Name = pr.Type.ToString();
					ReferenceNode node = new ReferenceNode(this.Editor, pr);
					// Children are added in array order, which is the order FlushReferences later
					// writes back.
					this.Editor.AddNode(new StructPosition(RefTypeEnum.LAST_CHILD_OF, this), node);
				}
			}
			
		}

		public override bool CanDrag()
		{
			return false;
		}

		public override bool CanDelete()
		{
			return false;
		}

		public override bool CanEdit()
		{
			return false;
		}

		public override bool IsEmpty()
		{
			return false;
		}
	}
}
