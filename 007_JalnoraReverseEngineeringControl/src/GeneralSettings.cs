/*
 * Edits the application settings in a PropertyGrid. Edits go to a working copy of
 * DVGSystemClass.Instance.Settings, which is published as TemporarySettings. Each value change
 * writes the grid back into that copy and flags whether a new analysis is needed. Three specific
 * properties are saved and applied at once. Tab and Shift+Tab are handled by cycling through one
 * fixed list of grid items.
 */
namespace Jalnora.ReverseEngineering.Controls
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Infragistics.Win.UltraWinTree;
	using Infragistics.Win.UltraWinEditors;
	
	using Jalnora.ReverseEngineering.Core;
	using Jalnora.ReverseEngineering.Core.GX;
	using Jalnora.ReverseEngineering.Core.Util;

	/// <summary>
	/// Summary description for GeneralSettings.
	/// </summary>
	public class GeneralSettings : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.PropertyGrid settingsGrid;
		private UserSettings userSettings;
		/// <summary>
		/// These are the siblings of the item the grid selected at construction, and are used only
		/// for Tab cycling. In categorized mode the parent can be a category, which limits the
		/// cycle to that group.
		/// </summary>
		private System.Windows.Forms.GridItemCollection allGridItems;
		
		public GeneralSettings()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();
			
			// The editor works on a copy built from the saved settings, so edits do not reach
			// Settings until the system saves them.
			userSettings = new UserSettings(DVGSystemClass.Instance.Settings);
			userSettings.ObjectToProperties();	// Gets the configuration
			DVGSystemClass.Instance.TemporarySettings = userSettings;

			settingsGrid.SelectedObject = userSettings.Properties;
			allGridItems = settingsGrid.SelectedGridItem.Parent.GridItems;

			// Depends on the grid's internal child-control layout: Tab handling is attached to a
			// child of the grid's active control.
			// Mono's grid has no active control until it gets the focus, and then no Tab hook.
			if (settingsGrid.ActiveControl != null)
				settingsGrid.ActiveControl.Controls[1].KeyDown += new KeyEventHandler(GeneralSettings_KeyDown);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.settingsGrid = new System.Windows.Forms.PropertyGrid();
			this.SuspendLayout();
			// 
			// settingsGrid
			// 
			this.settingsGrid.CommandsVisibleIfAvailable = true;
			this.settingsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.settingsGrid.LargeButtons = false;
			this.settingsGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.settingsGrid.Location = new System.Drawing.Point(0, 0);
			this.settingsGrid.Name = "settingsGrid";
			this.settingsGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			this.settingsGrid.Size = new System.Drawing.Size(280, 352);
			this.settingsGrid.TabIndex = 0;
			this.settingsGrid.Text = "PropertyGrid";
			this.settingsGrid.ToolbarVisible = false;
			this.settingsGrid.ViewBackColor = System.Drawing.SystemColors.Window;
			this.settingsGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
			this.settingsGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.settingsGrid_PropertyValueChanged);
			// 
			// GeneralSettings
			// 
			this.Controls.Add(this.settingsGrid);
			this.Name = "GeneralSettings";
			this.Size = new System.Drawing.Size(280, 352);
			this.ResumeLayout(false);
		}
		#endregion

		public UserSettings Settings
		{
			get
			{
				return userSettings;
			}
		}

		/// <summary>
		/// Runs after every edit in the grid: copies the property values into userSettings and
		/// re-publishes them as the temporary settings.
		/// </summary>
		private void settingsGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			// I save the properties into the temporary usersettings.
			userSettings.PropertiesToObject();
			// A re-analysis is flagged only while the edited copy differs from the saved settings;
			// changing a value back clears the flag.
			DVGSystemClass.Instance.RedoAnalysisFlag = !userSettings.Equals(DVGSystemClass.Instance.Settings);
			DVGSystemClass.Instance.TemporarySettings = userSettings;
			if (NeedToUpdateSettings(e))
			{
				DVGSystemClass.Instance.SaveTemporarySettings();
				DVGSystemClass.Instance.UpdateGXObjectsProperties();
			}
		}

		/// <summary>
		/// Matched by the property's displayed label, so renaming one of these three properties
		/// stops the immediate save.
		/// </summary>
		public bool NeedToUpdateSettings(PropertyValueChangedEventArgs e)
		{
			if ((e.ChangedItem.Label.Equals("Generate Schema"))
				||(e.ChangedItem.Label.Equals("Datastore"))
				||(e.ChangedItem.Label.Equals("Folder")))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Discards the working copy and rebuilds it from the saved settings. TemporarySettings is
		/// not replaced here.
		/// </summary>
		public void Reload()
		{
			userSettings = new UserSettings(DVGSystemClass.Instance.Settings);
			settingsGrid.SelectedObject = userSettings.Properties;
			userSettings.RefreshProperties();
			settingsGrid.Refresh();
		}

		private void GeneralSettings_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Tab)
			{
				if (!e.Shift)
				{
					SetFocusNextProperty();
				}
				else
				{
					SetFocusPreviousProperty();
				}
			}
		}

		/// <summary>
		/// Finds the selected item by label, selects the item after it, and wraps to the first item
		/// at the end; if no label matches, nothing happens.
		/// </summary>
		private void SetFocusNextProperty()
		{
			GridItem currGridItem;
			
			IEnumerator gridItemEnumerator = allGridItems.GetEnumerator();
			while (gridItemEnumerator.MoveNext())
			{
				currGridItem = (GridItem)gridItemEnumerator.Current;
				if (currGridItem.Label.Equals(settingsGrid.SelectedGridItem.Label))
				{
					// Next item
					if (gridItemEnumerator.MoveNext())
					{
						currGridItem = (GridItem)gridItemEnumerator.Current;
						currGridItem.Select();
					}
					else
					{
						// First item
						allGridItems[0].Select();
					}
					
					// Focus then moves to the control after the first child of the grid's active
					// control.
					this.GetNextControl(settingsGrid.ActiveControl.Controls[0], true).Focus();
					return;
				}
			}
		}
		
		private void SetFocusPreviousProperty()
		{
			GridItem currGridItem;

			for (int i=0;i<allGridItems.Count;i++)
			{
				currGridItem = allGridItems[i];
				// The first item whose label matches is taken as current, so items that share a
				// label all resolve to the first one.
				if (currGridItem.Label.Equals(settingsGrid.SelectedGridItem.Label))
				{
					// Wraps backwards. Example: with 3 items and index 0 selected, index 2 is
					// selected.
					if (i == 0)
					{
						// Last item.
						currGridItem = allGridItems[allGridItems.Count - 1];
					}
					else
					{
						currGridItem = allGridItems[i - 1];
					}
					
					currGridItem.Select();
					this.GetNextControl(settingsGrid.ActiveControl.Controls[0], true).Focus();
					return;
				}
			}
		}
	}
}
