using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;

namespace Vallevan.Designer
{
	/// <summary>
	/// A child form that offers its tasks in the host's explorer bar; the host forwards the
	/// bar's events to the active form.
	/// </summary>
	public interface IFormTasks
	{
		void SetTasks(UltraExplorerBar explorerBar);
		void ultraExplorerBar1_ItemClick(object sender, ItemEventArgs e);
		void ultraExplorerBar1_KeyDown(object sender, KeyEventArgs e);
		void ultraExplorerBar1_MouseDown(object sender, MouseEventArgs e);
	}
}
