using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;



namespace Jalnora.FrameworkDE.Controls
{
	/// <summary>
	/// Extension to the standart .NET property grid control.
	/// </summary>
	[ToolboxBitmap(typeof(PropertyGrid))]
	public class PropertyGridEx : PropertyGrid
	{
        /// <summary>Gets the selected object(s).</summary>
        private object Selection
        {
            get
            {
                object res = null;

                // Yields the single object itself, or the whole array when several are selected;
                // stays null when nothing is selected.
                if (this.SelectedObjects.Length == 1)
                    res = this.SelectedObject;
                else if (this.SelectedObjects.Length > 1)
                    res = this.SelectedObjects;

                return res;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PropertyGridEx()
		{
			menu = new GridContextMenu ();
			this.ContextMenu = menu;
			menu.Popup += new EventHandler (OnMenuPopup);
			menu.DefaultItem.Click += new EventHandler (OnToggleDefault);
			menu.DescriptionItem.Click += new EventHandler (OnToggleDescription);
        }
		
		/// <summary>
		/// Context menu popup event. Selects/unselects menu items according to the current state.
		/// </summary>
		void OnMenuPopup (object sender, EventArgs e)
		{
			GridItem item = this.SelectedGridItem;
			object selObj = this.Selection;
			
			// The menu can open on a category row or with no selection, where there is no
			// descriptor to query.
			if (selObj != null && item.PropertyDescriptor != null)
			{
				menu.DefaultItem.Enabled = item.PropertyDescriptor.CanResetValue (selObj);
				// A property that should not be serialized holds its default value, so the item
				// shows checked.
				menu.DefaultItem.Checked = ! item.PropertyDescriptor.ShouldSerializeValue (selObj);
			}
			else
				menu.DefaultItem.Enabled = menu.DefaultItem.Checked = false;
			
			menu.DescriptionItem.Checked = this.HelpVisible;
        }

		/// <summary>
		/// 'Use default value' menu item is clicked. Resets/sets to default the selected property.
		/// </summary>
		void OnToggleDefault (object sender, EventArgs e)
		{
			GridItem item = this.SelectedGridItem;
			object selObj = this.Selection;

			// Not guarded like the popup handler; the item is clickable only when the popup found
			// a descriptor and enabled it.
			if (item.PropertyDescriptor.ShouldSerializeValue (selObj))
				ResetSelectedProperty ();
			else
			{
				// Writing the current value back marks it as explicitly set, undoing the default
				// state.
				object val = item.PropertyDescriptor.GetValue (selObj);
				item.PropertyDescriptor.SetValue (selObj, val);
			}
			
			// Redraws so bold or plain value text matches the new serialization state.
			this.Refresh ();
		}

		/// <summary>
		/// 'Show description' menu item is clicked. Toggles displaying of the control's help zone.
		/// </summary>
		void OnToggleDescription (object sender, EventArgs e)
		{
			this.HelpVisible = ! this.HelpVisible;
			menu.DescriptionItem.Checked = this.HelpVisible;
		}

		GridContextMenu menu;

	}
}
