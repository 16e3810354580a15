// Stand-in for the Composite UI Application Block (Microsoft.Practices.CompositeUI): workspaces, the
// places that show smart parts, and the collection a work item finds them in by name.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Microsoft.Practices.CompositeUI.SmartParts
{
	public interface IWorkspace
	{
		event EventHandler<WorkspaceEventArgs> SmartPartActivated;
		event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;
		ReadOnlyCollection<object> SmartParts { get; }
		void Show(object smartPart);
		void Show(object smartPart, ISmartPartInfo smartPartInfo);
		void Close(object smartPart);
	}

	public class WorkspaceEventArgs : EventArgs
	{
		private object m_SmartPart;

		public WorkspaceEventArgs(object smartPart)
		{
			m_SmartPart = smartPart;
		}

		public object SmartPart
		{
			get { return m_SmartPart; }
		}
	}

	public class WorkspaceCancelEventArgs : System.ComponentModel.CancelEventArgs
	{
		private object m_SmartPart;

		public WorkspaceCancelEventArgs(object smartPart)
		{
			m_SmartPart = smartPart;
		}

		public object SmartPart
		{
			get { return m_SmartPart; }
		}
	}
}

namespace Microsoft.Practices.CompositeUI.Collections
{
	public class WorkspaceCollection
	{
		private WorkItem m_Owner;
		private Dictionary<string, IWorkspace> m_Workspaces = new Dictionary<string, IWorkspace>();

		internal WorkspaceCollection(WorkItem owner)
		{
			m_Owner = owner;
		}

		/// <summary>
		/// Looks in this work item, then in its parents; null when no work item has one of the name.
		/// </summary>
		public IWorkspace this[string name]
		{
			get
			{
				for (WorkItem workItem = m_Owner; workItem != null; workItem = workItem.Parent)
				{
					IWorkspace workspace;
					if (workItem.Workspaces.m_Workspaces.TryGetValue(name, out workspace))
						return workspace;
				}
				return null;
			}
		}

		public void Add(IWorkspace workspace, string name)
		{
			m_Workspaces[name] = workspace;
		}
	}
}
