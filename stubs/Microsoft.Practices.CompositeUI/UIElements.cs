// Stand-in for the Composite UI Application Block (Microsoft.Practices.CompositeUI): UI extension
// sites, named places (a menu, a tool bar, a panel) that modules add elements to through adapters.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI.UIElements
{
	public interface IUIElementAdapter
	{
		object Add(object uiElement);
		void Remove(object uiElement);
	}

	public abstract class UIElementAdapter<TUIElement> : IUIElementAdapter
	{
		public object Add(object uiElement)
		{
			return Add((TUIElement)uiElement);
		}

		public void Remove(object uiElement)
		{
			Remove((TUIElement)uiElement);
		}

		protected abstract TUIElement Add(TUIElement uiElement);
		protected abstract void Remove(TUIElement uiElement);
	}

	public interface IUIElementAdapterFactory
	{
		bool Supports(object uiElement);
		IUIElementAdapter GetAdapter(object uiElement);
	}

	public interface IUIElementAdapterFactoryCatalog
	{
		void RegisterFactory(IUIElementAdapterFactory factory);
		IUIElementAdapterFactory GetFactory(object uiElement);
	}

	/// <summary>
	/// The factory registered last that supports the element wins.
	/// </summary>
	public class UIElementAdapterFactoryCatalog : IUIElementAdapterFactoryCatalog
	{
		private List<IUIElementAdapterFactory> m_Factories = new List<IUIElementAdapterFactory>();

		/// <summary>
		/// A null factory is stored here unchecked and fails only later in GetFactory; the
		/// Composite UI Application Block rejects it at once with ArgumentNullException.
		/// </summary>
		public void RegisterFactory(IUIElementAdapterFactory factory)
		{
			m_Factories.Insert(0, factory);
		}

		/// <summary>
		/// A null element ends in a NullReferenceException, at the latest when the message is
		/// built, where the Composite UI Application Block throws ArgumentNullException.
		/// </summary>
		public IUIElementAdapterFactory GetFactory(object uiElement)
		{
			foreach (IUIElementAdapterFactory factory in m_Factories)
			{
				if (factory.Supports(uiElement))
					return factory;
			}
			throw new ArgumentException("No UI element adapter factory supports " + uiElement.GetType().FullName);
		}
	}

	public class UIExtensionSite
	{
		private IUIElementAdapter m_Adapter;

		public UIExtensionSite(IUIElementAdapter adapter)
		{
			m_Adapter = adapter;
		}

		public TElement Add<TElement>(TElement uiElement)
		{
			m_Adapter.Add(uiElement);
			return uiElement;
		}

		public void Remove(object uiElement)
		{
			m_Adapter.Remove(uiElement);
		}
	}

	public class UIExtensionSiteCollection
	{
		private WorkItem m_Owner;
		private Dictionary<string, UIExtensionSite> m_Sites = new Dictionary<string, UIExtensionSite>();

		public UIExtensionSiteCollection(WorkItem owner)
		{
			m_Owner = owner;
		}

		/// <summary>
		/// Looks in this work item, then in its parents.
		/// </summary>
		public UIExtensionSite this[string siteName]
		{
			get
			{
				for (WorkItem workItem = m_Owner; workItem != null; workItem = workItem.Parent)
				{
					UIExtensionSite site;
					if (workItem.UIExtensionSites.m_Sites.TryGetValue(siteName, out site))
						return site;
				}
				throw new KeyError(siteName);
			}
		}

		public bool Contains(string siteName)
		{
			for (WorkItem workItem = m_Owner; workItem != null; workItem = workItem.Parent)
			{
				if (workItem.UIExtensionSites.m_Sites.ContainsKey(siteName))
					return true;
			}
			return false;
		}

		/// <summary>
		/// The element gets the adapter that the catalog service's factory makes for it.
		/// </summary>
		public void RegisterSite(string siteName, object uiElement)
		{
			IUIElementAdapterFactoryCatalog catalog = m_Owner.Services.Get<IUIElementAdapterFactoryCatalog>(true);
			RegisterSite(siteName, catalog.GetFactory(uiElement).GetAdapter(uiElement));
		}

		public void RegisterSite(string siteName, IUIElementAdapter adapter)
		{
			if (m_Sites.ContainsKey(siteName))
				throw new ArgumentException("The site " + siteName + " is already registered");
			m_Sites.Add(siteName, new UIExtensionSite(adapter));
		}

		public void UnregisterSite(string siteName)
		{
			m_Sites.Remove(siteName);
		}

		private class KeyError : KeyNotFoundException
		{
			public KeyError(string siteName)
				: base("No UI extension site named " + siteName)
			{
			}
		}
	}
}
