using System.ComponentModel.Design;
using System.Windows.Forms;
using Vallevan.AbstractRepresentation.BC;
using Vallevan.Editors.Layout.Controls;
using Vallevan.Editors.Layout.Editor;
using Vallevan.Layouts.AbstractRepresentation;
using Vallevan.Layouts.Editor;

namespace Vallevan.Layouts.Editors
{
    /// <summary>
    /// The layout editor of a level: a design surface showing a saved canvas as sited controls.
    /// Grids of sublevels are looked up in the level; the level item given is its grid layout.
    /// </summary>
    public abstract class AbstractLayoutEditor : UserControl, IItemProvider
    {
        private Level level;
        private LevelItem levelItem;
        private DesignSurface surface;
        private LayoutDesignerLoader loader;

        protected AbstractLayoutEditor(Level level, LevelItem item)
        {
            this.level = level;
            this.levelItem = item;
        }

        public Level Level
        {
            get { return level; }
        }

        /// <summary>
        /// The root of the loaded layout; null before LoadLayout.
        /// </summary>
        public RootForm RootForm
        {
            get { return loader != null ? loader.Form : null; }
        }

        /// <summary>
        /// Builds the design surface for the canvas and shows it in this control.
        /// </summary>
        public void LoadLayout(CanvasItem canvas, string layoutName)
        {
            surface = new DesignSurface();
            AddCustomServices();
            UndoEngine undoEngine = AddUndoSupport();
            if (undoEngine != null)
                ((IServiceContainer)surface.GetService(typeof(IServiceContainer))).AddService(typeof(UndoEngine), undoEngine);
            loader = new LayoutDesignerLoader(level, this, canvas, layoutName);
            surface.BeginLoad(loader);
            Control view = (Control)surface.View;
            view.Dock = DockStyle.Fill;
            Controls.Add(view);
        }

        protected abstract UndoEngine AddUndoSupport();

        protected abstract void AddCustomServices();

        #region IItemProvider Members

        public Level GetLevel(string name)
        {
            return FindLevel(level, name);
        }

        public LevelItem GetLevelItem(string name)
        {
            if (levelItem != null && string.Compare(levelItem.Name, name, true) == 0)
                return levelItem;
            return null;
        }

        private static Level FindLevel(Level parent, string name)
        {
            if (string.Compare(parent.Name, name, true) == 0)
                return parent;
            foreach (IBusinessComponentItem item in parent.Items)
            {
                Level subLevel = item as Level;
                if (subLevel != null)
                {
                    Level found = FindLevel(subLevel, name);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        #endregion

        /// <summary>
        /// One AutoSize style for each column of the table, no more and no less.
        /// </summary>
        public static void RefreshColumns(Vallevan.Editors.Layout.Controls.Table table)
        {
            while (table.ColumnStyles.Count < table.ColumnCount)
                table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            while (table.ColumnStyles.Count > table.ColumnCount && table.ColumnStyles.Count > 0)
                table.ColumnStyles.RemoveAt(table.ColumnStyles.Count - 1);
        }

        public static void RefreshRows(Vallevan.Editors.Layout.Controls.Table table)
        {
            while (table.RowStyles.Count < table.RowCount)
                table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            while (table.RowStyles.Count > table.RowCount && table.RowStyles.Count > 0)
                table.RowStyles.RemoveAt(table.RowStyles.Count - 1);
        }
    }
}
