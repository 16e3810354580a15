/*
 * Turns UICommandDefinitions into WinForms menu items, tool bar buttons or explorer bar groups and
 * items. Each adapter creates the element in CreateElement, named by the definition's Id and
 * labelled with its caption. Through EventName it also names the event on that element that fires
 * the command.
 */
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;
using Vallevan.Practices.CompositeUI.Services;

namespace Vallevan.Practices.CompositeUI.NetAdvantage.MenuEntryAdapters
{
	/// <summary>
	/// Menu items, with their shortcut keys where a menu can take them; a group is a drop-down menu.
	/// </summary>
	public class ToolStripMenuAdapter : UICommandDefinitionAdapterBase, IUICommandDefinitionMenuAdapterService
	{
		protected override object CreateElement(UICommandDefinition definition)
		{
			ToolStripMenuItem item = new ToolStripMenuItem(definition.Caption);
			item.Name = definition.Id;
			// The image is optional; it is converted with ToBitmap only when present.
			if (definition.Image != null)
				item.Image = definition.Image.ToBitmap();
			// ToolStripMenuItem does not accept every key as a shortcut, so keys that fail the
			// check are skipped instead of assigned. Ctrl+S and F5 pass, while a bare Return or
			// Escape does not.
			if (definition.Shortcut.HasValue && ToolStripManager.IsValidShortcut(definition.Shortcut.Value))
				item.ShortcutKeys = definition.Shortcut.Value;
			return item;
		}

		protected override string EventName(object element)
		{
			return "Click";
		}
	}

	/// <summary>
	/// Tool bar buttons; a group is a drop-down button.
	/// </summary>
	public class ToolStripToolbarAdapter : UICommandDefinitionAdapterBase, IUICommandDefinitionToolbarAdapterService
	{
		protected override object CreateElement(UICommandDefinition definition)
		{
			// A group becomes a drop-down button and anything else a plain button. Tool bar items
			// get no shortcut keys.
			ToolStripItem item = definition.IsGroup ? (ToolStripItem)new ToolStripDropDownButton(definition.Caption) : new ToolStripButton(definition.Caption);
			item.Name = definition.Id;
			if (definition.Image != null)
				item.Image = definition.Image.ToBitmap();
			return item;
		}

		protected override string EventName(object element)
		{
			return "Click";
		}
	}

	/// <summary>
	/// Explorer bar groups and items.
	/// </summary>
	public class ToolStripExplorerBarAdapter : UICommandDefinitionAdapterBase, IUICommandDefinitionVerticalToolPanelAdapterService
	{
		protected override object CreateElement(UICommandDefinition definition)
		{
			if (definition.IsGroup)
				return new UltraExplorerBarGroup(definition.Id, definition.Caption);
			return new UltraExplorerBarItem(definition.Id, definition.Caption);
		}

		protected override string EventName(object element)
		{
			// Must match the event names the explorer bar element raises: GroupClick for a group
			// and ItemClick for an item.
			return element is UltraExplorerBarGroup ? "GroupClick" : "ItemClick";
		}
	}
}
