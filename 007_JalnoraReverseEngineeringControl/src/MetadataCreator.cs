/*
 * A user control that edits connection settings in a property grid and turns them into a metadata
 * file. The password is typed into a masked text box laid over the grid's Password row, while the
 * grid itself shows only asterisks. CreateMetadata validates the port and paths and saves the
 * connection file. It then connects through DBConnection, reads the database into a DataSet,
 * writes it with MetadataWriter and raises MetadataCreated. Registered as an IDBListener, the
 * control forwards progress and errors to DVGSystemClass and records errors in anyError, which
 * decides whether writing and the event happen. Tab and Shift+Tab are handled by hand, cycling the
 * grid selection through the cached sibling items.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Jalnora.ReverseEngineering.Data;
using Jalnora.ReverseEngineering.Data.Errors;
using Jalnora.ReverseEngineering.Core;
using Jalnora.ReverseEngineering.Data.Database;
using Jalnora.ReverseEngineering.Data.Runtime;

namespace Jalnora.ReverseEngineering.Controls
{
	/// <summary>
	/// Summary description for MetadataCreator.
	/// </summary>
	public class MetadataCreator : System.Windows.Forms.UserControl, IDBListener
	{
        //Delegates

		public class MetadataCreatedEventArgs : EventArgs 
		{ 
			private String metadataPath;

			public MetadataCreatedEventArgs(string mdataPath)
			{
				metadataPath=mdataPath;
			}

			public String MetadataPath
			{
				get {return metadataPath;}
			}
		}

		public delegate void MetadataCreatedEventHandler(object sender, MetadataCreatedEventArgs e);

        private System.ComponentModel.Container components = null;
		private System.Windows.Forms.PropertyGrid connSettings;
		/// <summary>
		/// The items under the selected item's parent, usually its category; Tab navigation cycles
		/// only within this collection.
		/// </summary>
		private System.Windows.Forms.GridItemCollection allGridItems;
		private DBConnection conn;
		private ConnectionInfo connInfo;
		private DataSet dataSet;
		private String metadataPath;
		private Boolean databaseDebug;
		/// <summary>
		/// Set by both HandleError callbacks and by the two caught connection exceptions;
		/// CreateMetadata reads it after reading and after writing.
		/// </summary>
		private Boolean anyError;
		/// <summary>
		/// Holds the clear password; the grid's Password value holds asterisks only.
		/// </summary>
		private System.Windows.Forms.TextBox passTxt;
		private MetadataCreatedEventHandler metadataCreated;

		public MetadataCreator()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.dataSet=null;
			this.conn=null;
			
			// The grid is bound to properties built from a fresh connection object.
			this.connInfo = new ConnectionInfo();
			this.connInfo.ObjectToProperties();

			this.connSettings.SelectedObject = this.connInfo.Properties;

			passTxt.KeyDown+=new KeyEventHandler(MetadataCreator_KeyDown);
			// Hooks Tab handling on the grid's inner view control, found by child index 1. The
			// same index is used to host the password box.
			// Mono's grid has no active control until it gets the focus, and then no Tab hook.
			if (connSettings.ActiveControl != null)
				connSettings.ActiveControl.Controls[1].KeyDown+=new KeyEventHandler(MetadataCreator_KeyDown);
			// Reads SelectedGridItem.Parent, so it relies on the grid having a selected item after
			// SelectedObject is assigned.
			this.RefreshGridItemsList();

			this.metadataPath = "";
			this.databaseDebug = false;
			this.anyError = false;

			// From here on, database events are routed to this instance's IDBListener methods.
			DBEventsHandler.Instance.AddListener(this);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.connSettings = new System.Windows.Forms.PropertyGrid();
			this.passTxt = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
            // 
            // connSettings
            // 
			this.connSettings.CommandsVisibleIfAvailable = true;
			this.connSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.connSettings.LargeButtons = false;
			this.connSettings.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.connSettings.Location = new System.Drawing.Point(0, 0);
			this.connSettings.Name = "connSettings";
			this.connSettings.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			this.connSettings.Size = new System.Drawing.Size(280, 352);
			this.connSettings.TabIndex = 0;
			this.connSettings.Text = "PropertyGrid";
			this.connSettings.ToolbarVisible = false;
			this.connSettings.ViewBackColor = System.Drawing.SystemColors.Window;
			this.connSettings.ViewForeColor = System.Drawing.SystemColors.WindowText;
			this.connSettings.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.connSettings_PropertyValueChanged);
			this.connSettings.SelectedGridItemChanged += new System.Windows.Forms.SelectedGridItemChangedEventHandler(this.connSettings_SelectedGridItemChanged);
            // 
            // passTxt
            // 
			this.passTxt.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.passTxt.Dock = System.Windows.Forms.DockStyle.Fill;
			this.passTxt.Location = new System.Drawing.Point(0, 0);
			this.passTxt.Name = "passTxt";
			this.passTxt.PasswordChar = '*';
			this.passTxt.TabIndex = 0;
			this.passTxt.Text = "";
			this.passTxt.MouseHover += new EventHandler(passTxt_MouseHover);
			this.passTxt.Leave += new EventHandler(passTxt_Leave);
            // 
            // MetadataCreator
            // 
			this.Controls.Add(this.connSettings);
			this.Name = "MetadataCreator";
			this.Size = new System.Drawing.Size(280, 352);
			this.ResumeLayout(false);
		}
    	
        //Properties

		public Boolean DatabaseDebug 
		{ 
			get {return this.databaseDebug;}
			set {this.databaseDebug = value;}
		} 

		public Boolean AnyError 
		{ 
			get {return this.anyError;}
			set {this.anyError = value;}
		}

		public ConnectionInfo ConnectionInformation
		{
			get {return this.connInfo;}
		}

		public DBConnection Connection 
		{
			get {return this.conn;}
		}

		public event MetadataCreatedEventHandler MetadataCreated
		{
			add
			{
				this.metadataCreated += value; 
			} 
			remove
			{
				this.metadataCreated -= value; 
			} 
		} 

		private void DoMetadataCreated()
		{
			if (this.metadataCreated != null)
			{
				this.metadataCreated(this, new MetadataCreatedEventArgs(
					(String)this.connInfo.Properties.GetProperty("MetadataPath").Value));
			}
		}

		/// <summary>
		/// With a non-numeric port the error is reported and the object, grid and cached items
		/// aren't refreshed.
		/// </summary>
		private void connSettings_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			if (this.CheckPortValue())
			{
				this.UpdatePropertyChanged(e);

				this.connInfo.PropertiesToObject();
				this.connInfo.RefreshProperties();
				this.connSettings.Refresh();

				//This isn't necessary, I'm just trying to improve performance for 
				//Tab and Tab+Shift key events
				this.RefreshGridItemsList(); 
			}
		} 

		private void RefreshGridItemsList() {
			this.allGridItems = this.connSettings.SelectedGridItem.Parent.GridItems;
		}

		/// <summary>
		/// Matches the grid's display labels. Editing DBMS clears all five manual flags; editing
		/// one of the five dependent rows sets only its own flag.
		/// </summary>
		private void UpdatePropertyChanged(PropertyValueChangedEventArgs e) 
		{
			//When DBMS property was changed, the Manually Changed flag of dependent properties must be restarted

			if (e.ChangedItem.Label.Equals("DBMS"))
			{
				this.connInfo.PortManuallyChanged = false;
				this.connInfo.JDBCDriverManuallyChanged = false;

				this.connInfo.ODBCDatasourceManuallyChanged = false;
				this.connInfo.ODBCDriverManuallyChanged = false;
				this.connInfo.ODBCMechanismManuallyChanged = false;
			}

			if (e.ChangedItem.Label.Equals("Server port"))
				this.connInfo.PortManuallyChanged = true;

			if (e.ChangedItem.Label.Equals("JDBC Driver"))
				this.connInfo.JDBCDriverManuallyChanged = true;

			if (e.ChangedItem.Label.Equals("ODBC Datasource"))
				this.connInfo.ODBCDatasourceManuallyChanged = true;

			if (e.ChangedItem.Label.Equals("ODBC Driver"))
				this.connInfo.ODBCDriverManuallyChanged = true;

			if (e.ChangedItem.Label.Equals("ODBC Mechanism"))
				this.connInfo.ODBCMechanismManuallyChanged = true;
		}

		/// <summary>
		/// An empty or blank port passes. Otherwise int.Parse must succeed: " 1521 " and "-5" pass,
		/// while "15a" or "99999999999" report "Port must be numeric" and return false.
		/// </summary>
		private Boolean CheckPortValue()
		{
			Object port = this.connInfo.Properties.GetProperty("Port").Value;

			if (port.ToString().Trim().Equals(""))
				return true;
			else
			{
				try
				{
					int.Parse(port.ToString());
				}
				catch
				{
					DVGSystemClass.Instance.HandleError("Port must be numeric");
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// An empty metadata path skips its directory check, but the connection file's directory
		/// must always exist. For "C:\out\m.xml", C:\out must exist; a bare name such as "m.xml"
		/// has an empty directory, which Directory.Exists rejects.
		/// </summary>
		private Boolean CheckProperties() 
		{
			if (!this.CheckPortValue())
				return false;


			String metadataPath = this.connInfo.Properties.GetProperty("MetadataPath").Value.ToString();
			String connectionFile = this.connInfo.Properties.GetProperty("ConnectionSettingsFile").Value.ToString();
			
			String metadataDir = metadataPath.Trim().Equals("") ? "" : Path.GetDirectoryName(metadataPath);

			if (metadataPath.Trim().Equals("") || Directory.Exists(metadataDir))
			{
				String connectionDir = Path.GetDirectoryName(connectionFile);

				if (!Directory.Exists(connectionDir))
				{
					DVGSystemClass.Instance.HandleError("Connection file path doesn't exist");
					return false;
				}
			}
			else
			{
				DVGSystemClass.Instance.HandleError("Metadata path doesn't exist");
				return false;
			}

			return true;
		} 

		/// <summary>
		/// Any failure while loading is reported as "Invalid Connection File" instead of being
		/// thrown. The clear password is copied into the text box after the properties are rebuilt
		/// from the loaded object.
		/// </summary>
		public void LoadFromFile(String fileName) 
		{
			try
			{
				this.connInfo.LoadFromFile(fileName);
				this.connInfo.ObjectToProperties();

				this.passTxt.Text = this.connInfo.Properties.GetProperty("Password").PasswordValue;

				this.connInfo.RefreshProperties();
				this.connSettings.Refresh();
    		}
			catch (Exception ex)
			{
				DVGSystemClass.Instance.HandleError("Invalid Connection File", ex);
			}
		}

		/// <summary>
		/// Only the port is checked here, not the paths. The file is added to the recent
		/// connections before it is written.
		/// </summary>
		public void SaveToFile(String fileName) 
		{ 
			//Before saving connection data, the connection info object must be updated with the user changes
			//made in the window controls(PropertyGrid, Password Edit Box)
			
			if (this.CheckPortValue())
			{
				this.connInfo.Properties.GetProperty("Password").PasswordValue = this.passTxt.Text;
				this.connInfo.PropertiesToObject();

				DVGSystemClass.Instance.FilesManager.AddRecentConnection(fileName);

				this.connInfo.SaveToFile(fileName);
			}
		}

		/// <summary>
		/// Replaces the control's connection with the given one and ignores the password box.
		/// anyError starts as true, so a failed CheckProperties, which never clears it, makes the
		/// result false.
		/// </summary>
		public Boolean CreateMetadata(ConnectionInfo connInf) 
		{ 
			this.connInfo=connInf;
			this.anyError=true;
			this.CreateMetadata(false);

			return !anyError;
		} 

		/// <summary>
		/// The outcome is reported only through MetadataCreated and AnyError.
		/// </summary>
		public void CreateMetadata() 
		{
			this.CreateMetadata(true);
		} 

		private void CreateMetadata(Boolean passwordFromGrid) 
		{
			//Before creating Metadata, the connection info object must be updated with the user changes
			//made in the window controls(PropertyGrid, Password Edit Box)

			if (this.CheckProperties())
			{
				this.anyError=false;

				if (passwordFromGrid)
				{
					this.connInfo.Properties.GetProperty("Password").PasswordValue = this.passTxt.Text;
					this.connInfo.PropertiesToObject();
				}

				// Read after PropertiesToObject, so with passwordFromGrid a path edited in the
				// grid is included.
				this.metadataPath = this.connInfo.MetadataPath;

				String connectionFile = this.connInfo.Properties.GetProperty("ConnectionSettingsFile").Value.ToString();

				// The settings are saved before connecting, so the file is kept even if the
				// connection fails.
				this.connInfo.SaveToFile(connectionFile);
				DVGSystemClass.Instance.FilesManager.AddRecentConnection(connectionFile);

				// An empty path falls back to a relative file name in the working directory, and
				// it is stored back into the connection.
				if (this.metadataPath.Trim().Equals(""))
				{
					this.metadataPath = @"DBRETMetadata.xml";
					this.connInfo.MetadataPath = this.metadataPath;
				}

				try
				{
					// Deleting first means a failed run leaves no earlier metadata file at this
					// path.
					if (File.Exists(this.metadataPath))
						File.Delete(this.metadataPath);

					DVGSystemClass.Instance.StartListeners();
					DVGSystemClass.Instance.NotifyProcessNoProgress(Config.Util.Resources.Messages.Get("msgopconn"));

					this.conn = new DBConnection(this.connInfo);
					this.conn.Connect();
					
					try
					{
						DVGSystemClass.Instance.NotifyProcessNoProgress(Config.Util.Resources.Messages.Get("msgrddbinf"));

						this.dataSet = this.conn.GetDBInformation();
					}
					finally
					{
						if (!this.connInfo.ConnectionType.Equals("JDBC"))
							DVGSystemClass.Instance.NotifyProcessNoProgress(Config.Util.Resources.Messages.Get("msgclconn"));

						this.conn.Disconnect();

						DVGSystemClass.Instance.StopListeners();
					}

					// Errors reported through HandleError while reading suppress the write.
					if (!this.anyError)
					{
						MetadataWriter mdataWriter = new MetadataWriter(this.dataSet, this.connInfo);
						mdataWriter.WriteMetadata(this.metadataPath);
					}

					// Checked again so that an error reported through HandleError during the write
					// suppresses the event.
					if (!this.anyError)
						this.DoMetadataCreated();
				}
				catch (InvalidConnectionTypeException ex)
				{
					this.anyError=true;
					MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				catch (InvalidConnectionDBMSException ex)
				{
					this.anyError=true;
					MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		} 

		public DataSet GetDataSet() 
		{ 
			return this.dataSet; 
		}

		/// <summary>
		/// Returns early while the grid has no active control. The password box is attached only
		/// while the Password row is selected.
		/// </summary>
		private void connSettings_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
		{
			Control control=connSettings.ActiveControl;
			if (control == null)
				return;

			if (e.NewSelection.Label.Equals("Password"))
			{
				control.Controls[1].Controls.Add(this.passTxt);
			}
			else
			{
				control.Controls[1].Controls.Remove(this.passTxt);
			}
		}

		/// <summary>
		/// The grid value gets one '*' per character, so "abc" becomes "***"; the real value stays
		/// in PasswordValue.
		/// </summary>
		private void passTxt_Leave(object sender, EventArgs e)
		{
			//Save the clear password
			this.connInfo.Properties.GetProperty("Password").PasswordValue = this.passTxt.Text;

			//Create the password with '*'
			String str = this.passTxt.Text;
			String password = "";

			for (int i=0; i<str.Length; i++)
				password = password + "*";

			this.connInfo.Properties.GetProperty("Password").Value =  password;
		}

		private void passTxt_MouseHover(object sender, EventArgs e)
		{
			// Hovering gives the box the focus, so typing goes to the password.
			this.passTxt.Select();
		}

		/// <summary>
		/// Stopping and then starting resets the listeners before the process is named.
		/// </summary>
		public void StartActivity() 
		{ 
			DVGSystemClass.Instance.StopListeners();
			DVGSystemClass.Instance.StartListeners();
			DVGSystemClass.Instance.NotifyProcessName("Writing Metadata"); 
		} 

		public void UpdateObjectsQuantity(int objsQty) 
		{ 
			DVGSystemClass.Instance.NotifyObjectsQuantity(objsQty);
		} 

		public void NotifyAboutObject(String message) 
		{ 
			DVGSystemClass.Instance.NotifyListenersAboutObject(message); 
		}

		public void StopActivity() 
		{ 
			DVGSystemClass.Instance.StopListeners();
		} 

		/// <summary>
		/// Both HandleError overloads set anyError before forwarding the error, which is how
		/// CreateMetadata learns that an error occurred.
		/// </summary>
		public void HandleError(String errorMessage, Exception innerException) 
		{ 
			this.anyError=true;
			DVGSystemClass.Instance.HandleError(errorMessage, innerException); 
		}

		void IDBListener.HandleError(String errorMessage) 
		{
			this.anyError=true;
			DVGSystemClass.Instance.HandleError(errorMessage);
		}

		/// <summary>
		/// Only Tab is handled; Shift chooses the direction and other keys pass through.
		/// </summary>
		private void MetadataCreator_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode==System.Windows.Forms.Keys.Tab)
				if(!e.Shift)
					this.SetFocusNextProperty();
				else
					this.SetFocusPreviousProperty();
		}

		/// <summary>
		/// Items are matched by Label, so with duplicate labels the first match wins. After the
		/// last item it wraps to index 0. Focus then moves to the control after the grid view's
		/// first child, and the password box is selected when the Password row is reached.
		/// </summary>
		private void SetFocusNextProperty() 
		{ 
			GridItem gi;

			IEnumerator gi_e = this.allGridItems.GetEnumerator();

			while (gi_e.MoveNext())
			{
				gi = (GridItem)gi_e.Current;

				if (gi.Label.Equals(this.connSettings.SelectedGridItem.Label))
				{
					if (gi_e.MoveNext())
					{
						gi = (GridItem)gi_e.Current;
						gi.Select();
					}
					else
					{
						this.allGridItems[0].Select();
					}

					this.GetNextControl(connSettings.ActiveControl.Controls[0], true).Focus();

					if (this.connSettings.SelectedGridItem.Label.Equals("Password"))
						this.passTxt.Select();
					break;
				}
			}
		} 

		/// <summary>
		/// The same as SetFocusNextProperty in reverse; with 5 items, index 0 wraps to index 4.
		/// </summary>
		private void SetFocusPreviousProperty() 
		{ 
			GridItem gi;

			int size = this.allGridItems.Count;

			for (int i=0; i<size; i++)
			{
				gi = this.allGridItems[i];

				if (gi.Label.Equals(this.connSettings.SelectedGridItem.Label))
				{
					if (i==0)
						gi = this.allGridItems[size-1];
					else
						gi = this.allGridItems[i-1];

					gi.Select();

					this.GetNextControl(connSettings.ActiveControl.Controls[0], true).Focus();

					if (this.connSettings.SelectedGridItem.Label.Equals("Password"))
						this.passTxt.Select();
					break;
				}
			}
		} 
	}
}
