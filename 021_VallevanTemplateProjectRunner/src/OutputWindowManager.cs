using System;

namespace Vallevan.TemplateProjectRunner
{
	/// <summary>
	/// Summary description for OutputWindowManager.
	/// </summary>
	public class OutputWindowManager
	{
		private EnvDTE.OutputWindowPane m_OutputWindowPane;

		/// <summary>
		/// Class default constructor
		/// </summary>
		public OutputWindowManager()
		{
		}

		/// <summary>
		/// Sets the outputwindow
		/// </summary>
		/// <param name="dte">EnvDTE._DTE object</param>
		/// <param name="paneName">The output window PaneName</param>
		public void SetOutputWindow(EnvDTE._DTE dte, string paneName)
		{
			EnvDTE.Windows oWindows = dte.Windows;
			EnvDTE.Window oWindow;
			oWindow = oWindows.Item(EnvDTE.Constants.vsWindowKindOutput);
			oWindow.Visible = true;
			EnvDTE.OutputWindow oOutputWindow = (EnvDTE.OutputWindow)(oWindow.Object);
            EnvDTE.OutputWindowPanes oOuputPanes = oOutputWindow.OutputWindowPanes;
			
			try
			{
				// Reuses an existing pane with this name; when none exists the lookup throws and a
				// new pane is added.
				m_OutputWindowPane = oOuputPanes.Item(paneName);
			}
			catch
			{
				m_OutputWindowPane = oOuputPanes.Add(paneName);
			}
			m_OutputWindowPane.Activate();		
		}

		/// <summary>
		/// Clears the outputwindow
		/// </summary>
		public void ClearOutputWindow()
		{
			if (m_OutputWindowPane != null)
			{
				m_OutputWindowPane.Clear();
			}
		}

		/// <summary>
		/// Event handler for messsage event
		/// </summary>
		public event EventHandlerMessage MessageEvent;
		
		/// <summary>
		/// Writes a string to the outputwindow
		/// </summary>
		/// <param name="messageString">The string to be displayed on the outputwindow</param>
		public void WriteOutputString(string messageString)
		{
			// With no pane, as in console runs, the text goes to MessageEvent subscribers; with
			// neither, it is dropped.
			if (m_OutputWindowPane != null)
			{
				m_OutputWindowPane.OutputString(messageString);
			}
			else if (MessageEvent != null)
			{
				EventArgsMessage messageEvent = new EventArgsMessage(0, messageString);
				MessageEvent(this, messageEvent);
			}
		}
	}
}
