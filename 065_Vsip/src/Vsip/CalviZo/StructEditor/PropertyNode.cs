/*
 * Tree row that shows a Property's name, type and description in cells 0 to 2. When the property
 * raises PropertyChanged, Update rewrites the cells through CmdSetText commands and marks the
 * MetadataPropertiesEditor dirty. When the user edits a cell, AfterTextChange copies the text back
 * into the property. The updating flag prevents Update's own cell writes from being copied back.
 */
using System;

using Jalnora.Common.Controls.Editors;
using Vallevan.AddIns.Definition;

namespace Vsip.CalviZo.StructEditor
{
	public class PropertyNode : StructNode
	{
		/// <summary>
		/// True only while Update runs, so AfterTextChange ignores the cell changes Update itself
		/// causes.
		/// </summary>
		private bool updating;
		private Property property;

		public PropertyNode(Jalnora.Common.Controls.Editors.StructEditor editor, Property property) : base(editor)
		{
			this.property = property;
			this.property.PropertyChanged +=new EventHandler(property_PropertyChanged);
			PropertiesObject = property;
		}

		public Property Property
		{
			get { return this.property; }
		}

		public override StructPosition GetInsertPosition(object type)
		{
			// New siblings are inserted directly after this property rather than as its children.
			return new StructPosition(RefTypeEnum.AFTER, this);
		}

		public override void Update()
		{
			this.updating = true;
			base.Update ();
			this.Editor.ExecuteCommand(new CmdSetText(this, 0, this.property.Name));
			this.Editor.ExecuteCommand(new CmdSetText(this, 1, this.property.Type));
			this.Editor.ExecuteCommand(new CmdSetText(this, 2, this.property.Description));

			this.Editor.ExecuteCommand(new CmdSetIcon(this, 0));
			updating = false;
		}

		public override bool CanDrag()
		{
			return true;
		}

		public override bool IsEmpty()
		{
			// A property counts as empty only when its name is exactly "", not when it is null.
			return this.property.Name == ""; 
		}


		#region Events
		public override void AfterTextChange(StructCell cell)
		{
			if(!this.updating)
			{
				switch(cell.Index)
				{
					case 0:
						this.property.Name = cell.Text;
						break;
					case 1:
						this.property.Type = cell.Text;
						break;
					case 2:
						this.property.Description = cell.Text;
						break;
				}
			}
		}		
		#endregion

		/// <summary>
		/// Handler for PropertyChanged, subscribed in the constructor.
		/// </summary>
		private void property_PropertyChanged(object sender, EventArgs e)
		{
			this.Update();
			(this.Editor as MetadataPropertiesEditor).Dirty = true;
		}
	}
}
