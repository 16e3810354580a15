using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;

namespace Vallevan.EnterpriseLibrary.Security.Administration
{
	/// <summary>
	/// A docked panel of the shell: a caption over an explorer bar.
	/// </summary>
	public class ExplorerBarPanel : UserControl
	{
		private UltraExplorerBar m_ExplorerBar;

		protected ExplorerBarPanel(string caption)
		{
			m_ExplorerBar = new UltraExplorerBar();
			m_ExplorerBar.Dock = DockStyle.Fill;
			Label title = new Label();
			title.Text = caption;
			title.Dock = DockStyle.Top;
			title.Height = 24;
			title.TextAlign = ContentAlignment.MiddleLeft;
			title.BackColor = Color.MidnightBlue;
			title.ForeColor = Color.WhiteSmoke;
			Controls.Add(m_ExplorerBar);
			Controls.Add(title);
		}

		public UltraExplorerBar ExplorerBar
		{
			get { return m_ExplorerBar; }
		}
	}

	/// <summary>
	/// Shows the commands of the list in front.
	/// </summary>
	public class TaskPanel : ExplorerBarPanel
	{
		public TaskPanel()
			: base("Tasks")
		{
			Name = "TaskPanel";
		}
	}

	/// <summary>
	/// Shows the entries the modules add to the main menu.
	/// </summary>
	public class MenuPanel : ExplorerBarPanel
	{
		public MenuPanel()
			: base("Menu")
		{
			Name = "MenuPanel";
		}
	}
}
