using System;
using Infragistics.Practices.CompositeUI.WinForms.Commands;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Practices.CompositeUI.Commands;

namespace Vallevan.Practices.CompositeUI.NetAdvantage
{
	/// <summary>
	/// As the explorer bar's own adapter, and an item whose command is unavailable is hidden.
	/// </summary>
	public class VallevanExplorerBarCommandAdapter : ExplorerBarItemCommandAdapter
	{
		protected override void OnCommandChanged(object sender, EventArgs e)
		{
			base.OnCommandChanged(sender, e);
			foreach (UltraExplorerBarItem item in Invokers)
				item.Visible = ((Command)sender).Status != CommandStatus.Unavailable;
		}
	}

	/// <summary>
	/// Tools of the tool bars fire their command on the event they are added with.
	/// </summary>
	public class VallevanToolBaseCommandAdapter : EventCommandAdapter<ToolBase>
	{
	}
}
