/*
 * A variant connection editor that builds one BrowseableEdit per CustomProperty of a
 * ConnectionInfo and stacks the visible ones in controlsPanel. Each property holds a reference to
 * its editor, which ConnectionInfo uses to read values back. A text change in one of five key
 * properties writes every editor back and re-lays out the panel. Focusing the Database editor
 * pushes the current values and asks the ConnectionInfo to load databases. installingControls and
 * inRefresh keep handlers from reacting to changes made by this code itself.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.Odbc;

using Jalnora.ReverseEngineering.Core;
using Jalnora.ReverseEngineering.Config;
using Jalnora.ReverseEngineering.Config.Properties;
using Jalnora.ReverseEngineering.Data;

namespace Jalnora.ReverseEngineering.Controls
{
    /// <summary>
	/// Summary description for DBConnectionControl2.
	/// </summary>
    public class DBConnectionControl2 : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.GroupBox controlsGroup;
		private System.Windows.Forms.Panel controlsPanel;
		private Infragistics.Win.Misc.UltraButton loadButton;
		private System.Windows.Forms.OpenFileDialog openFileDlg;

		private ConnectionInfo connInfo;
		/// <summary>
		/// Editors in connInfo.Properties order; this order fixes both vertical layout and tab
		/// order.
		/// </summary>
		private BrowseableEditCollection connectionControls;
		private bool installingControls = false;
		/// <summary>
		/// Set around write-back and reload so the editor events those steps raise are ignored.
		/// </summary>
		private bool inRefresh = false;

        public DBConnectionControl2()
		{
			InitializeComponent();
			connectionControls = new BrowseableEditCollection();
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.controlsGroup = new System.Windows.Forms.GroupBox();
			this.loadButton = new Infragistics.Win.Misc.UltraButton();
			this.controlsPanel = new System.Windows.Forms.Panel();
			this.openFileDlg = new System.Windows.Forms.OpenFileDialog();
			this.controlsGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// controlsGroup
			// 
			this.controlsGroup.Controls.Add(this.loadButton);
			this.controlsGroup.Controls.Add(this.controlsPanel);
			this.controlsGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.controlsGroup.Location = new System.Drawing.Point(0, 0);
			this.controlsGroup.Name = "controlsGroup";
			this.controlsGroup.Size = new System.Drawing.Size(616, 256);
			this.controlsGroup.TabIndex = 0;
			this.controlsGroup.TabStop = false;
			this.controlsGroup.Text = "  Connection Information";
			// 
			// loadButton
			// 
			this.loadButton.Location = new System.Drawing.Point(472, 24);
			this.loadButton.Name = "loadButton";
			this.loadButton.Size = new System.Drawing.Size(72, 23);
			this.loadButton.Click += new System.EventHandler(this.loadButton_Click);
			this.loadButton.TabIndex = 14;
			this.loadButton.Text = "From fi&le";
			// 
			// controlsPanel
			// 
			this.controlsPanel.Location = new System.Drawing.Point(128, 16);
			this.controlsPanel.Name = "controlsPanel";
			this.controlsPanel.Size = new System.Drawing.Size(344, 232);
			this.controlsPanel.TabIndex = 1;
			// 
			// openFileDlg
			// 
			this.openFileDlg.Filter = "xml file (*.xml)|*.xml";
			this.openFileDlg.RestoreDirectory = true;
			this.openFileDlg.Title = "Select a connection file";
			// 
			// DBConnectionControl2
			// 
			this.Controls.Add(this.controlsGroup);
			this.Name = "DBConnectionControl2";
			this.Size = new System.Drawing.Size(616, 256);
			this.controlsGroup.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public ConnectionInfo ConnectionInformation
		{
			get
			{
				return connInfo;
			}
			set
			{
				connInfo = value;

				if (connInfo != null)
				{
					// create a new instance of text editors, based
					// on the CustomProperty collection... lets bind it
					// oneway each other.
					InstallPropertiesEditors();
				}
			}
		}

		public Infragistics.Win.Misc.UltraButton LoadButton
		{
			get
			{
				return loadButton;
			}
		}

		/// <summary>
		/// Each editor is linked back through prop.PropertyControl, which
		/// connInfo.ControlsToProperties relies on. Layout runs only after every editor exists and
		/// the flag is cleared.
		/// </summary>
		private void InstallPropertiesEditors()
		{
			connectionControls.Clear();
			
			installingControls = true;

			BrowseableEdit ctrl;

			foreach (CustomProperty prop in connInfo.Properties)
			{
				ctrl = new BrowseableEdit(prop);
				prop.PropertyControl = ctrl as IPropertyControl;
				connectionControls.Add(ctrl);
				
				ctrl.Size = new Size(328, 24);
				ctrl.TextChanged+=new BrowseableEdit.TextChangedEventHandler(control_TextChanged);
				ctrl.OnFocus +=new BrowseableEdit.OnFocusEventHandler(control_OnFocus);
			}

			installingControls = false;

			connInfo.RefreshPropertiesControls();
			RefreshPropertiesControls();
		}

		/// <summary>
		/// Only the properties listed in CauseRefreshProperty trigger a write-back; other edits are
		/// picked up at the next one.
		/// </summary>
		private void control_TextChanged(object sender, System.EventArgs e)
		{
			if (!installingControls && !inRefresh)
			{
				BrowseableEdit ctrl = (BrowseableEdit) sender;
				if (!inRefresh)
				{
					CustomProperty prop = ctrl.AssociatedProperty;
					if (CauseRefreshProperty(prop))
					{
						inRefresh = true;
						ControlsToConnectionInfo();
						RefreshPropertiesControls();
						inRefresh = false;
					}
				}
			}
		}

		public void ControlsToConnectionInfo()
		{
			inRefresh = true;
			connInfo.ControlsToProperties();
			connInfo.PropertiesToObject();
			connInfo.RefreshProperties();
			inRefresh = false;
		}

		/// <summary>
		/// Reloads the object, then recomputes the properties and the layout, with editor events
		/// suppressed throughout.
		/// </summary>
		public void LoadFromFile(string fileName)
		{
			inRefresh = true;
	        connInfo.LoadFromFileSafe(fileName);
			connInfo.ObjectToProperties();
			connInfo.RefreshProperties();
			RefreshPropertiesControls();
			inRefresh = false;
		}

		private bool CauseRefreshProperty(CustomProperty property)
		{
			return property.Name.Equals("ConnectionDBMS") ||
				property.Name.Equals("ConnectionType") || 
				property.Name.Equals("TrustedConnection") || 
				property.Name.Equals("Mechanism") ||
				property.Name.Equals("JDBCDriver");
		}

		/// <summary>
		/// Hidden editors get TabIndex 0 and stay off the panel. For example, three visible editors
		/// of height 24 land at y 10, 44 and 78, and the panel height becomes 78 + 24 = 102; with
		/// none visible the height is 0.
		/// </summary>
		private void RefreshPropertiesControls()
		{
			int _startY = 10;
			int pos = _startY;
			int space = 10;

			int lastHeight = 0;

			int lastY = 0;

			int taborder = 1;

			controlsPanel.SuspendLayout();

			controlsPanel.Controls.Clear();
			controlsPanel.Height = 0;

			foreach (BrowseableEdit c in connectionControls)
			{
				c.TabIndex = 0;
				if (c.Visible)
				{
					controlsPanel.Controls.Add(c);
					c.Location = new Point(0,pos);
					c.TabIndex = taborder++;
					lastHeight = c.Height;
					lastY = pos;
					pos += c.Height + space;
				}
			}

			controlsPanel.Height = (lastY + lastHeight);
			controlsPanel.Invalidate(true);
		}

		/// <summary>
		/// Only the Database editor reacts; values are pushed into the object first so the database
		/// load uses the current server and credentials.
		/// </summary>
		private void control_OnFocus(object sender, System.EventArgs e)
		{
			if (installingControls || inRefresh)
				return;


			BrowseableEdit ctrl = (BrowseableEdit) sender;
			if (ctrl.AssociatedProperty.Name.Equals("Database"))
			{
				inRefresh = true;
				connInfo.ControlsToProperties();
				connInfo.PropertiesToObject();
			
				connInfo.TriggerDatabasesLoad();
				inRefresh = false;
			}
		}

		private void loadButton_Click(object sender, System.EventArgs e)
		{
			if (openFileDlg.ShowDialog() == DialogResult.OK)
			{
				LoadFromFile(openFileDlg.FileName);
			}
		}
	}
}
