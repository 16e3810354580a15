using System;
using System.Windows.Forms;
using Vallevan.EnterpriseLibrary.Security;
using Vallevan.Security.PermissionLoader;

namespace Vallevan.Security.DeveloperConsole
{
	/// <summary>
	/// The permissions that the business framework defines, and the command that loads them into
	/// the permission store of the configuration file.
	/// </summary>
	public class Main : Form
	{
		private Loader m_Loader;
		private ListView listPermissions = new ListView();
		private Button buttonLoad = new Button();
		private Label labelStatus = new Label();

		public Main(string businessFramework)
		{
			// EntryPoint hands on the business framework; the configuration file is the /config: of
			// the command line, as the permission loader (051) takes it.
			DeveloperConsoleCommandLine command = new DeveloperConsoleCommandLine();
			command.Parse();
			m_Loader = new Loader(businessFramework, command.config);

			this.Text = "Developer Console - " + businessFramework;
			this.Size = new System.Drawing.Size(720, 480);
			listPermissions.Dock = DockStyle.Fill;
			listPermissions.View = View.Details;
			listPermissions.FullRowSelect = true;
			listPermissions.Columns.Add("Permission", 200);
			listPermissions.Columns.Add("Id", 50);
			listPermissions.Columns.Add("Description", 240);
			listPermissions.Columns.Add("Object", 150);
			foreach (PermissionDefinition permission in m_Loader.GetPermissions())
				listPermissions.Items.Add(new ListViewItem(new string[] { permission.Name, permission.Id.ToString(), permission.Description, permission.VallevanObjectName }));
			buttonLoad.Text = "Load permissions to storage";
			buttonLoad.Dock = DockStyle.Bottom;
			buttonLoad.Height = 30;
			buttonLoad.Click += new EventHandler(buttonLoad_Click);
			labelStatus.Dock = DockStyle.Bottom;
			labelStatus.Height = 24;
			this.Controls.Add(listPermissions);
			this.Controls.Add(labelStatus);
			this.Controls.Add(buttonLoad);
		}

		private void buttonLoad_Click(object sender, EventArgs e)
		{
			try
			{
				m_Loader.LoadToStorage();
				labelStatus.Text = "Permissions successfully added.";
			}
			catch (System.Exception ex)
			{
				labelStatus.Text = "Error adding permissions: " + ex.Message;
			}
		}
	}
}
