/*
 * Builds UICommandDefinition objects for a fixed set of command names. Each definition takes its
 * caption from ResourcesManager by a resource key, the site it is placed in, its
 * EditorWorkWithActions value and an optional shortcut key. Callers choose commands by name, and a
 * name outside the switch raises KeyNotFoundException.
 */
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;
using Vallevan.Practices.CompositeUI.UIElements;
using Vallevan.Resources;

namespace Vallevan.Practices.CompositeUI.Constants
{
	/// <summary>
	/// The definitions of the standard commands by name (Tasks, Insert, Update, Delete, Refresh,
	/// Display, Select, Save, SaveAndClose, SaveAndNew, Close), with their captions from the messages.
	/// </summary>
	public static class StandardCommandDefinitions
	{
		/// <summary>
		/// Builds the whole list at once, so an unknown name throws during this call rather than
		/// later while enumerating. The result follows the order of commandNames, and a repeated
		/// name gives a repeated definition.
		/// </summary>
		public static IEnumerable<UICommandDefinition> GetCommandDefinitions(string site, params string[] commandNames)
		{
			List<UICommandDefinition> definitions = new List<UICommandDefinition>();
			foreach (string name in commandNames)
				definitions.Add(GetCommandDefinition(site, name));
			return definitions;
		}

		/// <summary>
		/// A form's standard pair of commands, in this order: Save, then SaveAndClose.
		/// </summary>
		public static IEnumerable<UICommandDefinition> GetBasicFormCommands(string site)
		{
			return GetCommandDefinitions(site, "Save", "SaveAndClose");
		}

		private static UICommandDefinition GetCommandDefinition(string site, string name)
		{
			// Read once for the Tasks case only; Define looks up ResourcesManager.Instance for
			// itself.
			ResourceManager resources = ResourcesManager.Instance;
			switch (name)
			{
				case "Tasks":
					// Tasks alone uses the four-argument constructor, so it carries no action
					// number and no shortcut.
					return new UICommandDefinition(name, resources.GetString("Tasks"), site, true);
				case "Insert":
					return Define(name, "toolInsert", site, EditorWorkWithActions.Insert, Keys.Insert);
				case "Update":
					// Update and Select both take Return as their shortcut.
					return Define(name, "toolUpdate", site, EditorWorkWithActions.Update, Keys.Return);
				case "Delete":
					return Define(name, "toolDelete", site, EditorWorkWithActions.Delete, Keys.Delete);
				case "Refresh":
					return Define(name, "toolRefresh", site, EditorWorkWithActions.Refresh, Keys.F5);
				case "Display":
					// A null shortcut means the command has no key at all.
					return Define(name, "toolDisplay", site, EditorWorkWithActions.Display, null);
				case "Select":
					return Define(name, "captionSelect", site, EditorWorkWithActions.Select, Keys.Return);
				case "Save":
					// Combining the modifier with the key gives Ctrl+S.
					return Define(name, "captionSave", site, EditorWorkWithActions.Save, Keys.Control | Keys.S);
				case "SaveAndClose":
					return Define(name, "captionSaveAndClose", site, EditorWorkWithActions.SaveAndClose, null);
				case "SaveAndNew":
					return Define(name, "captionSaveAndNew", site, EditorWorkWithActions.SaveAndNew, null);
				case "Close":
					return Define(name, "captionClose", site, EditorWorkWithActions.Close, Keys.Escape);
			}
			// Reached only when no case matched. The match is case-sensitive, so "save" throws.
			throw new KeyNotFoundException("No standard command named " + name);
		}

		/// <summary>
		/// The action enum is passed to the definition as its int value.
		/// </summary>
		private static UICommandDefinition Define(string name, string captionKey, string site, EditorWorkWithActions action, Keys? shortcut)
		{
			return new UICommandDefinition(name, ResourcesManager.Instance.GetString(captionKey), site, (int)action, shortcut);
		}
	}
}
