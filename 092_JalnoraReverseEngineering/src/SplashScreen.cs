using System.Drawing;
using System.Windows.Forms;

namespace Jalnora.ReverseEngineering
{
	/// <summary>
	/// Window shown while the wizard loads, with a line telling what it is doing.
	/// </summary>
	public class SplashScreen : Form
	{
		private static SplashScreen splash = null;

		private Label status;

		private SplashScreen()
		{
			FormBorderStyle = FormBorderStyle.FixedSingle;
			ControlBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(360, 90);
			Text = Core.DVGSystemClass.AppName;
			status = new Label();
			status.Dock = DockStyle.Fill;
			status.TextAlign = ContentAlignment.MiddleCenter;
			Controls.Add(status);
		}

		public static void ShowSplashScreen()
		{
			if (splash == null)
			{
				splash = new SplashScreen();
				splash.Show();
				splash.Refresh();
			}
		}

		public static void SetStatus(string message)
		{
			SetStatus(message, true);
		}

		/// <summary>
		/// Shows the message, repainting at once when refresh is set; nothing happens with no
		/// splash shown.
		/// </summary>
		public static void SetStatus(string message, bool refresh)
		{
			if (splash == null)
				return;
			splash.status.Text = message;
			if (refresh)
				splash.Refresh();
		}

		public static void CloseForm()
		{
			if (splash != null)
			{
				splash.Close();
				splash.Dispose();
				splash = null;
			}
		}
	}
}
