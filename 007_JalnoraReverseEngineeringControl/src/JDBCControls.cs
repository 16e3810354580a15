/*
 * A user control for editing the JDBC part of a ConnectionInfo: driver, driver class, URL, port
 * and classpath. Assigning ConnectionInformation fills the driver combo from the JDBCDriver
 * property's converter values, unless the connection was loaded from a file.
 * ConnectionInfoToControls and ControlsToConnectionInfo copy values between the connection's
 * property set and the edit boxes. A driver change writes the boxes back into the connection,
 * raises DriverChanged, and then shows or hides the class and URL boxes and resizes the control to
 * fit.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Jalnora.ReverseEngineering.Data;
using Jalnora.ReverseEngineering.Config;
using Jalnora.ReverseEngineering.Config.Properties;

namespace Jalnora.ReverseEngineering.Controls
{
	public class JDBCControls : System.Windows.Forms.UserControl
	{
		public delegate void DriverChangedEventHandler(object sender, EventArgs e);

		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel topPanel;
		private System.Windows.Forms.Panel bottomPanel;
		private System.Windows.Forms.Panel fillPanel;
		private BrowseableEdit jdbcClasspath;
		private BrowseableEdit jdbcPort;
		private BrowseableEdit jdbcDriver;
		private BrowseableEdit driverClass;
		private BrowseableEdit jdbcUrl;

		private DriverChangedEventHandler driverChanged;
		private ConnectionInfo connInfo;
		/// <summary>
		/// True only while RefreshJDBCDrivers rebuilds the driver list, so a TextChanged raised
		/// during the rebuild doesn't copy half-filled boxes into the connection or raise
		/// DriverChanged.
		/// </summary>
		private bool refreshingDrivers = false;

		/// <summary>
		/// Static initializers run in textual order, so this must stay above the two sizes that use
		/// it. The default height is 88; the custom size adds 64, giving 152, for when the URL box
		/// is shown.
		/// </summary>
		public static int CTRL_SIZE = 88;
		public static Size JDBC_SIZE = new Size(328, CTRL_SIZE);
		public static Size JDBC_SIZE_CUSTOM = new Size(328, JDBCControls.CTRL_SIZE + 64);

		public JDBCControls()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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
			this.jdbcClasspath = new BrowseableEdit();
			this.jdbcPort = new BrowseableEdit();
			this.jdbcDriver = new BrowseableEdit();
			this.topPanel = new System.Windows.Forms.Panel();
			this.bottomPanel = new System.Windows.Forms.Panel();
			this.fillPanel = new System.Windows.Forms.Panel();
			this.jdbcUrl = new BrowseableEdit();
			this.driverClass = new BrowseableEdit();
			this.topPanel.SuspendLayout();
			this.bottomPanel.SuspendLayout();
			this.fillPanel.SuspendLayout();
			this.SuspendLayout();
            // 
            // jdbcClasspath
            // 
			this.jdbcClasspath.BrowseType = Jalnora.ReverseEngineering.Config.BrowseTypes.File;
			this.jdbcClasspath.ButtonVisible = true;
			this.jdbcClasspath.ConcatenatePaths = true;
			this.jdbcClasspath.ControlType = Jalnora.ReverseEngineering.Config.ControlTypes.TextBox;
			this.jdbcClasspath.DialogTitle = "";
			this.jdbcClasspath.Editable = true;
			this.jdbcClasspath.Filter = "";
			this.jdbcClasspath.LabelText = "Classpat&h:";
			this.jdbcClasspath.Location = new System.Drawing.Point(0, 32);
			this.jdbcClasspath.Name = "jdbcClasspath";
			this.jdbcClasspath.NumericInput = false;
			this.jdbcClasspath.PasswordChar = '\0';
			this.jdbcClasspath.Size = new System.Drawing.Size(328, 24);
			this.jdbcClasspath.TabIndex = 7;
            // 
            // jdbcPort
            // 
			this.jdbcPort.BrowseType = Jalnora.ReverseEngineering.Config.BrowseTypes.File;
			this.jdbcPort.ButtonVisible = false;
			this.jdbcPort.ConcatenatePaths = false;
			this.jdbcPort.ControlType = Jalnora.ReverseEngineering.Config.ControlTypes.TextBox;
			this.jdbcPort.DialogTitle = "";
			this.jdbcPort.Editable = true;
			this.jdbcPort.Filter = "";
			this.jdbcPort.LabelText = "&Port:";
			this.jdbcPort.Location = new System.Drawing.Point(0, 0);
			this.jdbcPort.Name = "jdbcPort";
			this.jdbcPort.NumericInput = true;
			this.jdbcPort.PasswordChar = '\0';
			this.jdbcPort.Size = new System.Drawing.Size(192, 24);
			this.jdbcPort.TabIndex = 6;
            // 
            // jdbcDriver
            // 
			this.jdbcDriver.BrowseType = Jalnora.ReverseEngineering.Config.BrowseTypes.File;
			this.jdbcDriver.ButtonVisible = false;
			this.jdbcDriver.ConcatenatePaths = false;
			this.jdbcDriver.ControlType = Jalnora.ReverseEngineering.Config.ControlTypes.ComboBox;
			this.jdbcDriver.DialogTitle = "";
			this.jdbcDriver.Editable = false;
			this.jdbcDriver.Filter = "";
			this.jdbcDriver.LabelText = "Dri&ver:";
			this.jdbcDriver.Location = new System.Drawing.Point(0, 0);
			this.jdbcDriver.Name = "jdbcDriver";
			this.jdbcDriver.NumericInput = false;
			this.jdbcDriver.PasswordChar = '\0';
			this.jdbcDriver.Size = new System.Drawing.Size(328, 24);
			this.jdbcDriver.TabIndex = 3;
			this.jdbcDriver.TextChanged += new Jalnora.ReverseEngineering.Controls.BrowseableEdit.TextChangedEventHandler(this.jdbcDriver_TextChanged);
            // 
            // topPanel
            // 
			this.topPanel.Controls.Add(this.jdbcDriver);
			this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.topPanel.Location = new System.Drawing.Point(0, 0);
			this.topPanel.Name = "topPanel";
			this.topPanel.Size = new System.Drawing.Size(328, 24);
			this.topPanel.TabIndex = 17;
            // 
            // bottomPanel
            // 
			this.bottomPanel.Controls.Add(this.jdbcClasspath);
			this.bottomPanel.Controls.Add(this.jdbcPort);
			this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bottomPanel.Location = new System.Drawing.Point(0, 32);
			this.bottomPanel.Name = "bottomPanel";
			this.bottomPanel.Size = new System.Drawing.Size(328, 56);
			this.bottomPanel.TabIndex = 18;
            // 
            // fillPanel
            // 
			this.fillPanel.Controls.Add(this.jdbcUrl);
			this.fillPanel.Controls.Add(this.driverClass);
			this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fillPanel.Location = new System.Drawing.Point(0, 24);
			this.fillPanel.Name = "fillPanel";
			this.fillPanel.Size = new System.Drawing.Size(328, 8);
			this.fillPanel.TabIndex = 0;
            // 
            // jdbcUrl
            // 
			this.jdbcUrl.BrowseType = Jalnora.ReverseEngineering.Config.BrowseTypes.File;
			this.jdbcUrl.ButtonVisible = false;
			this.jdbcUrl.ConcatenatePaths = false;
			this.jdbcUrl.ControlType = Jalnora.ReverseEngineering.Config.ControlTypes.TextBox;
			this.jdbcUrl.DialogTitle = "";
			this.jdbcUrl.Editable = true;
			this.jdbcUrl.Filter = "";
			this.jdbcUrl.LabelText = "JD&BC Url:";
			this.jdbcUrl.Location = new System.Drawing.Point(0, 40);
			this.jdbcUrl.Name = "jdbcUrl";
			this.jdbcUrl.NumericInput = false;
			this.jdbcUrl.PasswordChar = '\0';
			this.jdbcUrl.Size = new System.Drawing.Size(328, 24);
			this.jdbcUrl.TabIndex = 5;
            // 
            // driverClass
            // 
			this.driverClass.BrowseType = Jalnora.ReverseEngineering.Config.BrowseTypes.File;
			this.driverClass.ButtonVisible = false;
			this.driverClass.ConcatenatePaths = false;
			this.driverClass.ControlType = Jalnora.ReverseEngineering.Config.ControlTypes.TextBox;
			this.driverClass.DialogTitle = "";
			this.driverClass.Editable = true;
			this.driverClass.Filter = "";
			this.driverClass.LabelText = "Driv&er class:";
			this.driverClass.Location = new System.Drawing.Point(0, 8);
			this.driverClass.Name = "driverClass";
			this.driverClass.NumericInput = false;
			this.driverClass.PasswordChar = '\0';
			this.driverClass.Size = new System.Drawing.Size(328, 24);
			this.driverClass.TabIndex = 4;
            // 
            // JDBCControls
            // 
			this.Controls.Add(this.fillPanel);
			this.Controls.Add(this.bottomPanel);
			this.Controls.Add(this.topPanel);
			this.Name = "JDBCControls";
			this.Size = new System.Drawing.Size(328, 88);
			this.topPanel.ResumeLayout(false);
			this.bottomPanel.ResumeLayout(false);
			this.fillPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		public event DriverChangedEventHandler DriverChanged
		{
			add
			{
				this.driverChanged += value; 
			} 
			remove
			{
				this.driverChanged -= value; 
			} 
		} 

		private void DoDriverChanged()
		{
			if (this.driverChanged != null)
			{
				this.driverChanged(this, new EventArgs());
			}
		}

		public ConnectionInfo ConnectionInformation 
		{ 
			get 
			{ 
				return this.connInfo; 
			} 
			// A null value is stored but leaves the controls unchanged.
			set
			{
				this.connInfo = value;

				if (this.connInfo != null)
				{
					this.InitWindowControls();
				}
			}
		} 

		private void InitWindowControls() 
		{ 
			this.SetJDBCDrivers();
		}

		/// <summary>
		/// Refills the combo from the converter and selects its first non-empty value; values {"",
		/// "A", "B"} give text "A". An empty list, or one with only empty strings, leaves the text
		/// "". With a null converter the combo is left cleared.
		/// </summary>
		private void SetJDBCDrivers()
		{
			if (this.connInfo.LoadedFromFile)
				return;

			this.jdbcDriver.ClearItems();

			CustomStringConverter converter = (CustomStringConverter)this.connInfo.Properties.GetProperty("JDBCDriver").Converter;

			if (converter != null)
			{
				string str = "";

				foreach (string s in converter.GetValuesArray())
				{
					if (str.Equals(""))
						str = s;
                        
					this.jdbcDriver.AddItem(s);
				}

				this.jdbcDriver.Text = str;
			} 
		}

		/// <summary>
		/// Rebuilds the properties from the object first, so the boxes show the object's current
		/// state. The driver text is set last, so any write-back triggered from it reads boxes that
		/// already match.
		/// </summary>
		public void ConnectionInfoToControls()
		{
			this.connInfo.ObjectToProperties();
			this.connInfo.RefreshProperties();

			this.jdbcPort.Text = this.connInfo.Properties.GetProperty("Port").Value.ToString();
			this.jdbcClasspath.Text = this.connInfo.Properties.GetProperty("JavaClasspath").Value.ToString();
			this.driverClass.Text = this.connInfo.Properties.GetProperty("JDBCDriverClass").Value.ToString();
			this.jdbcUrl.Text = this.connInfo.Properties.GetProperty("JDBCURL").Value.ToString();
			this.jdbcDriver.Text = this.connInfo.Properties.GetProperty("JDBCDriver").Value.ToString();

			this.UpdateControlsVisibility();
		}

		/// <summary>
		/// All five values go into the property set before PropertiesToObject, which carries them
		/// into the object.
		/// </summary>
		public void ControlsToConnectionInfo()
		{
			this.connInfo.Properties.GetProperty("JDBCDriver").Value = this.jdbcDriver.Text;
			this.connInfo.Properties.GetProperty("Port").Value = this.jdbcPort.Text;
			this.connInfo.Properties.GetProperty("JavaClasspath").Value = this.jdbcClasspath.Text;
			this.connInfo.Properties.GetProperty("JDBCDriverClass").Value = this.driverClass.Text;
			this.connInfo.Properties.GetProperty("JDBCURL").Value = this.jdbcUrl.Text;

			this.connInfo.PropertiesToObject();
			this.connInfo.RefreshProperties();
		}

		/// <summary>
		/// The finally resets the flag even if the rebuild throws. The reload that follows replaces
		/// SetJDBCDrivers' first-value default with the stored JDBCDriver value.
		/// </summary>
		public void RefreshJDBCDrivers()
		{
			if (this.connInfo != null)
			{
				this.refreshingDrivers = true;
				try
				{
					this.SetJDBCDrivers();
				}
				finally
				{
					this.refreshingDrivers = false;
				}

				this.ConnectionInfoToControls();
				this.jdbcPort.Enabled = this.connInfo.Properties.GetProperty("Port").Visible;
			}
		}

		/// <summary>
		/// Visibility and size are updated even when write-back is skipped. The height is 152 when
		/// the URL box is visible, otherwise 88.
		/// </summary>
		private void jdbcDriver_TextChanged(object sender, EventArgs e)
		{
			if (!this.connInfo.LoadedFromFile && !this.refreshingDrivers)
			{
				this.ControlsToConnectionInfo();
				this.DoDriverChanged();
			}

			this.driverClass.Visible = this.connInfo.Properties.GetProperty("JDBCDriverClass").Visible;
			this.jdbcUrl.Visible = this.connInfo.Properties.GetProperty("JDBCURL").Visible;

			if (this.jdbcUrl.Visible)
				this.Size = JDBC_SIZE_CUSTOM;
			else
				this.Size = JDBC_SIZE;
		}

		/// <summary>
		/// The port box is disabled rather than hidden, and the control isn't resized here.
		/// </summary>
		private void UpdateControlsVisibility()
		{
			this.driverClass.Visible = this.connInfo.Properties.GetProperty("JDBCDriverClass").Visible;
			this.jdbcUrl.Visible = this.connInfo.Properties.GetProperty("JDBCURL").Visible;
			this.jdbcPort.Enabled = this.connInfo.Properties.GetProperty("Port").Visible;

		}
	}
}
