using System.Resources;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Vallevan.Practices.CompositeUI.BuilderStrategies;
using Vallevan.Practices.CompositeUI.Services;
using Vallevan.Resources;

namespace Vallevan.Practices.CompositeUI.WorkItems
{
	/// <summary>
	/// A work-with list in a window of the shell: its view is added under the work item's name once
	/// built; while its window is in front its commands (at Site, the shell's task panel) are shown,
	/// and closing the window ends the work item.
	/// </summary>
	public abstract class MdiWorkItemBase : WorkItem, IBuiltUpNotification
	{
		private string m_Name;
		private Control m_View;
		private UICommandDefinitionContainer m_UICommandDefinitionContainer;
		private IWorkspace m_Workspace;

		protected MdiWorkItemBase(string name, Control view)
		{
			m_Name = name;
			m_View = view;
			m_UICommandDefinitionContainer = new UICommandDefinitionContainer(this);
		}

		public string Site
		{
			get { return "MainShellPanel"; }
		}

		public ResourceManager ResourceManager
		{
			get { return ResourcesManager.Instance; }
		}

		public UICommandDefinitionContainer UICommandDefinitionContainer
		{
			get { return m_UICommandDefinitionContainer; }
		}

		public Control View
		{
			get { return m_View; }
		}

		public void OnBuiltUp()
		{
			Items.Add(m_View, m_Name);
		}

		public void Show(IWorkspace workspace)
		{
			if (m_Workspace == null)
			{
				m_Workspace = workspace;
				workspace.SmartPartActivated += OnSmartPartActivated;
				workspace.SmartPartClosing += OnSmartPartClosing;
			}
			workspace.Show(m_View);
		}

		private void OnSmartPartActivated(object sender, WorkspaceEventArgs e)
		{
			if (e.SmartPart == m_View && Status != WorkItemStatus.Terminated)
			{
				Services.Get<IWorkWithUICommandDefinitionService>(true).Show(m_UICommandDefinitionContainer);
				Activate();
			}
		}

		private void OnSmartPartClosing(object sender, WorkspaceCancelEventArgs e)
		{
			if (e.SmartPart == m_View && !e.Cancel)
			{
				Services.Get<IWorkWithUICommandDefinitionService>(true).Hide(m_UICommandDefinitionContainer);
				m_Workspace.SmartPartActivated -= OnSmartPartActivated;
				m_Workspace.SmartPartClosing -= OnSmartPartClosing;
				Terminate();
			}
		}
	}
}
