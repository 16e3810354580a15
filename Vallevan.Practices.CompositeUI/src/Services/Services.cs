using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;

namespace Vallevan.Practices.CompositeUI.Services
{
	/// <summary>
	/// Adds the entries of command definitions to the UI extension sites their Site names, and takes
	/// them away. A site given replaces the first part of each definition's site.
	/// </summary>
	public interface IUICommandDefinitionAdapterService
	{
		void AddElements(WorkItem workItem, UICommandDefinitionContainer definitions, string site);
		void RemoveElements(WorkItem workItem, UICommandDefinitionContainer definitions);
	}

	public interface IUICommandDefinitionMenuAdapterService : IUICommandDefinitionAdapterService
	{
	}

	public interface IUICommandDefinitionToolbarAdapterService : IUICommandDefinitionAdapterService
	{
	}

	public interface IUICommandDefinitionVerticalToolPanelAdapterService : IUICommandDefinitionAdapterService
	{
	}

	/// <summary>
	/// The window that a modal view is shown in.
	/// </summary>
	public interface IModalViewService
	{
		Form GetModalFormView(WorkItem workItem);
	}

	/// <summary>
	/// Shows the commands of the work-with list in front, in place of the ones shown before.
	/// </summary>
	public interface IWorkWithUICommandDefinitionService
	{
		void Show(UICommandDefinitionContainer definitions);
		void Hide(UICommandDefinitionContainer definitions);
	}

	public interface IUIMessageService
	{
		void ShowMessage(string message);
		void ShowError(string message);
	}

	public interface IAuthorizationService
	{
		bool IsAuthorized(string permission);
	}

	/// <summary>
	/// Holds the redrawing of a control while many changes are made to it.
	/// </summary>
	public interface IBatchUpdateService
	{
		void BeginUpdate(Control control);
		void EndUpdate(Control control);
	}

	public class MessageBoxUIMessageService : IUIMessageService
	{
		public void ShowMessage(string message)
		{
			MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public void ShowError(string message)
		{
			MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	/// <summary>
	/// Grants every permission.
	/// </summary>
	public class NullAuthorizationService : IAuthorizationService
	{
		public bool IsAuthorized(string permission)
		{
			return true;
		}
	}

	public class BatchUpdateService : IBatchUpdateService
	{
		public void BeginUpdate(Control control)
		{
			control.SuspendLayout();
		}

		public void EndUpdate(Control control)
		{
			control.ResumeLayout();
		}
	}

	/// <summary>
	/// The commands of the list in front go to the vertical tool panel and, under the same groups,
	/// to the main menu.
	/// </summary>
	public class WorkWithPanelUICommandDefinitionService : IWorkWithUICommandDefinitionService
	{
		public const string MenuSite = "TopMainMenu";
		private UICommandDefinitionContainer m_Shown;
		private WorkItem m_WorkItem;

		[ServiceDependency]
		public WorkItem WorkItem
		{
			set { m_WorkItem = value; }
		}

		public void Show(UICommandDefinitionContainer definitions)
		{
			if (m_Shown == definitions)
				return;
			if (m_Shown != null)
				Hide(m_Shown);
			m_WorkItem.Services.Get<IUICommandDefinitionVerticalToolPanelAdapterService>(true).AddElements(definitions.WorkItem, definitions, null);
			m_WorkItem.Services.Get<IUICommandDefinitionMenuAdapterService>(true).AddElements(definitions.WorkItem, definitions, MenuSite);
			m_Shown = definitions;
		}

		public void Hide(UICommandDefinitionContainer definitions)
		{
			if (m_Shown != definitions)
				return;
			m_WorkItem.Services.Get<IUICommandDefinitionVerticalToolPanelAdapterService>(true).RemoveElements(definitions.WorkItem, definitions);
			m_WorkItem.Services.Get<IUICommandDefinitionMenuAdapterService>(true).RemoveElements(definitions.WorkItem, definitions);
			m_Shown = null;
		}
	}
}
