/*
 * Hosts a Windows Forms panel that runs a security database reorganization on a thread-pool thread
 * and reports its progress. The host sets BusinessFrameworkAdapter first, which picks the schema
 * notice by version. Load then gets the reorganization provider from that adapter and shows the
 * connection string. DoValidation checks the administrator fields, and Execute clears the log,
 * subscribes to the provider's messages and queues the work. Each message is passed back to the UI
 * thread and kept in m_Messages for the log dialog, and DatabaseReorganizationFinished reports the
 * outcome.
 */
namespace Vallevan.Security.Database.Reorganization
{
	using System;
	using System.Drawing;
	using System.Threading;
	using System.Windows.Forms;
	using Vallevan.Utilities;
	using System.Reflection;
	using Vallevan.Reorganization;
	using Vallevan.EnterpriseLibrary.Security;
	using Vallevan.EnterpriseLibrary.Security.Database;
	using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
	using DialogResult = System.Windows.Forms.DialogResult;
	using Vallevan.EnterpriseLibrary.Reorganization;
	using System.ComponentModel;
	using System.Collections.Specialized;




	public class DatabaseReorganizationControlData : System.Windows.Forms.UserControl
	{
		#region events
		public delegate void DatabaseReorganizationFinishedEventHandler(DatabaseReorganizationFinishedEvent e);
		public event DatabaseReorganizationFinishedEventHandler DatabaseReorganizationFinished;
		#endregion

		#region private members
		/// <summary>
		/// Set in Load from BusinessFrameworkAdapter; Execute and ExecuteReorganization both use
		/// it, so Load must have run before Execute is called.
		/// </summary>
		private Vallevan.Reorganization.IReorganizationProvider m_ReorganizationProvider;
		private IReorganizationExecutionProvider m_BusinessFrameworkAdapter;
		private System.Windows.Forms.LinkLabel lblViewLog;
		private System.Windows.Forms.Label labelConnectionString;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor textAdministratorRole;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor textConfirmPassword;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor textPassword;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor textUserName;
		private System.Windows.Forms.Label lblRoleName;
		private System.Windows.Forms.Label lblConfirmPassword;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.Label lblUserName;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkCreateAdministrator;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label labelSchemaVersion;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxAdministrator;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.PictureBox pictureBoxInformation;
		/// <summary>
		/// Holds every message shown during a run, in arrival order; Execute clears it and the log
		/// dialog displays it.
		/// </summary>
		private System.Collections.Specialized.StringCollection	m_Messages			= new StringCollection();
		#endregion

		public DatabaseReorganizationControlData()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Placeholder text; Load, outside design mode, replaces it with this prefix plus the
			// configured connection string.
			labelConnectionString.Text = "Connection string: ";
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabaseReorganizationControlData));
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			this.lblViewLog = new System.Windows.Forms.LinkLabel();
			this.labelConnectionString = new System.Windows.Forms.Label();
			this.textAdministratorRole = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.textConfirmPassword = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.textPassword = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.textUserName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.lblRoleName = new System.Windows.Forms.Label();
			this.lblConfirmPassword = new System.Windows.Forms.Label();
			this.lblPassword = new System.Windows.Forms.Label();
			this.lblUserName = new System.Windows.Forms.Label();
			this.checkCreateAdministrator = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.labelSchemaVersion = new System.Windows.Forms.Label();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.pictureBoxInformation = new System.Windows.Forms.PictureBox();
			this.ultraGroupBoxAdministrator = new Infragistics.Win.Misc.UltraGroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.textAdministratorRole)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textConfirmPassword)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textPassword)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textUserName)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxInformation)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxAdministrator)).BeginInit();
			this.ultraGroupBoxAdministrator.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblViewLog
			// 
			resources.ApplyResources(this.lblViewLog, "lblViewLog");
			this.lblViewLog.MinimumSize = new System.Drawing.Size(55, 20);
			this.lblViewLog.Name = "lblViewLog";
			this.lblViewLog.TabStop = true;
			this.lblViewLog.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblViewLog_LinkClicked);
			// 
			// labelConnectionString
			// 
			resources.ApplyResources(this.labelConnectionString, "labelConnectionString");
			this.labelConnectionString.MinimumSize = new System.Drawing.Size(633, 24);
			this.labelConnectionString.Name = "labelConnectionString";
			// 
			// textAdministratorRole
			// 
			resources.ApplyResources(this.textAdministratorRole, "textAdministratorRole");
			this.textAdministratorRole.MaxLength = 50;
			this.textAdministratorRole.Name = "textAdministratorRole";
			// 
			// textConfirmPassword
			// 
			resources.ApplyResources(this.textConfirmPassword, "textConfirmPassword");
			this.textConfirmPassword.MaxLength = 128;
			this.textConfirmPassword.Name = "textConfirmPassword";
			this.textConfirmPassword.PasswordChar = '*';
			// 
			// textPassword
			// 
			resources.ApplyResources(this.textPassword, "textPassword");
			this.textPassword.MaxLength = 128;
			this.textPassword.Name = "textPassword";
			this.textPassword.PasswordChar = '*';
			// 
			// textUserName
			// 
			resources.ApplyResources(this.textUserName, "textUserName");
			this.textUserName.MaxLength = 255;
			this.textUserName.Name = "textUserName";
			// 
			// lblRoleName
			// 
			resources.ApplyResources(this.lblRoleName, "lblRoleName");
			this.lblRoleName.Name = "lblRoleName";
			// 
			// lblConfirmPassword
			// 
			resources.ApplyResources(this.lblConfirmPassword, "lblConfirmPassword");
			this.lblConfirmPassword.Name = "lblConfirmPassword";
			// 
			// lblPassword
			// 
			resources.ApplyResources(this.lblPassword, "lblPassword");
			this.lblPassword.Name = "lblPassword";
			// 
			// lblUserName
			// 
			resources.ApplyResources(this.lblUserName, "lblUserName");
			this.lblUserName.Name = "lblUserName";
			// 
			// checkCreateAdministrator
			// 
			appearance16.FontData.BoldAsString = resources.GetString("resource.BoldAsString");
			this.checkCreateAdministrator.Appearance = appearance16;
			this.checkCreateAdministrator.Checked = true;
			this.checkCreateAdministrator.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.checkCreateAdministrator, "checkCreateAdministrator");
			this.checkCreateAdministrator.Name = "checkCreateAdministrator";
			this.checkCreateAdministrator.CheckedChanged += new System.EventHandler(this.checkCreateAdministrator_CheckedChanged);
			// 
			// labelSchemaVersion
			// 
			resources.ApplyResources(this.labelSchemaVersion, "labelSchemaVersion");
			this.labelSchemaVersion.MinimumSize = new System.Drawing.Size(633, 40);
			this.labelSchemaVersion.Name = "labelSchemaVersion";
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.labelConnectionString, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.ultraGroupBoxAdministrator, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.lblViewLog, 1, 3);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// flowLayoutPanel1
			// 
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.tableLayoutPanel1.SetColumnSpan(this.flowLayoutPanel1, 2);
			this.flowLayoutPanel1.Controls.Add(this.pictureBoxInformation);
			this.flowLayoutPanel1.Controls.Add(this.labelSchemaVersion);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// pictureBoxInformation
			// 
			resources.ApplyResources(this.pictureBoxInformation, "pictureBoxInformation");
			this.pictureBoxInformation.Image = global::Vallevan.Security.Database.Reorganization.Properties.Resources.info;
			this.pictureBoxInformation.Name = "pictureBoxInformation";
			this.pictureBoxInformation.TabStop = false;
			// 
			// ultraGroupBoxAdministrator
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.ultraGroupBoxAdministrator, 2);
			this.ultraGroupBoxAdministrator.Controls.Add(this.label3);
			this.ultraGroupBoxAdministrator.Controls.Add(this.textAdministratorRole);
			this.ultraGroupBoxAdministrator.Controls.Add(this.textConfirmPassword);
			this.ultraGroupBoxAdministrator.Controls.Add(this.textPassword);
			this.ultraGroupBoxAdministrator.Controls.Add(this.textUserName);
			this.ultraGroupBoxAdministrator.Controls.Add(this.checkCreateAdministrator);
			this.ultraGroupBoxAdministrator.Controls.Add(this.label4);
			this.ultraGroupBoxAdministrator.Controls.Add(this.label5);
			this.ultraGroupBoxAdministrator.Controls.Add(this.label6);
			resources.ApplyResources(this.ultraGroupBoxAdministrator, "ultraGroupBoxAdministrator");
			this.ultraGroupBoxAdministrator.MinimumSize = new System.Drawing.Size(704, 153);
			this.ultraGroupBoxAdministrator.Name = "ultraGroupBoxAdministrator";
			this.ultraGroupBoxAdministrator.SupportThemes = false;
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// DatabaseReorganizationControlData
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.tableLayoutPanel1);
			this.MinimumSize = new System.Drawing.Size(500, 90);
			this.Name = "DatabaseReorganizationControlData";
			this.Load += new System.EventHandler(this.DatabaseReorganizationControlData_Load);
			((System.ComponentModel.ISupportInitialize)(this.textAdministratorRole)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textConfirmPassword)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textPassword)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textUserName)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxInformation)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxAdministrator)).EndInit();
			this.ultraGroupBoxAdministrator.ResumeLayout(false);
			this.ultraGroupBoxAdministrator.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region public functions

		/// <summary>
		/// Asynchronously executes the reorganization.
		/// </summary>
		public void Execute()
		{
			// Execute returns at once; the result arrives later through
			// DatabaseReorganizationFinished, raised on the UI thread by ReorganizationSuccess or
			// ReorganizationFailure.
			ResetMessageLog();
			ReorganizationProvider.MessageHandler += new ReorganizationMessageEventHandler(this.DisplayMessage);
			ThreadPool.QueueUserWorkItem(new WaitCallback(this.ExecuteReorganization));
		}

		/// <summary>
		/// This is the function executed in the context of the new thread. It proceeds with the databsea
		/// reorganization. If a previous version of the security database is detected, the upgrade script(s) are executed to 
		/// bring the database to the appropriate level.
		/// If no previous version is found, the new database is created.
		/// </summary>
		private void ExecuteReorganization(object state)
		{
			// The steps run in order: schema work, then initial data from XML, then the optional
			// administrator account, so the administrator is added only after both earlier steps
			// have completed without an exception.
			try
			{
				m_ReorganizationProvider.Execute();

				DisplayMessageThreadAware("Loading inital data ..");
				this.m_BusinessFrameworkAdapter.LoadDataFromXML();
				DisplayMessageThreadAware("Initial data loaded.");

				// This is the same condition DoValidation checks; the group is hidden when the
				// adapter version is 350, so no administrator is created in that case.
				if(ultraGroupBoxAdministrator.Visible && checkCreateAdministrator.Checked)
				{
					DeveloperConsoleController.AddAdministrator(m_BusinessFrameworkAdapter.ConnectedDataAdapterFactory, textUserName.Text, textPassword.Text, 
						textAdministratorRole.Text, textAdministratorRole.Text);
					DisplayMessageThreadAware("Administrator user created");

				}

			}
			catch(Exception ex)
			{
				DisplayMessageThreadAware(ex.Message);
				// Invoke waits until ReorganizationFailure has run on the UI thread; the finally
				// block then unhooks the handler, and the return skips the success call below.
				this.Invoke(new MethodInvoker(this.ReorganizationFailure));
				return;
			}
			finally
			{
				// A new delegate with the same target and method compares equal to the one added
				// in Execute, so this removes that subscription.
				ReorganizationProvider.MessageHandler -= new ReorganizationMessageEventHandler(this.DisplayMessage);
			}
		
			this.Invoke(new MethodInvoker(this.ReorganizationSuccess));
		}
	
		// DisplayMessage's signature is defined in a delegate so it can be called asynchronously
		public void DisplayMessage(object sender, ReorganizationMessageEventArgs msg)
		{
			DisplayMessageThreadAware(msg.Message);
		}

		/// <summary>
		/// Wraps message dispaly in Invoke if called across thread.
		/// </summary>
		public void DisplayMessageThreadAware(string message)
		{
			// On the worker thread InvokeRequired is true, and Invoke blocks until the UI thread
			// has handled the message, so m_Messages is only changed on the UI thread and keeps
			// the order in which messages arrive.
			if(this.InvokeRequired == true)
			{
				DisplayMessageDelegate displayMessageDelegate	= new DisplayMessageDelegate(this.DisplayReorganizationMessage);
				object[] args = { message };
				this.Invoke(displayMessageDelegate, args);
			}
			else
			{
				DisplayReorganizationMessage(message);
			}
		}

		private void ResetMessageLog()
		{
			this.m_Messages.Clear();
		}

		private delegate void DisplayMessageDelegate(string message);

		private void DisplayReorganizationMessage(string message)
		{
			// The label shows only the latest message; the full history stays in m_Messages for
			// the log dialog.
			this.labelConnectionString.Text = message;
			this.m_Messages.Add(message);
		}

		private void ReorganizationFailure()
		{
			// Subscribers learn the outcome before the label text and the log link are updated.
			if(this.DatabaseReorganizationFinished != null)
			{
				this.DatabaseReorganizationFinished(new DatabaseReorganizationFinishedEvent(false));
			}
			this.labelConnectionString.Text = "Database creation failed.";
			lblViewLog.Visible = true;
		}

		private void ReorganizationSuccess()
		{
			if(this.DatabaseReorganizationFinished != null)
			{
				this.DatabaseReorganizationFinished(new DatabaseReorganizationFinishedEvent(true));
			}
			this.labelConnectionString.Text = "Database creation succeeded.";
			lblViewLog.Visible = true;
		}

		#endregion

		#region public properties
		public Vallevan.Reorganization.IReorganizationProvider ReorganizationProvider
		{
			get{ return m_ReorganizationProvider;}
			set{ m_ReorganizationProvider = value;}
		}


		[Browsable(false)]
		public IReorganizationExecutionProvider BusinessFrameworkAdapter
		{
			get{ return m_BusinessFrameworkAdapter;}
			set
			{
				m_BusinessFrameworkAdapter = value;
				// The value must not be null, since its Version is read at once. Versions other
				// than 0, 350 and 400 leave the notice and the administrator group unchanged; 350
				// hides the group, which turns off administrator validation and creation.
				switch(m_BusinessFrameworkAdapter.Version)
				{
					case 0:
						labelSchemaVersion.Text = "ValleVan has not detected a previous version of the security database.\nAn empty database schema will be created.";
						break;
					case 350:
						labelSchemaVersion.Text = "ValleVan has detected a previous version of the security database.\nIt will be upgraded to the latest version.";
						ultraGroupBoxAdministrator.Visible = false;
						break;
					case 400:
						labelSchemaVersion.Text = "ValleVan has detected an up-to-date version of the security database.\nIf you proceed, the tables will be recreated and the existing data will be lost";
						break;
				}
			}
		}

		#endregion

		#region event handling
		private void lblViewLog_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ReorganizationLogForm log = new ReorganizationLogForm();
			log.Messages = m_Messages;
			// Opens the log modally over this control, showing the messages collected by the last
			// run.
			log.ShowDialog(this);
		}

		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			EnableDisableAdministratorFields();
		}

		private void EnableDisableAdministratorFields()
		{
			// All four editors follow the check box, so clearing it disables the whole
			// administrator form.
			textUserName.Enabled = checkCreateAdministrator.Checked;
			textPassword.Enabled = checkCreateAdministrator.Checked;
			textConfirmPassword.Enabled = checkCreateAdministrator.Checked;
			textAdministratorRole.Enabled = checkCreateAdministrator.Checked;

		}

		private void checkBox2_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		private void DatabaseReorganizationControlData_Load(object sender, System.EventArgs e)
		{
			if(!DesignMode)
			{
				// BusinessFrameworkAdapter must be set before the control loads; the provider's
				// configuration comes from the adapter's data adapter factory.
				m_ReorganizationProvider				= this.BusinessFrameworkAdapter.GetReorganizationProvider();
				m_ReorganizationProvider.ConfigurationProvider = m_BusinessFrameworkAdapter.ConnectedDataAdapterFactory.IVallevanConfiguration.ConfigurationProvider;
				this.labelConnectionString.Text			= "Connection string: " + this.ReorganizationProvider.ConfigurationProvider.ConnectionString;
			
				// Brings the editors in line with the check box's initial checked state from
				// InitializeComponent.
				EnableDisableAdministratorFields();
			}
		}

		private void checkCreateAdministrator_CheckedChanged(object sender, System.EventArgs e)
		{
			EnableDisableAdministratorFields();
		}

		#endregion

		#region public members

		/// <summary>
		/// Shows a message box and returns false on the first failed check. Passwords are compared
		/// after trimming, so "abc " and "abc" match, while an all-blank password such as "   "
		/// counts as empty. With the group hidden or the box unchecked it returns true without any
		/// checks.
		/// </summary>
		public bool DoValidation()
		{
			if(ultraGroupBoxAdministrator.Visible && checkCreateAdministrator.Checked)
			{
				if(textPassword.Text.Trim().Length == 0)
				{
					MessageBox.Show(this, "The password cannot be empty", "Create Database",
						MessageBoxButtons.OK, MessageBoxIcon.Stop);
				
					return false;
				}
			
				if(textPassword.Text.Trim() != textConfirmPassword.Text.Trim())
				{
					MessageBox.Show(this, "Passwords do not match", "Create Database",
						MessageBoxButtons.OK, MessageBoxIcon.Stop);
				
					return false;
				}			
			}
			return true;
		}
		#endregion

	}
}
