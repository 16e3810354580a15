/*
 * Fills a list box with every message that the Messages setter receives. IntegralHeight is false
 * so the list fills the form exactly. Each set clears old entries first, and a null collection
 * throws inside foreach.
 */
namespace Vallevan.Security.Database.Reorganization
{
	using System.Collections.Specialized;
	using System.Windows.Forms;

	/// <summary>
	/// Lists the messages of the last reorganization run.
	/// </summary>
	public class ReorganizationLogForm : Form
	{
		private ListBox listMessages;

		public ReorganizationLogForm()
		{
			listMessages = new ListBox();
			listMessages.Dock = DockStyle.Fill;
			listMessages.IntegralHeight = false;
			Controls.Add(listMessages);
			ClientSize = new System.Drawing.Size(600, 400);
			StartPosition = FormStartPosition.CenterParent;
			Text = "Reorganization Log";
		}

		public StringCollection Messages
		{
			set
			{
				listMessages.Items.Clear();
				foreach (string message in value)
				{
					listMessages.Items.Add(message);
				}
			}
		}
	}
}
