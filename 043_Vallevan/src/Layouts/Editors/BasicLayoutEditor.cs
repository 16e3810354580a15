/*
 * Defines a layout editor that hands its level and item to the base editor and supplies no undo
 * engine and no extra services.
 */
using Vallevan.AbstractRepresentation.BC;
using Vallevan.AbstractRepresentation.DataSource;
using Vallevan.Layouts.AbstractRepresentation;
using System.ComponentModel.Design;

namespace Vallevan.Layouts.Editors
{
	public class BasicLayoutEditor : AbstractLayoutEditor
	{
		public BasicLayoutEditor(Level level, LevelItem item) : base(level, item) {}

        protected override System.ComponentModel.Design.UndoEngine AddUndoSupport()
        {
            // No undo engine is supplied for this editor.
            return null;
        }

        protected override void AddCustomServices() { }
	}
}
