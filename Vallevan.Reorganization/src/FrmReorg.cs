/*
 * Shows a list of reorganization messages and runs the provider on a thread-pool thread once the
 * form has been shown. Messages the provider raises, the completion line and any exception message
 * all pass through AddMessage. AddMessage moves to the UI thread when it is called from another
 * thread.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace Vallevan.Reorganization
{
	/// <summary>
	/// Runs a reorganization once the window is shown and lists its messages; a failure adds the
	/// exception message to the list.
	/// </summary>
	public class FrmReorg : Form
	{
		private IReorganizationProvider m_Provider;
		private ListBox listMessages;

		public FrmReorg(IReorganizationProvider provider)
		{
			m_Provider = provider;
			listMessages = new ListBox();
			listMessages.Dock = DockStyle.Fill;
			listMessages.IntegralHeight = false;
			Controls.Add(listMessages);
			ClientSize = new System.Drawing.Size(640, 400);
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Reorganization";
			// Subscribed in the constructor, before the run starts in OnShown, so no message of
			// the run is missed.
			m_Provider.MessageHandler += new ReorganizationMessageEventHandler(DisplayMessage);
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Runs off the UI thread so the window keeps painting and adding lines while the
			// provider works.
			ThreadPool.QueueUserWorkItem(new WaitCallback(Execute));
		}

		private void Execute(object state)
		{
			try
			{
				m_Provider.Execute();
				AddMessage("Reorganization completed.");
			}
			catch (System.Exception ex)
			{
				// Any exception ends the run, with its message as the last line of the list.
				AddMessage(ex.Message);
			}
		}

		private void DisplayMessage(object sender, ReorganizationMessageEventArgs e)
		{
			AddMessage(e.Message);
		}

		private void AddMessage(string message)
		{
			if (InvokeRequired)
			{
				// Invoke blocks the worker until the line has been added on the UI thread.
				Invoke(new Action<string>(AddMessage), message);
				return;
			}
			listMessages.Items.Add(message);
			// Scrolls so the newest line is visible.
			listMessages.TopIndex = listMessages.Items.Count - 1;
		}
	}
}
