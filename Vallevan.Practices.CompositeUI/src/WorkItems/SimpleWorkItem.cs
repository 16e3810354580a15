using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Vallevan.Practices.CompositeUI.Constants;
using Vallevan.Practices.CompositeUI.Services;
using Vallevan.Practices.CompositeUI.Workspaces;

namespace Vallevan.Practices.CompositeUI.WorkItems
{
	/// <summary>
	/// Where a form puts its commands.
	/// </summary>
	public class FormDefinition
	{
		private string m_Site;

		public FormDefinition(string site)
		{
			m_Site = site;
		}

		public string Site
		{
			get { return m_Site; }
		}
	}

	/// <summary>
	/// Shows one object in its SmartPart, in a modal window of the "window" workspace, with the
	/// commands of the mode; the work item ends when the window closes.
	/// </summary>
	public class SimpleWorkItem<T> : WorkItem
	{
		private ISimpleUserControl m_SmartPart;
		private T m_Instance;
		private VallevanMode m_Mode;
		private FormDefinition m_FormDefinition = new FormDefinition("Form");

		public ISimpleUserControl SmartPart
		{
			get { return m_SmartPart; }
			set { m_SmartPart = value; }
		}

		public T Instance
		{
			get { return m_Instance; }
		}

		public VallevanMode Mode
		{
			get { return m_Mode; }
		}

		public FormDefinition FormDefinition
		{
			get { return m_FormDefinition; }
		}

		/// <summary>
		/// To insert: save and close, save and new; to delete: delete; to display: close; else save
		/// and close.
		/// </summary>
		protected virtual IEnumerable<UICommandDefinition> GetUICommandDefinition(string site)
		{
			switch (m_Mode)
			{
				case VallevanMode.Insert:
					return StandardCommandDefinitions.GetCommandDefinitions(site, "SaveAndClose", "SaveAndNew");
				case VallevanMode.Delete:
					return StandardCommandDefinitions.GetCommandDefinitions(site, "Delete");
				case VallevanMode.Display:
					return StandardCommandDefinitions.GetCommandDefinitions(site, "Close");
			}
			return StandardCommandDefinitions.GetCommandDefinitions(site, "SaveAndClose");
		}

		public virtual void Show(VallevanMode mode)
		{
			Show(default(T), mode);
		}

		public virtual void Show(T value, VallevanMode mode)
		{
			m_Instance = value;
			m_Mode = mode;
			Items.Add(m_SmartPart.Control);
			m_SmartPart.SetInstance(value, mode);

			UICommandDefinitionContainer commands = new UICommandDefinitionContainer(this);
			commands.Add(GetUICommandDefinition(m_FormDefinition.Site));
			ExtendedWindowSmartPartInfo info = m_SmartPart.GetSmartPartInfo(typeof(ExtendedWindowSmartPartInfo)) as ExtendedWindowSmartPartInfo;
			if (info == null)
				info = new ExtendedWindowSmartPartInfo();
			info.Modal = true;
			info.WorkItem = this;
			info.UICommandDefinitions = commands;
			info.UICommandsSite = m_FormDefinition.Site;
			info.UICommandDefinitionAdapterService = Services.Get<IUICommandDefinitionToolbarAdapterService>(true);
			info.View = Services.Get<IModalViewService>(true).GetModalFormView(this);
			Workspaces["window"].Show(m_SmartPart.Control, info);
			Terminate();
		}
	}
}
