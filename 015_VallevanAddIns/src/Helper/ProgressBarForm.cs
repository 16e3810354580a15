/*
 * A borderless-control dialog with a caption line and a bar, for work that advances in fixed
 * steps.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Vallevan.AddIns.Helper
{
	/// <summary>
	/// A small window showing the progress of a long generation, one step per item.
	/// </summary>
	public class ProgressBarForm : Form
	{
		private Label label;
		private ProgressBar progressBar;

		/// <summary>
		/// The bar starts at 0, so with maximum 10 and step 1 it fills after ten PerformStep calls.
		/// </summary>
		public ProgressBarForm(int maximum, int step, string title)
		{
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			// Without a control box the user cannot close the window while work runs.
			ControlBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(400, 60);
			label = new Label();
			label.SetBounds(10, 8, 380, 16);
			progressBar = new ProgressBar();
			progressBar.SetBounds(10, 30, 380, 20);
			progressBar.Maximum = maximum;
			progressBar.Step = step;
			Controls.Add(label);
			Controls.Add(progressBar);
		}

		public string ProgressBarStatusText
		{
			get { return label.Text; }
			// Refresh repaints at once, so the new text shows even while the calling thread keeps
			// working without processing messages.
			set { label.Text = value; Refresh(); }
		}

		public void PerformStep(string text)
		{
			label.Text = text;
			progressBar.PerformStep();
			Refresh();
		}
	}
}
