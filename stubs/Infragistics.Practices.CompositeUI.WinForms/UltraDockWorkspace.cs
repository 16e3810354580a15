// Stand-in for Infragistics' Composite UI Application Block extension
// (Infragistics.Practices.CompositeUI.WinForms): the docking workspace, here one pane per smart part,
// stacked and sharing the height.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Infragistics.Practices.CompositeUI.WinForms
{
	public class UltraDockWorkspace : Panel, IWorkspace
	{
		private List<object> m_SmartParts = new List<object>();

		public event EventHandler<WorkspaceEventArgs> SmartPartActivated;
		public event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;

		public ReadOnlyCollection<object> SmartParts
		{
			get { return m_SmartParts.AsReadOnly(); }
		}

		public void Show(object smartPart)
		{
			Show(smartPart, null);
		}

		/// <summary>
		/// smartPartInfo is ignored, so the pane gets no caption from it, unlike Infragistics,
		/// which takes the pane's text from the smart part info.
		/// </summary>
		public void Show(object smartPart, ISmartPartInfo smartPartInfo)
		{
			if (!m_SmartParts.Contains(smartPart))
			{
				m_SmartParts.Add(smartPart);
				Control control = (Control)smartPart;
				control.Dock = DockStyle.Top;
				Controls.Add(control);
				control.BringToFront();
				ArrangePanes();
			}
			Activate(smartPart);
		}

		public void Activate(object smartPart)
		{
			if (SmartPartActivated != null)
				SmartPartActivated(this, new WorkspaceEventArgs(smartPart));
		}

		public void Close(object smartPart)
		{
			WorkspaceCancelEventArgs args = new WorkspaceCancelEventArgs(smartPart);
			if (SmartPartClosing != null)
				SmartPartClosing(this, args);
			if (!args.Cancel)
			{
				m_SmartParts.Remove(smartPart);
				Controls.Remove((Control)smartPart);
				ArrangePanes();
			}
		}

		protected override void OnResize(EventArgs eventargs)
		{
			base.OnResize(eventargs);
			ArrangePanes();
		}

		private void ArrangePanes()
		{
			foreach (object smartPart in m_SmartParts)
				((Control)smartPart).Height = ClientSize.Height / m_SmartParts.Count;
		}
	}
}
