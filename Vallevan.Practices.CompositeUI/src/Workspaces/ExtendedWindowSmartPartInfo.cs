using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using Vallevan.Practices.CompositeUI.Services;

namespace Vallevan.Practices.CompositeUI.Workspaces
{
	/// <summary>
	/// A window's information plus the commands it shows: the definitions, the site they are at,
	/// the adapter that makes their entries and the work item whose commands they are; View is the
	/// window to use, when one is given.
	/// </summary>
	public class ExtendedWindowSmartPartInfo : WindowSmartPartInfo
	{
		private FormStartPosition m_StartPosition = FormStartPosition.CenterParent;
		private WorkItem m_WorkItem;
		private UICommandDefinitionContainer m_UICommandDefinitions;
		private string m_UICommandsSite;
		private IUICommandDefinitionAdapterService m_UICommandDefinitionAdapterService;
		private Form m_View;

		public FormStartPosition StartPosition
		{
			get { return m_StartPosition; }
			set { m_StartPosition = value; }
		}

		public WorkItem WorkItem
		{
			get { return m_WorkItem; }
			set { m_WorkItem = value; }
		}

		public UICommandDefinitionContainer UICommandDefinitions
		{
			get { return m_UICommandDefinitions; }
			set { m_UICommandDefinitions = value; }
		}

		public string UICommandsSite
		{
			get { return m_UICommandsSite; }
			set { m_UICommandsSite = value; }
		}

		public IUICommandDefinitionAdapterService UICommandDefinitionAdapterService
		{
			get { return m_UICommandDefinitionAdapterService; }
			set { m_UICommandDefinitionAdapterService = value; }
		}

		public Form View
		{
			get { return m_View; }
			set { m_View = value; }
		}
	}
}
