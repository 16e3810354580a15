// Stand-in for the Composite UI Application Block (Microsoft.Practices.CompositeUI): the work item, a
// container of objects, services, child work items, commands, workspaces and state.
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI
{
	public enum WorkItemStatus
	{
		Inactive,
		Active,
		Terminated
	}

	/// <summary>
	/// Objects added to a work item are built up by the builder of the root work item with this work
	/// item's locator, which holds the work item itself under typeof(WorkItem); a work item added to
	/// another one becomes its child and shares its builder.
	/// </summary>
	public class WorkItem : IDisposable
	{
		private WorkItem m_Parent;
		private Builder m_Builder;
		private Locator m_Locator;
		private Dictionary<string, object> m_Objects = new Dictionary<string, object>();
		private ManagedObjectCollection<object> m_Items;
		private ManagedObjectCollection<WorkItem> m_WorkItems;
		private ManagedObjectCollection<Command> m_Commands;
		private ServiceCollection m_Services;
		private WorkspaceCollection m_Workspaces;
		private UIExtensionSiteCollection m_UIExtensionSites;
		private State m_State = new State();
		private WorkItemStatus m_Status = WorkItemStatus.Inactive;

		public WorkItem()
		{
			m_Locator = new Locator();
			m_Locator.Add(typeof(WorkItem), this);
			m_Items = new ManagedObjectCollection<object>(this, m_Objects, false);
			m_WorkItems = new ManagedObjectCollection<WorkItem>(this, m_Objects, false);
			m_Commands = new ManagedObjectCollection<Command>(this, m_Objects, true);
			m_Services = new ServiceCollection(this);
			m_Workspaces = new WorkspaceCollection(this);
			m_UIExtensionSites = new UIExtensionSiteCollection(this);
		}

		public WorkItem Parent
		{
			get { return m_Parent; }
		}

		public WorkItem RootWorkItem
		{
			get { return m_Parent == null ? this : m_Parent.RootWorkItem; }
		}

		public ManagedObjectCollection<object> Items
		{
			get { return m_Items; }
		}

		public ManagedObjectCollection<WorkItem> WorkItems
		{
			get { return m_WorkItems; }
		}

		public ManagedObjectCollection<Command> Commands
		{
			get { return m_Commands; }
		}

		public ServiceCollection Services
		{
			get { return m_Services; }
		}

		public WorkspaceCollection Workspaces
		{
			get { return m_Workspaces; }
		}

		public UIExtensionSiteCollection UIExtensionSites
		{
			get { return m_UIExtensionSites; }
		}

		public State State
		{
			get { return m_State; }
		}

		public WorkItemStatus Status
		{
			get { return m_Status; }
		}

		/// <summary>
		/// The builder of the root work item (the application sets it on the root).
		/// </summary>
		public Builder Builder
		{
			get { return m_Parent == null ? m_Builder : m_Parent.Builder; }
		}

		/// <summary>
		/// Makes this work item the root of a tree built by the given builder.
		/// </summary>
		public void InitializeRootWorkItem(Builder builder)
		{
			m_Builder = builder;
			BuildUp(this);
		}

		internal Dictionary<string, object> ItemsById()
		{
			return m_Objects;
		}

		internal void SetParent(WorkItem parent)
		{
			m_Parent = parent;
			m_Locator = new Locator(parent.m_Locator);
			m_Locator.Add(typeof(WorkItem), this);
		}

		internal object BuildUp(object existing)
		{
			return Builder.BuildUp(m_Locator, existing.GetType(), null, existing);
		}

		internal object BuildNew(Type type)
		{
			return Builder.BuildUp(m_Locator, type, null, null);
		}

		public void Run()
		{
			OnRunStarted();
		}

		protected virtual void OnRunStarted()
		{
		}

		/// <summary>
		/// Makes this work item the active one among its siblings; the one active before is
		/// deactivated.
		/// </summary>
		public void Activate()
		{
			if (m_Status == WorkItemStatus.Terminated)
				throw new InvalidOperationException("The work item is terminated");
			if (m_Parent != null)
			{
				foreach (WorkItem sibling in m_Parent.WorkItems)
				{
					if (sibling != this && sibling.m_Status == WorkItemStatus.Active)
						sibling.Deactivate();
				}
			}
			if (m_Status != WorkItemStatus.Active)
			{
				m_Status = WorkItemStatus.Active;
			}
		}

		public void Deactivate()
		{
			if (m_Status == WorkItemStatus.Active)
			{
				m_Status = WorkItemStatus.Inactive;
			}
		}

		/// <summary>
		/// Terminates the child work items, leaves the parent and disposes this work item.
		/// </summary>
		public void Terminate()
		{
			if (m_Status == WorkItemStatus.Terminated)
				return;
			foreach (WorkItem child in new List<WorkItem>(m_WorkItems))
				child.Terminate();
			if (m_Parent != null)
				m_Parent.Items.Remove(this);
			m_Status = WorkItemStatus.Terminated;
			Dispose();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
		}
	}
}
