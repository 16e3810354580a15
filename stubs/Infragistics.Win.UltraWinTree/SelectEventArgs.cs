// Stand-in for Infragistics' tree control (Infragistics.Win.UltraWinTree): the selection change of a tree; only the members this project calls.
using System;

namespace Infragistics.Win.UltraWinTree
{
	public class SelectEventArgs : EventArgs
	{
	}

	public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);
}
