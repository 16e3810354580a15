// Stand-in for Infragistics' Composite UI Application Block extension
// (Infragistics.Practices.CompositeUI.WinForms): the form shell application that knows the explorer
// bar as a UI extension site and as a command invoker.
using System.Windows.Forms;
using Infragistics.Practices.CompositeUI.WinForms.Commands;
using Infragistics.Win.UltraWinExplorerBar;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.WinForms;

namespace Infragistics.Practices.CompositeUI.WinForms
{
	public class IGFormShellApplication<TWorkItem, TShell> : FormShellApplication<TWorkItem, TShell>
		where TWorkItem : WorkItem, new()
		where TShell : Form
	{
		protected override void AddRequiredServices()
		{
			base.AddRequiredServices();
			ICommandAdapterMapService mapService = RootWorkItem.Services.Get<ICommandAdapterMapService>();
			mapService.Register(typeof(UltraExplorerBarItem), typeof(ExplorerBarItemCommandAdapter));
			mapService.Register(typeof(UltraExplorerBarGroup), typeof(ExplorerBarGroupCommandAdapter));
			RootWorkItem.Services.Get<IUIElementAdapterFactoryCatalog>().RegisterFactory(new UltraExplorerBarUIAdapterFactory());
		}
	}

	/// <summary>
	/// An explorer bar takes groups; a group takes items.
	/// </summary>
	public class UltraExplorerBarUIAdapterFactory : IUIElementAdapterFactory
	{
		public bool Supports(object uiElement)
		{
			return uiElement is UltraExplorerBar || uiElement is UltraExplorerBarGroup;
		}

		public IUIElementAdapter GetAdapter(object uiElement)
		{
			if (uiElement is UltraExplorerBar)
				return new UltraExplorerBarGroupsUIAdapter(((UltraExplorerBar)uiElement).Groups);
			return new UltraExplorerBarItemsUIAdapter(((UltraExplorerBarGroup)uiElement).Items);
		}
	}

	public class UltraExplorerBarGroupsUIAdapter : UIElementAdapter<UltraExplorerBarGroup>
	{
		private UltraExplorerBarGroupsCollection m_Groups;

		public UltraExplorerBarGroupsUIAdapter(UltraExplorerBarGroupsCollection groups)
		{
			m_Groups = groups;
		}

		protected override UltraExplorerBarGroup Add(UltraExplorerBarGroup uiElement)
		{
			return m_Groups.Add(uiElement);
		}

		protected override void Remove(UltraExplorerBarGroup uiElement)
		{
			m_Groups.Remove(uiElement);
		}
	}

	public class UltraExplorerBarItemsUIAdapter : UIElementAdapter<UltraExplorerBarItem>
	{
		private UltraExplorerBarItemsCollection m_Items;

		public UltraExplorerBarItemsUIAdapter(UltraExplorerBarItemsCollection items)
		{
			m_Items = items;
		}

		protected override UltraExplorerBarItem Add(UltraExplorerBarItem uiElement)
		{
			return m_Items.Add(uiElement);
		}

		protected override void Remove(UltraExplorerBarItem uiElement)
		{
			m_Items.Remove(uiElement);
		}
	}
}
