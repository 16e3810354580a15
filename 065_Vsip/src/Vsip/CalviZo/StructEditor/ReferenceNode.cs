/*
 * Tree row for one OutputProjectReference, showing its name in cell 0 and its type in cell 1 with
 * icon 1. Update writes the model into the cells, and user edits flow back through
 * AfterTextChange, which also marks the ProjectEditor dirty. New items are inserted as siblings
 * after this row and default to another reference.
 */
using System;
using DevExpress.XtraTreeList;
using Jalnora.Common.Controls.Editors;
using Vallevan.AddIns.Definition;

namespace Vsip.CalviZo.StructEditor
{
	public class ReferenceNode : StructNode
	{
		/// <summary>
		/// Set during Update so its own CmdSetText calls are not written back into the reference.
		/// </summary>
		private bool updating;
		private OutputProjectReference reference;

		public ReferenceNode(Jalnora.Common.Controls.Editors.StructEditor editor, OutputProjectReference reference) : base(editor)
		{
			this.reference = reference;
			PropertiesObject = reference;
		}

		public OutputProjectReference Reference 	
		{
			get { return this.reference; }
		}

		public override StructPosition GetInsertPosition(object type)
		{
			return new StructPosition(RefTypeEnum.AFTER, this);
		}

		public override object GetDefaultInsertType()
		{
			return ProjectNodeType.ReferenceProjectNodeType;
		}

		public override void Update()
		{
			this.updating = true;
			base.Update ();
			this.Editor.ExecuteCommand(new CmdSetText(this, 0, this.reference.Name));
			this.Editor.ExecuteCommand(new CmdSetText(this, 1, this.reference.Type.ToString()));
			this.Editor.ExecuteCommand(new CmdSetIcon(this, 1));

			updating = false;
		}

		public override bool CanDrag()
		{
			return true;
		}

		public override bool IsEmpty()
		{
			return this.reference.Name == ""; 
		}


		#region Events
		public override void AfterTextChange(StructCell cell)
		{
			if(!this.updating)
			{
				switch(cell.Index)
				{
					case 0:
						this.reference.Name = cell.Text;
						break;
					case 1:
						// The type text is parsed case-insensitively into ProjectReference;
						// Enum.Parse throws ArgumentException if it matches no member.
						this.reference.Type = (ProjectReference)Enum.Parse(typeof(ProjectReference), cell.Text, true);
						break;
				}
				(this.Editor as ProjectEditor).Dirty = true;
			}
		}		
		#endregion
	}
}
