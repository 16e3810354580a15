/*
 * Hosts a BasicLayoutEditor inside a panel that serves as the pane's window. The constructor
 * builds the business component's Level from the accessor and loads any saved layouts. It then
 * loads the canvas saved as Normal, or a generated default one, into the editor.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Interop.Vallevan;
using Microsoft.VisualStudio.Shell;
using Vallevan.AbstractRepresentation.BC;
using Vallevan.Editors.Layout.Common;
using Vallevan.Layouts;
using Vallevan.Layouts.AbstractRepresentation;
using Vallevan.Layouts.Builders;
using Vallevan.Layouts.Editors;

namespace Vallevan.Editors.Layout
{
	/// <summary>
	/// The layout of a business component: its structure from the knowledge base, shown with its
	/// saved Normal layout, or with a default one when it has none.
	/// </summary>
	public class EditorPane : WindowPane
	{
		public const string LayoutName = "Normal";

		private LayoutEditor package;
		private Panel host = new Panel();
		private BasicLayoutEditor editor;

		public EditorPane(LayoutEditor package, IXmlBCAccessor accessor) : base(null)
		{
			this.package = package;
			// With a null accessor or no Level, construction stops early: editor stays null and
			// the pane shows an empty panel.
			if (accessor == null)
				return;
			Level level = BCHelper.GetBC(accessor.Name, accessor.GetStructure(), accessor.KnowledgeBase);
			if (level == null)
				return;
			Dictionary<string, LevelItem> levelItems = new Dictionary<string, LevelItem>();
			Dictionary<string, CanvasItem> canvasItems = new Dictionary<string, CanvasItem>();
			string layouts = accessor.GetLayouts();
			if (layouts != null && layouts.Length > 0)
				Loader.LoadLayoutsFromString(layouts, ref levelItems, ref canvasItems);
			CanvasItem canvas;
			// Canvases are keyed by level name, a colon and layout name, so a level named Order
			// looks for "Order:Normal".
			if (!canvasItems.TryGetValue(level.Name + ":" + LayoutName, out canvas))
				canvas = new DefaultBuilder().GenerateDefault(level, LayoutName, level.Name);
			LevelItem levelItem = null;
			// Keeps the last item the enumeration yields; null when no layouts were loaded.
			foreach (LevelItem item in levelItems.Values)
				levelItem = item;
			editor = new BasicLayoutEditor(level, levelItem);
			editor.Dock = DockStyle.Fill;
			editor.LoadLayout(canvas, LayoutName);
			host.Controls.Add(editor);
		}

		public BasicLayoutEditor Editor
		{
			get { return editor; }
		}

		public override IWin32Window Window
		{
			get { return host; }
		}
	}
}
