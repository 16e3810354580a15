/*
 * A WinForms user control that edits a ConnectionInfo through fixed fields (system, connection
 * type, server, database, user name, password, trusted connection) and embedded ODBC and JDBC
 * sub-controls. Setting ConnectionInformation fills the fields from the object's properties. The
 * event handlers write the fields back through ControlsToConnectionInfo, which pushes them into
 * the object and recomputes the properties. They then re-read each property's Visible flag to
 * enable fields, resize the panel and pick which sub-control to show. connInfo must be assigned
 * before any handler fires, since every handler reads it.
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
	/// Summary description for DBConnectionControl.
	/// </summary>
	public class DBConnectionControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox controlsGroup;
        private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel controlsPanel;
		private System.Windows.Forms.Panel topPanel;
		private BrowseableEdit connectionType;
		private System.Windows.Forms.Panel bottomPanel;
		private BrowseableEdit server;
		private BrowseableEdit database;
		private BrowseableEdit password;
		private BrowseableEdit username;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor trustedConnection;
		private System.Windows.Forms.Panel fillPanel;
		private JDBCControls jdbcControls;
		private ODBCControls odbcControls;
        private Infragistics.Win.Misc.UltraButton loadButton;
		private System.Windows.Forms.OpenFileDialog openFileDlg;
        private BrowseableEdit dbms;
		private ConnectionInfo connInfo;
		/// <summary>
		/// True only while InitWindowControls fills the fields, so the TextChanged and
		/// CheckedChanged handlers do not write half-filled values back into connInfo.
		/// </summary>
		private bool initializingControls;
		/// <summary>
		/// SetOdbcJdbcSettings runs on many events; this flag makes its Studio-only height
		/// reduction of controlsGroup happen once per instance.
		/// </summary>
		private bool groupShrunk;

		/// <summary>
		/// Base panel height; the ODBC and JDBC sizes below add the sub-control's height, and the
		/// +64 variants leave room for the extra Informix or custom JDBC URL rows.
		/// </summary>
		static private int CTRL_HEIGHT = 230;
		static private Size ADONET_SIZE = new Size(360,CTRL_HEIGHT);

		static private Size ODBC_SIZE = new Size(360, CTRL_HEIGHT + ODBCControls.CTRL_SIZE);
		static private Size ODBC_SIZE_INFORMIX = new Size(360, CTRL_HEIGHT + ODBCControls.CTRL_SIZE + 64);

		static private Size JDBC_SIZE = new Size(360, CTRL_HEIGHT + JDBCControls.JDBC_SIZE.Height);
		static private Size JDBC_SIZE_CUSTOM = new Size(360, CTRL_HEIGHT + JDBCControls.JDBC_SIZE.Height + 64);

		public DBConnectionControl()
		{
			InitializeComponent();
			// Handlers are attached after InitializeComponent because the fields they subscribe to
			// exist only from then on.
			AddEventsHandlers();
            // Both sub-controls start hidden until SetOdbcJdbcSettings picks one from the
            // ConnectionType value.
            odbcControls.Visible = false;
            jdbcControls.Visible = false;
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
			this.fillPanel = new System.Windows.Forms.Panel();
			this.jdbcControls = new Jalnora.ReverseEngineering.Controls.JDBCControls();
			this.odbcControls = new Jalnora.ReverseEngineering.Controls.ODBCControls();
			this.bottomPanel = new System.Windows.Forms.Panel();
			this.server = new Jalnora.ReverseEngineering.Controls.BrowseableEdit();
			this.database = new Jalnora.ReverseEngineering.Controls.BrowseableEdit();
			this.password = new Jalnora.ReverseEngineering.Controls.BrowseableEdit();
			this.username = new Jalnora.ReverseEngineering.Controls.BrowseableEdit();
			this.trustedConnection = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.topPanel = new System.Windows.Forms.Panel();
			this.dbms = new Jalnora.ReverseEngineering.Controls.BrowseableEdit();
            this.connectionType = new Jalnora.ReverseEngineering.Controls.BrowseableEdit();
			this.openFileDlg = new System.Windows.Forms.OpenFileDialog();
			this.controlsGroup.SuspendLayout();
			this.controlsPanel.SuspendLayout();
			this.fillPanel.SuspendLayout();
			this.bottomPanel.SuspendLayout();
			this.topPanel.SuspendLayout();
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
			this.loadButton.TabIndex = 14;
			this.loadButton.Text = "From fi&le";
			this.loadButton.Click += new System.EventHandler(this.loadButton_Click);
			// 
			// controlsPanel
			// 
			this.controlsPanel.Controls.Add(this.fillPanel);
			this.controlsPanel.Controls.Add(this.bottomPanel);
			this.controlsPanel.Controls.Add(this.topPanel);
			this.controlsPanel.Location = new System.Drawing.Point(128, 16);
			this.controlsPanel.Name = "controlsPanel";
			this.controlsPanel.Size = new System.Drawing.Size(344, 232);
			this.controlsPanel.TabIndex = 1;
			// 
			// fillPanel
			// 
			this.fillPanel.Controls.Add(this.jdbcControls);
			this.fillPanel.Controls.Add(this.odbcControls);
			this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fillPanel.Location = new System.Drawing.Point(0, 72);
			this.fillPanel.Name = "fillPanel";
			this.fillPanel.Size = new System.Drawing.Size(344, 8);
			this.fillPanel.TabIndex = 1;
			// 
			// jdbcControls
			// 
			this.jdbcControls.BackColor = System.Drawing.SystemColors.Control;
			this.jdbcControls.ConnectionInformation = null;
			this.jdbcControls.Location = new System.Drawing.Point(8, 0);
			this.jdbcControls.Name = "jdbcControls";
			this.jdbcControls.Size = new System.Drawing.Size(328, 88);
			this.jdbcControls.TabIndex = 2;
			// 
			// odbcControls
			// 
			this.odbcControls.ConnectionInformation = null;
			this.odbcControls.Location = new System.Drawing.Point(8, 0);
			this.odbcControls.Name = "odbcControls";
			this.odbcControls.Size = new System.Drawing.Size(328, 120);
			this.odbcControls.TabIndex = 2;
			// 
			// bottomPanel
			// 
			this.bottomPanel.Controls.Add(this.server);
			this.bottomPanel.Controls.Add(this.database);
			this.bottomPanel.Controls.Add(this.password);
			this.bottomPanel.Controls.Add(this.username);
			this.bottomPanel.Controls.Add(this.trustedConnection);
			this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bottomPanel.Location = new System.Drawing.Point(0, 80);
			this.bottomPanel.Name = "bottomPanel";
			this.bottomPanel.Size = new System.Drawing.Size(344, 152);
			this.bottomPanel.TabIndex = 2;
			// 
			// server
			// 
			this.server.BrowseType = Jalnora.ReverseEngineering.Config.BrowseTypes.None;
			this.server.ButtonVisible = false;
			this.server.ConcatenatePaths = false;
			this.server.ControlType = Jalnora.ReverseEngineering.Config.ControlTypes.ComboBox;
			this.server.DialogTitle = "";
			this.server.Editable = true;
			this.server.Filter = "";
			this.server.LabelText = "&Server:";
			this.server.Location = new System.Drawing.Point(8, 0);
			this.server.Name = "server";
			this.server.NumericInput = false;
			this.server.PasswordChar = '\0';
			this.server.Size = new System.Drawing.Size(328, 24);
			this.server.TabIndex = 8;
            // 
            // database
            // 
            this.database.BrowseType = Jalnora.ReverseEngineering.Config.BrowseTypes.None;
			this.database.ButtonVisible = true;
			this.database.ConcatenatePaths = false;
			this.database.ControlType = Jalnora.ReverseEngineering.Config.ControlTypes.ComboBox;
			this.database.DialogTitle = "Select an mdb file";
			this.database.Editable = true;
			this.database.Filter = "mdb file (*.mdb)|*.mdb";
			this.database.LabelText = "&Database:";
			this.database.Location = new System.Drawing.Point(8, 128);
			this.database.Name = "database";
			this.database.NumericInput = false;
			this.database.PasswordChar = '\0';
			this.database.Size = new System.Drawing.Size(328, 24);
			this.database.TabIndex = 12;
			// 
			// password
			// 
			this.password.BrowseType = Jalnora.ReverseEngineering.Config.BrowseTypes.None;
			this.password.ButtonVisible = false;
			this.password.ConcatenatePaths = false;
			this.password.ControlType = Jalnora.ReverseEngineering.Config.ControlTypes.Text;
			this.password.DialogTitle = "";
			this.password.Editable = true;
			this.password.Filter = "";
			this.password.LabelText = "Pass&word:";
			this.password.Location = new System.Drawing.Point(8, 96);
			this.password.Name = "password";
			this.password.NumericInput = false;
			this.password.PasswordChar = '*';
			this.password.Size = new System.Drawing.Size(256, 24);
			this.password.TabIndex = 11;
			// 
			// username
			// 
			this.username.BrowseType = Jalnora.ReverseEngineering.Config.BrowseTypes.None;
			this.username.ButtonVisible = false;
			this.username.ConcatenatePaths = false;
			this.username.ControlType = Jalnora.ReverseEngineering.Config.ControlTypes.Text;
			this.username.DialogTitle = "";
			this.username.Editable = true;
			this.username.Filter = "";
			this.username.LabelText = "Use&r Name:";
			this.username.Location = new System.Drawing.Point(8, 64);
			this.username.Name = "username";
			this.username.NumericInput = false;
			this.username.PasswordChar = '\0';
			this.username.Size = new System.Drawing.Size(256, 24);
			this.username.TabIndex = 10;
			// 
			// trustedConnection
			// 
			this.trustedConnection.Location = new System.Drawing.Point(112, 32);
			this.trustedConnection.Name = "trustedConnection";
			this.trustedConnection.Size = new System.Drawing.Size(128, 20);
			this.trustedConnection.TabIndex = 9;
			this.trustedConnection.Text = "Trusted Connection?";
			// 
			// topPanel
			// 
			this.topPanel.Controls.Add(this.dbms);
			this.topPanel.Controls.Add(this.connectionType);
			this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.topPanel.Location = new System.Drawing.Point(0, 0);
			this.topPanel.Name = "topPanel";
			this.topPanel.Size = new System.Drawing.Size(344, 72);
			this.topPanel.TabIndex = 0;
			// 
			// dbms
			// 
			this.dbms.BrowseType = Jalnora.ReverseEngineering.Config.BrowseTypes.None;
			this.dbms.ButtonVisible = false;
			this.dbms.ConcatenatePaths = false;
			this.dbms.ControlType = Jalnora.ReverseEngineering.Config.ControlTypes.ComboBox;
			this.dbms.DialogTitle = "";
			this.dbms.Editable = false;
			this.dbms.Filter = "";
			this.dbms.LabelText = "S&ystem:";
			this.dbms.Location = new System.Drawing.Point(8, 8);
			this.dbms.Name = "dbms";
			this.dbms.NumericInput = false;
			this.dbms.PasswordChar = '\0';
			this.dbms.Size = new System.Drawing.Size(328, 24);
			this.dbms.TabIndex = 0;
			// 
            // connectionType
            // 
            this.connectionType.BrowseType = Jalnora.ReverseEngineering.Config.BrowseTypes.None;
            this.connectionType.ButtonVisible = false;
            this.connectionType.ConcatenatePaths = false;
            this.connectionType.ControlType = Jalnora.ReverseEngineering.Config.ControlTypes.ComboBox;
            this.connectionType.DialogTitle = "";
            this.connectionType.Editable = false;
            this.connectionType.Filter = "";
            this.connectionType.LabelText = "&Connection Type:";
            this.connectionType.Location = new System.Drawing.Point(8, 40);
            this.connectionType.Name = "connectionType";
            this.connectionType.NumericInput = false;
            this.connectionType.PasswordChar = '\0';
            this.connectionType.Size = new System.Drawing.Size(256, 24);
            this.connectionType.TabIndex = 1;
            // 
			// openFileDlg
			// 
			this.openFileDlg.Filter = "xml file (*.xml)|*.xml";
			this.openFileDlg.RestoreDirectory = true;
			this.openFileDlg.Title = "Select a connection file";
			// 
			// DBConnectionControl
			// 
			this.Controls.Add(this.controlsGroup);
			this.Name = "DBConnectionControl";
			this.Size = new System.Drawing.Size(616, 256);
			this.controlsGroup.ResumeLayout(false);
			this.controlsPanel.ResumeLayout(false);
			this.fillPanel.ResumeLayout(false);
			this.bottomPanel.ResumeLayout(false);
			this.topPanel.ResumeLayout(false);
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
				// A null value is stored but leaves the fields and sub-controls showing their
				// previous contents.
				connInfo = value;

				if (connInfo != null)
				{
					InitWindowControls();
					jdbcControls.ConnectionInformation = connInfo;
					odbcControls.ConnectionInformation = connInfo;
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

		private void AddEventsHandlers()
		{
			connectionType.TextChanged += new BrowseableEdit.TextChangedEventHandler(connectionType_TextChanged);
			dbms.TextChanged += new BrowseableEdit.TextChangedEventHandler(dbms_TextChanged);
			trustedConnection.CheckedChanged += new System.EventHandler(trustedConnection_CheckedChanged);
			database.Enter += new System.EventHandler(database_Enter);
			odbcControls.MechanismChanged += new ODBCControls.MechanismChangedEventHandler(odbcControls_MechanismChanged);
			jdbcControls.DriverChanged += new JDBCControls.DriverChangedEventHandler(jdbcControls_DriverChanged);
            server.Enter += new System.EventHandler(server_Enter);
		}

		/// <summary>
		/// Order matters: SetConnectionDBMSs defaults the system to "SQL Server", then
		/// ConnectionInfoToControls overwrites it with the stored value, and SetConnectionTypes
		/// resets the type to its first list entry. The finally block clears the flag even if a
		/// step throws.
		/// </summary>
		private void InitWindowControls()
		{
			initializingControls = true;
			try
			{
				SetConnectionDBMSs();
			    ConnectionInfoToControls();
				SetConnectionTypes();
				// Re-applies the stored type, because SetConnectionTypes just replaced the text
				// with the first list entry.
				connectionType.Text = connInfo.Properties.GetProperty("ConnectionType").Value.ToString();
			}
			finally
			{
				initializingControls = false;
			}
			SetOdbcJdbcSettings();
			UpdateControlsVisibility();
		}

		private void SetConnectionDBMSs()
		{
			dbms.ClearItems();
			// The cast throws InvalidCastException if the converter is some other type. A null
			// converter leaves the list empty and the text unchanged.
			CustomStringConverter dbmsConverter = (CustomStringConverter)
				connInfo.Properties.GetProperty("ConnectionDBMS").Converter;
			if (dbmsConverter!=null)
			{
				foreach (string val in dbmsConverter.GetValuesArray())
				{
					dbms.AddItem(val);
				}
				dbms.Text = "SQL Server";
			}
		}

		private void SetConnectionTypes()
		{
			connectionType.ClearItems();
			CustomStringConverter connTypeConverter = (CustomStringConverter) 
				connInfo.Properties.GetProperty("ConnectionType").Converter;
			if (connTypeConverter != null)
			{
				// first holds the first non-empty value; empty entries are still added but never
				// become the default. For example, values "", "ODBC" give text "ODBC", and
				// all-empty values give "".
				string first = "";
				foreach (string val in connTypeConverter.GetValuesArray())
				{
					if (first.Equals(""))
					{
						first = val;
					}
					connectionType.AddItem(val);
				}
				connectionType.Text = first;
			}
		}

        /// <summary>
        /// Same pattern as SetConnectionTypes, applied to the Server property's value list.
        /// </summary>
        private void SetConnectionServers()
        {
            server.ClearItems();
            CustomStringConverter serversConverter = (CustomStringConverter)
                connInfo.Properties.GetProperty("Server").Converter;
            if (serversConverter != null)
            {
                string first = "";
                foreach (string val in serversConverter.GetValuesArray())
                {
                    if (first.Equals(""))
                    {
                        first = val;
                    }
                    server.AddItem(val);
                }
                server.Text = first;
            }
        }

		/// <summary>
		/// Same pattern again, applied to the Database property's value list.
		/// </summary>
		private void SetConnectionDatabases()
		{
			database.ClearItems();
			CustomStringConverter dbConverter = (CustomStringConverter) 
				connInfo.Properties.GetProperty("Database").Converter;
			if (dbConverter != null)
			{
				string first = "";
				foreach (string val in dbConverter.GetValuesArray())
				{
					if (first.Equals(""))
					{
						first = val;
					}
					database.AddItem(val);
				}
				database.Text = first;
			}
		}

		/// <summary>
		/// Reads the property values, not the field text, so callers write the fields into connInfo
		/// first. Any type other than "ODBC" or "JDBC" is laid out as ADO.NET, with both
		/// sub-controls hidden.
		/// </summary>
		private void SetOdbcJdbcSettings()
		{
			string type = connInfo.Properties.GetProperty("ConnectionType").Value.ToString();
			string dbmsVal = connInfo.Properties.GetProperty("ConnectionDBMS").Value.ToString();
			if (type.Equals("ODBC"))
			{
				if (dbmsVal.Equals("Informix"))
				{
					controlsPanel.Size = ODBC_SIZE_INFORMIX;
				}
				else
				{
					controlsPanel.Size = ODBC_SIZE;
				}
				odbcControls.Visible = true;
				jdbcControls.Visible = false;
			}
			else if (type.Equals("JDBC"))
			{
				// The taller JDBC layout is used only when the JDBCURL property is visible.
				if (!connInfo.Properties.GetProperty("JDBCURL").Visible)
				{
					controlsPanel.Size = JDBC_SIZE;
				}
				else
				{
					controlsPanel.Size = JDBC_SIZE_CUSTOM;
				}
				odbcControls.Visible = false;
				jdbcControls.Visible = true;
			}
			else
			{
				controlsPanel.Size = ADONET_SIZE;
				odbcControls.Visible = false;
				jdbcControls.Visible = false;
			}


            // Shrinks the group by 100 once, on the first call.
            if (DVGSystemClass.Product == DVGSystemClass.Products.Studio && !groupShrunk)
            {
                controlsGroup.Size = new Size(controlsGroup.Size.Width, controlsGroup.Size.Height - 100);
                groupShrunk = true;
            }
		}

		/// <summary>
		/// ObjectToProperties and RefreshProperties run first so the values and Visible flags read
		/// below match the object. TrustedConnection goes through bool.Parse, so its value must
		/// read as True or False, or a FormatException is thrown.
		/// </summary>
		public void ConnectionInfoToControls()
		{
			connInfo.ObjectToProperties();
			connInfo.RefreshProperties();

			// Setting dbms.Text fires dbms_TextChanged, which clears the database field; the
			// database text is therefore assigned last.
			dbms.Text = connInfo.Properties.GetProperty("ConnectionDBMS").Value.ToString();
			connectionType.Text = connInfo.Properties.GetProperty("ConnectionType").Value.ToString();
			bool trusted = bool.Parse(connInfo.Properties.GetProperty("TrustedConnection").Value.ToString());

			trustedConnection.Checked = trusted;
			username.Text = connInfo.Properties.GetProperty("Username").Value.ToString();
			password.Text = connInfo.Properties.GetProperty("Password").PasswordValue.ToString();

			// The server and database lists are rebuilt only for file-loaded info. The stored
			// values assigned next then override the first list entry those methods select.
			if (connInfo.LoadedFromFile)
			{
				SetConnectionServers();
				SetConnectionDatabases();
			}

			server.Text = connInfo.Properties.GetProperty("Server").Value.ToString();
			database.Text = connInfo.Properties.GetProperty("Database").Value.ToString();
		}

		/// <summary>
		/// Passing true also flushes the ODBC and JDBC sub-controls into the same ConnectionInfo.
		/// </summary>
		public void ControlsToConnectionInfo(bool updateInnerControls)
		{
			ControlsToConnectionInfo();
			if (updateInnerControls)
			{
				odbcControls.ControlsToConnectionInfo();
				jdbcControls.ControlsToConnectionInfo();
			}
		}

		private void ControlsToConnectionInfo()
		{
			connInfo.Properties.GetProperty("ConnectionType").Value = connectionType.Text;
			connInfo.Properties.GetProperty("ConnectionDBMS").Value = dbms.Text;
			// bool.ToString yields "True" or "False", which bool.Parse in ConnectionInfoToControls
			// reads back.
			connInfo.Properties.GetProperty("TrustedConnection").Value = trustedConnection.Checked.ToString();
			connInfo.Properties.GetProperty("Username").Value = username.Text;
			connInfo.Properties.GetProperty("Password").Value = password.Text;
			connInfo.Properties.GetProperty("Password").PasswordValue = password.Text;
			connInfo.Properties.GetProperty("Server").Value = server.Text;
			connInfo.Properties.GetProperty("Database").Value = database.Text;

			// PropertiesToObject and RefreshProperties recompute the properties, so callers can
			// read fresh Visible flags right after this returns.
			connInfo.PropertiesToObject();
			connInfo.RefreshProperties();
		}

		private void trustedConnection_CheckedChanged(object sender, System.EventArgs e)
		{
			if (initializingControls)
			{
				return;
			}
			ControlsToConnectionInfo();

			// Toggling a trusted connection can hide the credential properties; their fields
			// follow each property's Visible flag.
			username.Enabled = connInfo.Properties.GetProperty("Username").Visible;
			password.Enabled = connInfo.Properties.GetProperty("Password").Visible;
		}

		/// <summary>
		/// Sub-controls are flushed only when one is shown, so the database list is built from the
		/// current settings. The user's typed text is restored afterwards because
		/// SetConnectionDatabases replaces it with the first list entry.
		/// </summary>
		private void database_Enter(object sender, System.EventArgs e)
		{
			ControlsToConnectionInfo();
			if (jdbcControls.Visible || odbcControls.Visible)
			{
				odbcControls.ControlsToConnectionInfo();
				jdbcControls.ControlsToConnectionInfo();
			}
			string typedDatabase = database.Text;
			SetConnectionDatabases();
			if (typedDatabase != null && typedDatabase.Length > 0)
			{
				database.Text = typedDatabase;
			}
		}

		private void dbms_TextChanged(object sender, System.EventArgs e)
		{
			// During initialization or a file load the cascade is skipped so the loaded values
			// stay. The database text is still cleared in every case.
			if (!connInfo.LoadedFromFile && !initializingControls)
			{
				ControlsToConnectionInfo();
				SetConnectionTypes();
				UpdateControlsVisibility();
			}
			database.Text = "";
		}

		/// <summary>
		/// A type change cascades: write back, switch and resize the panels, reload servers, and
		/// refresh the Informix and JDBC driver sub-controls.
		/// </summary>
		private void connectionType_TextChanged(object sender, System.EventArgs e)
		{
			if (!connInfo.LoadedFromFile && !initializingControls)
			{
				ControlsToConnectionInfo();
				SetOdbcJdbcSettings();
                SetConnectionServers();
				odbcControls.RefreshInformixControls();
				jdbcControls.RefreshJDBCDrivers();
			}
		}

		/// <summary>
		/// A mechanism change can alter which properties apply, so the panel is resized and Server
		/// and Database are enabled from their Visible flags.
		/// </summary>
		private void odbcControls_MechanismChanged(object sender, EventArgs e)
		{
			ControlsToConnectionInfo();
			SetOdbcJdbcSettings();
			server.Enabled = connInfo.Properties.GetProperty("Server").Visible;
			database.Enabled = connInfo.Properties.GetProperty("Database").Visible;
		}

		/// <summary>
		/// Handled like an ODBC mechanism change, after the JDBC driver selection changes.
		/// </summary>
		private void jdbcControls_DriverChanged(object sender, EventArgs e)
		{
			ControlsToConnectionInfo();
			SetOdbcJdbcSettings();
			server.Enabled = connInfo.Properties.GetProperty("Server").Visible;
			database.Enabled = connInfo.Properties.GetProperty("Database").Visible;
		}

		private void loadButton_Click(object sender, System.EventArgs e)
		{
			if (openFileDlg.ShowDialog() == DialogResult.OK)
			{
				LoadFromFile(openFileDlg.FileName);
			}
		}

		/// <summary>
		/// The TextChanged handlers skip their cascade while LoadedFromFile is true. Clearing it on
		/// the last line lets later user edits cascade again.
		/// </summary>
		public void LoadFromFile(string fileName)
		{
			connInfo.LoadFromFileSafe(fileName);
			ConnectionInfoToControls();
			SetConnectionTypes();
			// Re-applies the loaded type after SetConnectionTypes reset it to the first entry.
			connectionType.Text = connInfo.Properties.GetProperty("ConnectionType").Value.ToString();
			server.Enabled = connInfo.Properties.GetProperty("Server").Visible;
			SetOdbcJdbcSettings();
			// The sub-controls are reassigned and refilled so they show the loaded values.
			odbcControls.ConnectionInformation = connInfo;
			jdbcControls.ConnectionInformation = connInfo;
			odbcControls.ConnectionInfoToControls();
			jdbcControls.ConnectionInfoToControls();
			UpdateControlsVisibility();
			connInfo.LoadedFromFile = false;
		}

		private void UpdateControlsVisibility()
		{
			// The browse button, set up for .mdb files, is shown only when the system is "Access".
			database.ButtonVisible = dbms.Text.Equals("Access");
            if (DVGSystemClass.Product == DVGSystemClass.Products.Studio)
            {
                // Studio hides the connection type field outright; other products only disable it.
                connectionType.Visible = connInfo.Properties.GetProperty("ConnectionType").Visible;
            }
            else
            {
                connectionType.Enabled = connInfo.Properties.GetProperty("ConnectionType").Visible;
            }
			username.Enabled = connInfo.Properties.GetProperty("Username").Visible;
			password.Enabled = connInfo.Properties.GetProperty("Password").Visible;
			server.Enabled = connInfo.Properties.GetProperty("Server").Visible;
			database.Enabled = connInfo.Properties.GetProperty("Database").Visible;
		}

        /// <summary>
        /// Unlike database_Enter, the fields are not written back first; only the properties are
        /// refreshed before the server list is rebuilt. Typed text is kept as long as it is
        /// non-empty.
        /// </summary>
        private void server_Enter(object sender, EventArgs e)
        {
            connInfo.RefreshProperties();
            string typedServer = server.Text;
            SetConnectionServers();
            if (typedServer != null && typedServer.Length > 0)
            {
                server.Text = typedServer;
            }
        }
	}
}
