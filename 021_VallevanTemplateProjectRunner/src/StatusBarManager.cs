using System;

namespace Vallevan.TemplateProjectRunner
{
	/// <summary>
	/// Summary description for StatusBarManager.
	/// </summary>
	public class StatusBarManager
	{
		/// <summary>
		/// Stays null until SetStatusBar is called, so every method below does nothing when no IDE
		/// is attached, as in console runs.
		/// </summary>
		private EnvDTE.StatusBar m_StatusBar;

		/// <summary>
		///  Class constructor
		/// </summary>
		public StatusBarManager()
		{
		}

		/// <summary>
		/// Set the status bar object
		/// </summary>
		/// <param name="dte">EnvDTE._DTE object</param>
		public void SetStatusBar(EnvDTE._DTE dte)
		{
			m_StatusBar = dte.StatusBar;
		}

		/// <summary>
		/// Clears the status bar
		/// </summary>
		public void ClearStatusBarProgress()
		{
			if (m_StatusBar != null)
			{
				// Passing false hides the progress bar; the label and counts are ignored in that
				// case.
				m_StatusBar.Progress(false,"",0,0);
			}
		}
		
		/// <summary>
		/// Updates the satus bar progress
		/// </summary>
		/// <param name="label">The string to be displeyed on the status bar</param>
		/// <param name="current">The current progress value</param>
		/// <param name="total">The total progress value</param>
		public void StatusBarProgress(string label, int current, int total)
		{
			if (m_StatusBar != null)
			{
				// Passing true shows the bar filled to current out of total, for example 3 of 12
				// shows a quarter.
				m_StatusBar.Progress(true, label, current, total);
			}
		}
	}
}
