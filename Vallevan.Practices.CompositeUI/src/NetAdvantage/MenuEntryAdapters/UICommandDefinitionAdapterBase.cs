/*
 * Puts the entries of a definition container into UI extension sites and later takes them off
 * again. AddElements skips a definition when its permission is not empty and the authorization
 * service refuses it. It moves each remaining definition's site under the given site and adds the
 * element a subclass creates. A group is also registered as a site of its own, and each element
 * becomes an invoker of its command. Every entry is recorded per container in m_Added, which
 * RemoveElements walks backwards to undo it.
 */
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Vallevan.Practices.CompositeUI.Services;

namespace Vallevan.Practices.CompositeUI.NetAdvantage.MenuEntryAdapters
{
	/// <summary>
	/// Adds an element per definition to the UI extension site its Site names and makes it an invoker
	/// of the definition's command; a group also becomes the site of the entries below it, or is
	/// reused when another module made that site already. Definitions whose permission is not granted
	/// are left out.
	/// </summary>
	public abstract class UICommandDefinitionAdapterBase : IUICommandDefinitionAdapterService
	{
		/// <summary>
		/// What removing one entry needs: the site it went into, the element, the command it
		/// invokes and, for a group, the site registered on that element.
		/// </summary>
		private class Added
		{
			public string Site;
			public object Element;
			public Command Command;
			public string RegisteredSite;
		}

		/// <summary>
		/// One list per container, in the order its entries were added; a second AddElements for
		/// the same container appends to the same list.
		/// </summary>
		private Dictionary<UICommandDefinitionContainer, List<Added>> m_Added = new Dictionary<UICommandDefinitionContainer, List<Added>>();
		private WorkItem m_WorkItem;

		[ServiceDependency]
		public WorkItem WorkItem
		{
			set { m_WorkItem = value; }
		}

		protected abstract object CreateElement(UICommandDefinition definition);
		protected abstract string EventName(object element);

		public void AddElements(WorkItem workItem, UICommandDefinitionContainer definitions, string site)
		{
			IAuthorizationService authorization = m_WorkItem.Services.Get<IAuthorizationService>();
			List<Added> added;
			if (!m_Added.TryGetValue(definitions, out added))
				m_Added.Add(definitions, added = new List<Added>());
			foreach (UICommandDefinition definition in definitions)
			{
				// The permission is checked only when it is not empty and an authorization service
				// is registered; in every other case the entry is shown.
				if (!string.IsNullOrEmpty(definition.Permission) && authorization != null && !authorization.IsAuthorized(definition.Permission))
					continue;
				string definitionSite = Resite(definition.Site, site);
				// With Site "TaskPanel.File", site "TopMainMenu" and Id "New", definitionSite is
				// "TopMainMenu.File" and groupSite is "TopMainMenu.File.New".
				string groupSite = definitionSite + "." + definition.Id;
				// A group whose site already exists is neither added nor recorded, and the entries
				// below it go into that existing site.
				if (definition.IsGroup && workItem.UIExtensionSites.Contains(groupSite))
					continue;
				Added entry = new Added();
				entry.Site = definitionSite;
				entry.Element = workItem.UIExtensionSites[definitionSite].Add(CreateElement(definition));
				if (definition.IsGroup)
				{
					workItem.UIExtensionSites.RegisterSite(groupSite, entry.Element);
					entry.RegisteredSite = groupSite;
				}
				entry.Command = definitions.GetCommand(definition.Id);
				entry.Command.AddInvoker(entry.Element, EventName(entry.Element));
				added.Add(entry);
			}
		}

		public void RemoveElements(WorkItem workItem, UICommandDefinitionContainer definitions)
		{
			List<Added> added;
			if (!m_Added.TryGetValue(definitions, out added))
				return;
			// Walks backwards so entries added after a group, such as those placed in it, come off
			// before the group's element is removed and its site unregistered.
			for (int i = added.Count - 1; i >= 0; i--)
			{
				Added entry = added[i];
				entry.Command.RemoveInvoker(entry.Element, EventName(entry.Element));
				workItem.UIExtensionSites[entry.Site].Remove(entry.Element);
				if (entry.RegisteredSite != null)
					workItem.UIExtensionSites.UnregisterSite(entry.RegisteredSite);
			}
			m_Added.Remove(definitions);
		}

		private static string Resite(string definitionSite, string site)
		{
			// Without a site the definition's own site is kept; otherwise only the part before the
			// first dot is replaced: "TaskPanel" becomes site, and "TaskPanel.File" becomes site +
			// ".File".
			if (site == null)
				return definitionSite;
			int dot = definitionSite.IndexOf('.');
			return dot < 0 ? site : site + definitionSite.Substring(dot);
		}
	}
}
