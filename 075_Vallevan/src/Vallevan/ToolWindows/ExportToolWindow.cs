/*
 * Declares the export tool window pane. It has a fixed caption and shows an empty UserControl,
 * which its Window property gives to the shell.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;

namespace Vallevan.ToolWindows
{
	/// <summary>
	/// The export tool window.
	/// </summary>
	[Guid("a963a3e0-fe02-4162-878b-fe3d3a3fccda")]
	public class ExportToolWindow : ToolWindowPane
	{
		private UserControl control = new UserControl();

		public ExportToolWindow() : base(null)
		{
			this.Caption = "ValleVan Export";
		}

		public override IWin32Window Window
		{
			get { return control; }
		}
	}
}
