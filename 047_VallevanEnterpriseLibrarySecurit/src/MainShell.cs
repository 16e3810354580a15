using System.Drawing;
using System.Windows.Forms;
using Infragistics.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using Vallevan.Practices.CompositeUI.Workspaces;

namespace Vallevan.EnterpriseLibrary.Security.Administration
{
	/// <summary>
	/// The console's main window: the main menu, the status bar, the "Dock" workspace on the left for
	/// the task and menu panels, the "main" workspace for the work-with lists (child windows) and the
	/// "window" workspace for the dialogs.
	/// </summary>
	public class MainShell : Form
	{
		private MenuStrip m_MenuStrip;
		private StatusStrip m_StatusStrip;
		private UltraDockWorkspace m_DockWorkspace;

		[InjectionConstructor]
		public MainShell([ServiceDependency] WorkItem workItem)
		{
			m_MenuStrip = new MenuStrip();
			m_StatusStrip = new StatusStrip();
			m_StatusStrip.Items.Add(new ToolStripStatusLabel("Ready"));
			m_DockWorkspace = new UltraDockWorkspace();
			m_DockWorkspace.Name = "Dock";
			m_DockWorkspace.Dock = DockStyle.Left;
			m_DockWorkspace.Width = 220;
			Splitter splitter = new Splitter();
			splitter.Dock = DockStyle.Left;
			IsMdiContainer = true;
			ClientSize = new Size(1024, 700);
			Controls.Add(splitter);
			Controls.Add(m_DockWorkspace);
			Controls.Add(m_StatusStrip);
			Controls.Add(m_MenuStrip);
			MainMenuStrip = m_MenuStrip;

			workItem.Workspaces.Add(m_DockWorkspace, "Dock");
			workItem.Workspaces.Add(new MdiWorkspace(this), "main");
			workItem.Workspaces.Add(new ExtendedWindowWorkspace(this), "window");
		}

		public MenuStrip MenuStrip
		{
			get { return m_MenuStrip; }
		}

		public StatusStrip StatusStrip
		{
			get { return m_StatusStrip; }
		}
	}
}
