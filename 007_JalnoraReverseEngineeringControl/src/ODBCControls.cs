/*
 * Edits the ODBC connection settings of a ConnectionInfo through four BrowseableEdit fields: a
 * mechanism combo box, a driver or datasource combo box, and Informix host and service text boxes.
 * Assigning ConnectionInformation fills the mechanism list from the converter of the "Mechanism"
 * property. Changing the mechanism writes it into connInfo, refreshes its properties, refills the
 * second list and raises MechanismChanged. ConnectionInfoToControls and ControlsToConnectionInfo
 * copy values between the named properties and the fields; they use connInfo without a null check,
 * so ConnectionInformation must be set first. When connInfo.LoadedFromFile is true, list filling
 * and mechanism-change handling are skipped.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Jalnora.ReverseEngineering.Data;
using Jalnora.ReverseEngineering.Config;
using Jalnora.ReverseEngineering.Config.Properties;
using Jalnora.ReverseEngineering.Core;

namespace Jalnora.ReverseEngineering.Controls
{

	public class ODBCControls : System.Windows.Forms.UserControl
	{
		public delegate void MechanismChangedEventHandler(object sender, System.EventArgs e);
		private ConnectionInfo connInfo;
		static public int CTRL_SIZE = 58;

		private Jalnora.ReverseEngineering.Controls.BrowseableEdit driverDatasource;
		private Jalnora.ReverseEngineering.Controls.BrowseableEdit odbcMechanism;
		private Jalnora.ReverseEngineering.Controls.BrowseableEdit informixHost;
		private Jalnora.ReverseEngineering.Controls.BrowseableEdit informixService;
		/// <summary>
		/// Holds the handlers added through MechanismChanged; it is null while nobody is
		/// subscribed.
		/// </summary>
		private Jalnora.ReverseEngineering.Controls.ODBCControls.MechanismChangedEventHandler mechanismChanged;
		private System.ComponentModel.Container components = null;

		// ODBCControls c'tor
		public ODBCControls()
		{
			InitializeComponent();
		}

		// ODBCControls dispose method
		protected override void Dispose(bool disposing)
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.driverDatasource = new Jalnora.ReverseEngineering.Controls.BrowseableEdit();
			this.odbcMechanism = new Jalnora.ReverseEngineering.Controls.BrowseableEdit();
			this.informixHost = new Jalnora.ReverseEngineering.Controls.BrowseableEdit();
			this.informixService = new Jalnora.ReverseEngineering.Controls.BrowseableEdit();
			this.SuspendLayout();
			// 
			// driverDatasource
			// 			
			this.driverDatasource.BrowseType = Jalnora.ReverseEngineering.Config.BrowseTypes.NoBrowse;
			this.driverDatasource.ButtonVisible = false;
			this.driverDatasource.ConcatenatePaths = false;
			this.driverDatasource.ControlType = Jalnora.ReverseEngineering.Config.ControlTypes.ComboBox;
			this.driverDatasource.DialogTitle = "";
			this.driverDatasource.Editable = false;
			this.driverDatasource.Filter = "";
			this.driverDatasource.LabelText = "Dri&ver:";
			this.driverDatasource.Location = new System.Drawing.Point(0, 32);
			this.driverDatasource.Name = "driverDatasource";
			this.driverDatasource.NumericInput = false;
			this.driverDatasource.PasswordChar = '\0';
			this.driverDatasource.Size = new System.Drawing.Size(328, 24);
			this.driverDatasource.TabIndex = 4;

						
			// 
			// odbcMechanism
			// 
			this.odbcMechanism.BrowseType = Jalnora.ReverseEngineering.Config.BrowseTypes.NoBrowse;
			this.odbcMechanism.ButtonVisible = false;
			this.odbcMechanism.ConcatenatePaths = false;
			this.odbcMechanism.ControlType = Jalnora.ReverseEngineering.Config.ControlTypes.ComboBox;
			this.odbcMechanism.DialogTitle = "";
			this.odbcMechanism.Editable = false;
			this.odbcMechanism.Filter = "";
			this.odbcMechanism.LabelText = "&Mechanism:";
			this.odbcMechanism.Location = new System.Drawing.Point(0, 0);
			this.odbcMechanism.Name = "odbcMechanism";
			this.odbcMechanism.NumericInput = false;
			this.odbcMechanism.PasswordChar = '\0';
			this.odbcMechanism.Size = new System.Drawing.Size(328, 24);
			this.odbcMechanism.TabIndex = 3;
			this.odbcMechanism.TextChanged += new Jalnora.ReverseEngineering.Controls.BrowseableEdit.TextChangedEventHandler(this.odbcMechanism_TextChanged);
			// 
			// informixHost
			// 
			this.informixHost.BrowseType = Jalnora.ReverseEngineering.Config.BrowseTypes.NoBrowse;
			this.informixHost.ButtonVisible = false;
			this.informixHost.ConcatenatePaths = false;
			this.informixHost.ControlType = Jalnora.ReverseEngineering.Config.ControlTypes.TextBox;
			this.informixHost.DialogTitle = "";
			this.informixHost.Editable = true;
			this.informixHost.Filter = "";
			this.informixHost.LabelText = "&Host Name:";
			this.informixHost.Location = new System.Drawing.Point(0, 64);
			this.informixHost.Name = "informixHost";
			this.informixHost.NumericInput = false;
			this.informixHost.PasswordChar = '\0';
			this.informixHost.Size = new System.Drawing.Size(264, 24);
			this.informixHost.TabIndex = 5;
			// 
			// informixService
			// 
			this.informixService.BrowseType = Jalnora.ReverseEngineering.Config.BrowseTypes.NoBrowse;
			this.informixService.ButtonVisible = false;
			this.informixService.ConcatenatePaths = false;
			this.informixService.ControlType = Jalnora.ReverseEngineering.Config.ControlTypes.TextBox;
			this.informixService.DialogTitle = "";
			this.informixService.Editable = true;
			this.informixService.Filter = "";
			this.informixService.LabelText = "Serv&ice Name:";
			this.informixService.Location = new System.Drawing.Point(0, 96);
			this.informixService.Name = "informixService";
			this.informixService.NumericInput = false;
			this.informixService.PasswordChar = '\0';
			this.informixService.Size = new System.Drawing.Size(264, 24);
			this.informixService.TabIndex = 6;
			// 
			// ODBCControls
			// 			
			
			this.Controls.Add(this.informixService);
			this.Controls.Add(this.informixHost);
			this.Controls.Add(this.driverDatasource);
			this.Controls.Add(this.odbcMechanism);
			this.Name = "ODBCControls";
			this.Size = new System.Drawing.Size(328, 128);
			this.ResumeLayout(false);
		}
		#endregion

		#region Events 

		/// <summary>
		/// Explicit add and remove accessors keep handlers in mechanismChanged, so
		/// DoMechanismChanged can test and invoke that field directly.
		/// </summary>
		public event MechanismChangedEventHandler MechanismChanged 
		{
			add    {this.mechanismChanged += value;}
			remove {this.mechanismChanged -= value;}
		}
		
		private void DoMechanismChanged()
		{
			if (this.mechanismChanged != null)
				this.mechanismChanged(this, new System.EventArgs());
		}
		#endregion 

		#region Public methods


		/// <summary>
		/// Assigning null stores null and skips initialisation. Assigning an object only fills the
		/// mechanism list; the field values are loaded by ConnectionInfoToControls.
		/// </summary>
		public Jalnora.ReverseEngineering.Data.ConnectionInfo ConnectionInformation
		{
			get 
			{
				return this.connInfo;
			}
			set
			{
				this.connInfo = value;
				if (this.connInfo != null)
					this.InitWindowControls();
			}
		}

		#endregion 

		#region Private methods
		private void InitWindowControls()
		{
			this.SetODBCMechanisms();
		}
		private void SetODBCMechanisms()
		{
			// For a connection loaded from a file, the mechanism list and its current text are
			// left untouched.
			if (this.connInfo.LoadedFromFile)
				return;
			this.odbcMechanism.ClearItems();
			// A direct cast, so a converter of any other type throws InvalidCastException, while a
			// null converter passes and skips the block.
			CustomStringConverter convert = (CustomStringConverter)
				this.connInfo.Properties.GetProperty("Mechanism").Converter;
			if (convert != null)
			{
				string[] arrValues = convert.GetValuesArray();
				foreach (string str in arrValues)
				{
					this.odbcMechanism.AddItem(str);
				}
				// The default mechanism is "Datasource" only for the OpenEdge product and "Driver"
				// for every other product.
				if (DVGSystemClass.Product != DVGSystemClass.Products.OpenEdge)
					this.odbcMechanism.Text = "Driver";
				else
					this.odbcMechanism.Text = "Datasource";
			}
		}
		private void SetODBCMechItems()
		{
			if (this.connInfo.LoadedFromFile)
				return; 
			// If the mechanism text is neither "Driver" nor "Datasource", mechType stays empty and
			// the label keeps its previous text.
			string mechType = "";
			if (this.odbcMechanism.Text.Equals("Driver"))
			{
				mechType = "ODBCDriver";
				this.driverDatasource.LabelText = "Dri&ver:";
			}
			else if (this.odbcMechanism.Text.Equals("Datasource"))
			{
				mechType = "Datasource";
				this.driverDatasource.LabelText = "Da&tasource:";
			}
			this.driverDatasource.ClearItems();
			CustomStringConverter convert = (CustomStringConverter)
				this.connInfo.Properties.GetProperty(mechType).Converter;
			if (convert != null)
			{
				string[] arrValues = convert.GetValuesArray();
				// Selects the first non-empty value. For ["", "A", "B"], all three are added and
				// the text becomes "A"; an empty array leaves the text "".
				string strVal = "";
				foreach (string str in arrValues)
				{
					if (strVal.Equals(""))
						strVal = str;
					this.driverDatasource.AddItem(str);
				}
				this.driverDatasource.Text = strVal;
			}
		}
		public void ConnectionInfoToControls()
		{
			this.connInfo.ObjectToProperties();
			this.connInfo.RefreshProperties();

			// An empty stored mechanism keeps the combo box's current text, such as the default
			// chosen in SetODBCMechanisms.
			String mech = this.connInfo.Properties.GetProperty("Mechanism").Value.ToString();
			if (!mech.Equals(""))							
				this.odbcMechanism.Text = mech;
			if (this.odbcMechanism.Text.Equals("Driver"))
			{
				this.driverDatasource.LabelText = "Dri&ver:";
				this.driverDatasource.Text = this.connInfo.Properties.GetProperty("ODBCDriver").Value.ToString();
			}
			else if (this.odbcMechanism.Text.Equals("Datasource"))
			{
				this.driverDatasource.LabelText = "Da&tasource:";
				this.driverDatasource.Text = this.connInfo.Properties.GetProperty("Datasource").Value.ToString();
			}
			this.informixHost.Text = this.connInfo.Properties.GetProperty("InformixHost").Value.ToString();
			this.informixService.Text = this.connInfo.Properties.GetProperty("InformixService").Value.ToString();
			this.UpdateControlsVisibility();
		}

		public void ControlsToConnectionInfo()
		{
			// The one driverDatasource text is written to both ODBCDriver and Datasource; the
			// Mechanism value decides which of the two applies.
			this.connInfo.Properties.GetProperty("Mechanism").Value = this.odbcMechanism.Text;
			this.connInfo.Properties.GetProperty("ODBCDriver").Value = this.driverDatasource.Text;
			this.connInfo.Properties.GetProperty("Datasource").Value = this.driverDatasource.Text;
			this.connInfo.Properties.GetProperty("InformixHost").Value = this.informixHost.Text;
			this.connInfo.Properties.GetProperty("InformixService").Value = this.informixService.Text;
			// The property values are pushed into the object first, then the properties are
			// rebuilt from it.
			this.connInfo.PropertiesToObject();
			this.connInfo.RefreshProperties();
		}
		private void odbcMechanism_TextChanged(object sender, System.EventArgs e)
		{
			if (!this.connInfo.LoadedFromFile)
			{
				// Store the new mechanism first so the properties are refreshed for it. The list, the
				// subscribers and the Informix Enabled state then read that refreshed state.
				this.connInfo.ObjectToProperties();
				this.connInfo.Properties.GetProperty("Mechanism").Value = this.odbcMechanism.Text;
				this.connInfo.PropertiesToObject();
				this.connInfo.RefreshProperties();
				this.SetODBCMechItems();
				// Subscribers run after the second list is refilled but before the host and
				// service fields are enabled or disabled.
				this.DoMechanismChanged();				
				this.RefreshInformixControls();
			}
		}
		/// <summary>
		/// The null guard lets callers use this before ConnectionInformation is set. A property's
		/// Visible flag decides whether its field is enabled.
		/// </summary>
		public void RefreshInformixControls()
		{
			if (this.connInfo != null)
			{
				this.informixHost.Enabled = this.connInfo.Properties.GetProperty("InformixHost").Visible;
				this.informixService.Enabled = this.connInfo.Properties.GetProperty("InformixService").Visible;
			}
		}

		/// <summary>
		/// Same update as RefreshInformixControls but without the null guard; only
		/// ConnectionInfoToControls calls it, after connInfo has been used.
		/// </summary>
		private void UpdateControlsVisibility()
		{			
			this.informixHost.Enabled = this.connInfo.Properties.GetProperty("InformixHost").Visible;
			this.informixService.Enabled = this.connInfo.Properties.GetProperty("InformixService").Visible;
		}

		#endregion
	}
}
