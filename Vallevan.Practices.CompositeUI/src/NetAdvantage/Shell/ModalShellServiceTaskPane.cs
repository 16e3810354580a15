using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Vallevan.Practices.CompositeUI.Services;

namespace Vallevan.Practices.CompositeUI.NetAdvantage.Shell
{
	/// <summary>
	/// A modal view is a dialog with a task strip on top for its commands.
	/// </summary>
	public class ModalShellServiceTaskPane : IModalViewService
	{
		public Form GetModalFormView(WorkItem workItem)
		{
			Form form = new Form();
			form.ShowInTaskbar = false;
			form.MinimizeBox = false;
			ToolStrip taskPane = new ToolStrip();
			taskPane.Dock = DockStyle.Top;
			taskPane.GripStyle = ToolStripGripStyle.Hidden;
			form.Controls.Add(taskPane);
			return form;
		}
	}
}
