/*
 * Shows a selection list view modally in the "window" workspace. The container's command
 * definitions go through the toolbar adapter into the site "SelectionList" on the form that
 * IModalViewService supplies. The work item is terminated right after the Show call.
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Vallevan.Practices.CompositeUI.Services;
using Vallevan.Practices.CompositeUI.Workspaces;

namespace Vallevan.Practices.CompositeUI.WorkItems
{
	/// <summary>
	/// A list to pick from, shown in a modal window with the commands of the container at Site; the
	/// work item ends when the window closes.
	/// </summary>
	public abstract class SimpleSelectionListWorkItemBase<T> : WorkItem where T : Control
	{
		private UICommandDefinitionContainer m_UICommandDefinitionContainer;

		protected SimpleSelectionListWorkItemBase()
		{
			// The container is bound to this work item, so the commands its definitions name are
			// looked up or made on this work item.
			m_UICommandDefinitionContainer = new UICommandDefinitionContainer(this);
		}

		public string Site
		{
			get { return "SelectionList"; }
		}

		public UICommandDefinitionContainer UICommandDefinitionContainer
		{
			get { return m_UICommandDefinitionContainer; }
		}

		public void ShowModal(T view)
		{
			ExtendedWindowSmartPartInfo info = new ExtendedWindowSmartPartInfo();
			ISmartPartInfoProvider provider = view as ISmartPartInfoProvider;
			// Title and description come from the view's own SmartPartInfo when the view provides
			// one; otherwise they stay unset.
			ISmartPartInfo viewInfo = provider == null ? null : provider.GetSmartPartInfo(typeof(SmartPartInfo));
			if (viewInfo != null)
			{
				info.Title = viewInfo.Title;
				info.Description = viewInfo.Description;
			}
			info.Modal = true;
			info.WorkItem = this;
			info.UICommandDefinitions = m_UICommandDefinitionContainer;
			// The adapter adds the entries under this site name, which the workspace registers on
			// the window's tool strip.
			info.UICommandsSite = Site;
			info.UICommandDefinitionAdapterService = Services.Get<IUICommandDefinitionToolbarAdapterService>(true);
			info.View = Services.Get<IModalViewService>(true).GetModalFormView(this);
			Workspaces["window"].Show(view, info);
			Terminate();
		}
	}
}
