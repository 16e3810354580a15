/*
 * Builds a Windows Forms design surface from a layout model. BeginLoad stores the loader host and
 * wraps it in a DesignerHostFactory. CreateMainComponents then makes the root form and main table,
 * and LoadTable fills that table from the canvas's table. LoadTable hands each cell to
 * GetControlFromItem, which picks a control kind from the item's type and recurses for nested
 * tables, tabs, tab pages and groups. Bound attribute items are kept only when SetAttribute finds
 * their name in the level given to the constructor. The host is told loading has ended before the
 * main table is attached to the form.
 */
using System;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms;
using Vallevan.Layouts.AbstractRepresentation;
using Vallevan.LayoutEditor.Controls;
using Vallevan.Editors.Layout.Controls;

namespace Vallevan.Editors.Layout.Editor
{
    public class LayoutDesignerLoader : DesignerLoader
    {
        private IDesignerLoaderHost host;
        private RootForm form;
        private Vallevan.Layouts.AbstractRepresentation.LevelItem levelItem;
        private Table mainTable;
        private Vallevan.Layouts.AbstractRepresentation.CanvasItem canvas;
        private IControlFactory controlFactory;
        /// <summary>
        /// May be null, in which case grids are created without being populated.
        /// </summary>
        private Vallevan.Layouts.Editor.IItemProvider controlProvider;
        /// <summary>
        /// Used by SetAttribute to resolve the field names of bound items.
        /// </summary>
        Vallevan.AbstractRepresentation.BC.Level level;
        /// <summary>
        /// Set from the layout name and read only by CreateMainComponents to choose between the two
        /// main-table styles.
        /// </summary>
        bool isHorizontal;

        public IDesignerLoaderHost Host
        {
            get { return host; }
            set { host = value; }
        }

        public RootForm Form
        {
            get { return form; }
            set { form = value; }
        }

        public Table MainTable
        {
            get { return mainTable; }
            set { mainTable = value; }
        }

        public Vallevan.Layouts.AbstractRepresentation.CanvasItem Canvas
        {
            get { return canvas; }
            set { canvas = value; }
        }

        public Vallevan.Layouts.AbstractRepresentation.LevelItem LevelItem
        {
            get { return levelItem; }
            set { levelItem = value; }
        }

        public Vallevan.AbstractRepresentation.BC.Level Level
        {
            get { return level; }
            set { level = value; }
        }

        public bool IsHorizontal
        {
            get { return isHorizontal; }
            set { isHorizontal = value; }
        }

        public LayoutDesignerLoader(Vallevan.AbstractRepresentation.BC.Level level, Vallevan.Layouts.Editor.IItemProvider provider, Vallevan.Layouts.AbstractRepresentation.CanvasItem canvas, string layoutName)
        {
            this.canvas = canvas;
            this.controlProvider = provider;
            this.level = level;
            // For example, a layout named "Orders In Grid" gives true, and "Orders" gives false.
            this.isHorizontal = layoutName.Contains("In Grid");
        }

        public override void BeginLoad(IDesignerLoaderHost host)
        {
            this.host = host;
            // The factory has to exist before CreateMainComponents, because every control is
            // created through it.
            this.controlFactory = new DesignerHostFactory(host);
            CreateMainComponents();
            
            // Building happens between these calls and the matching ResumeLayout and
            // ContinuePainting at the end of the method.
            Common.Utils.StopPainting(form);
            form.SuspendLayout();
            // The form size is taken from the main table before any cells are loaded, plus 10
            // pixels in each direction. For example, a 300×200 table gives a 310×210 form.
            form.Height = mainTable.Height + 10;
            form.Width = mainTable.Width + 10;
            // A canvas without a table leaves the main table empty.
            if (canvas.Table != null)
            {
                LoadTable(mainTable, canvas.Table);
            }
            // The form's site name is available because the form was created through the host.
            // Loading is reported as successful with no errors.
            host.EndLoad(form.Site.Name, true, null);
            form.Controls.Add(mainTable);
            form.ResumeLayout();
            Common.Utils.ContinuePainting(form);
        }

        private void LoadTable(Table tableControl, Vallevan.Layouts.AbstractRepresentation.TableItem tableItem)
        {            
            // Existing styles are replaced by one AutoSize style per model column, and the same is
            // done for rows below. This keeps the style counts equal to the model's counts.
            tableControl.ColumnStyles.Clear();
            tableControl.ColumnCount = tableItem.Columns.Count;
            
            foreach (ColumnItem col in tableItem.Columns)
            {
                tableControl.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            }

            tableControl.RowStyles.Clear();
            tableControl.RowCount = tableItem.Rows.Count;
            
            foreach (RowItem row in tableItem.Rows)
            {
                tableControl.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            }

            // The column index is the cell's position within its row's cell list. A row with fewer
            // cells than the table has columns leaves the trailing columns empty.
            for (int row = 0; row < tableItem.Rows.Count; row++)
            {
                for (int col = 0; col < tableItem.Rows[row].Cells.Count; col++)
                {
                    CellItem cellItem = tableItem.Rows[row].Cells[col];
                    if (cellItem.Controls.Count > 0)
                    {                        
                        // Only the first control of a cell is shown. A null result, from an
                        // unknown item type or a failed build, leaves the cell empty.
                        Item itemControl = cellItem.Controls[0];
                        Control c = GetControlFromItem(itemControl);
                        if (c != null)
                        {
                            tableControl.Controls.Add(c, col, row);
                            tableControl.SetColumnSpan(c, cellItem.ColumnSpan);
                            tableControl.SetRowSpan(c, cellItem.RowSpan);
                        }
                    }
                }
            }
            tableControl.InitForDesign();
            Vallevan.Layouts.Editors.AbstractLayoutEditor.RefreshColumns(tableControl);
            Vallevan.Layouts.Editors.AbstractLayoutEditor.RefreshRows(tableControl);
            // The counts are reset from the style collections so that they match whatever styles
            // exist after the refresh calls.
            tableControl.RowCount = tableControl.RowStyles.Count;
            tableControl.ColumnCount = tableControl.ColumnStyles.Count;            
        }

        private Control GetControlFromItem(Item item)
        {
            // The first matching branch wins, and an item of no listed type returns null. Any
            // exception raised while building, including one from nested recursion, is swallowed,
            // so the failing item simply yields null.
            try
            {
                BoundedItem boundedItem = item as BoundedItem;
                if (boundedItem != null)
                {
                    // The control is named after the bound field's object name. That same name is
                    // then looked up in the level.
                    AttributeControl ctrl = controlFactory.CreateComponent<AttributeControl>(boundedItem.DataSourceField.Object.Name);
                    ctrl.Align = boundedItem.Align;
                    ctrl.LabelPosition = boundedItem.LabelPosition;
                    ctrl.Metadata = boundedItem.Metadata;
                    // If the attribute is not found in the level, the item produces no control at
                    // all.
                    if (SetAttribute(boundedItem.DataSourceField.Object.Name, ctrl))
                    {
                        return ctrl;
                    }
                    else
                    {
                        return null;
                    }
                }
                else if (item is TableItem)
                {
                    // Nested tables are filled through the same LoadTable recursion as the main
                    // table.
                    Table ctrl = controlFactory.CreateComponent<Table>(item.Name);
                    LoadTable(ctrl, item as TableItem);
                    return ctrl;
                }
                else if (item is Vallevan.Layouts.AbstractRepresentation.TabItem)
                {
                    // The tab receives the same factory used by this loader.
                    Vallevan.LayoutEditor.Controls.Tab ctrl = controlFactory.CreateComponent<Vallevan.LayoutEditor.Controls.Tab>(item.Name);
                    ctrl.ControlFactory = controlFactory;
                    ctrl.Metadata = item.Metadata;
                    this.LoadTab(ctrl, item as Vallevan.Layouts.AbstractRepresentation.TabItem);
                    return ctrl;
                }
                else if (item is Vallevan.Layouts.AbstractRepresentation.TabPageItem)
                {
                    TabPage tabPage = controlFactory.CreateComponent<TabPage>(item.Name);
                    LoadTabPage(tabPage, item as Vallevan.Layouts.AbstractRepresentation.TabPageItem);
                    // The tab caption is the description when it is non-empty, otherwise the item
                    // name. Groups, buttons and user controls below follow the same rule.
                    tabPage.Text = (item.Description != null && item.Description.Length > 0) ? item.Description : item.Name;
                    return tabPage;
                }
                else if (item is Vallevan.Layouts.AbstractRepresentation.LevelItem)
                {
                    Grid ctrl = controlFactory.CreateComponent<Grid>(item.Name);
                    // Without a provider, the grid keeps only its names and metadata.
                    if (controlProvider != null)
                    {
                        ctrl.CreateGrid(controlProvider.GetLevel(item.Name), controlProvider.GetLevelItem(item.Name));
                    }
                    ctrl.Name = item.Name;
                    ctrl.LevelName = item.Name;
                    ctrl.Metadata = item.Metadata;
                    return ctrl;
                }
                else if (item is GroupItem)
                {
                    Group ctrl = controlFactory.CreateComponent<Group>(item.Name);
                    ctrl.Text = (item.Description != null && item.Description.Length > 0) ? item.Description : item.Name;
                    GroupItem gi = item as GroupItem;
                    // A group whose table is null gets a null MainTable, because
                    // GetControlFromItem matches no branch for null. A table that fails to build
                    // gives the same result.
                    ctrl.MainTable = (GetControlFromItem(gi.Table) as Table);
                    ctrl.Metadata = gi.Metadata;
                    return ctrl;
                }
                else if (item is ButtonItem)
                {
                    ButtonControl ctrl = controlFactory.CreateComponent<ButtonControl>(item.Name);
                    ctrl.Text = (item.Description != null && item.Description.Length > 0) ? item.Description : item.Name;
                    ButtonItem gi = item as ButtonItem;
                    ctrl.Metadata = gi.Metadata;
                    return ctrl;
                }
                else if (item is UserItem)
                {
                    UserDefinedControl ctrl = controlFactory.CreateComponent<UserDefinedControl>(item.Name);
                    ctrl.Text = (item.Description != null && item.Description.Length > 0) ? item.Description : item.Name;
                    UserItem gi = item as UserItem;
                    ctrl.Metadata = gi.Metadata;
                    return ctrl;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        public bool SetAttribute(string attributeName, AttributeControl attributeControl)
        {
            Vallevan.AbstractRepresentation.BC.Level attLevel;
            // The level the attribute was found in is not used here.
            Vallevan.AbstractRepresentation.BC.AttributeItem attItem = level.GetAttribute(attributeName, out attLevel);
            if (attItem != null)
            {
                attributeControl.AttributeItem = attItem;
                // Label text is set only when the control shows a label.
                if (attributeControl.LabelPosition != LabelPosition.None)
                {
                    attributeControl.Component.Label.Text = attItem.Description;
                }
                // The control is named only on success. When it returns false, the control is left
                // as it was.
                attributeControl.Name = attributeName;
                return true;
            }
            return false;
        }
        private void LoadTabPage(TabPage tabPage, Vallevan.Layouts.AbstractRepresentation.TabPageItem tabPageItem)
        {
            if (tabPageItem.Table != null)
            {
                // If the nested table cannot be built, the null result throws on the next line.
                // The catch in GetControlFromItem then turns the whole page into null, and LoadTab
                // skips it.
                Table table = GetControlFromItem(tabPageItem.Table) as Table;
                table.BackColor = System.Drawing.Color.AliceBlue;
                table.Dock = DockStyle.Fill;
                table.AutoScroll = true;
                tabPage.Controls.Add(table);
                table.Dock = DockStyle.Fill;
            }
        }

        private void LoadTab(Vallevan.LayoutEditor.Controls.Tab tab, Vallevan.Layouts.AbstractRepresentation.TabItem tabItem)
        {
            // Init runs before pages are added; a page that fails to load is skipped.
            tab.Init(tabItem);
            foreach (Vallevan.Layouts.AbstractRepresentation.TabPageItem tabPageItem in tabItem.Pages)
            {                
                TabPage page = GetControlFromItem(tabPageItem) as TabPage;
                if (page != null)
                {
                    tab.TabPages.Add(page);
                }
            }
        }

        private void CreateMainComponents()
        {
            // The root form is named "Canvas" and the main table "MainTable". Both are fixed names
            // passed to the host.
            form = controlFactory.CreateComponent<RootForm>("Canvas");
            mainTable = controlFactory.CreateComponent<Table>("MainTable");
            
            // Horizontal layouts use zero padding on both form and table. Other layouts get a
            // 20-pixel left and top margin and a tinted background. Both fill the form.
            if (isHorizontal)
            {
                form.Padding = new System.Windows.Forms.Padding(0);
                mainTable.Padding = new System.Windows.Forms.Padding(0);
                mainTable.Dock = DockStyle.Fill;
            }
            else
            {
                mainTable.Margin = new System.Windows.Forms.Padding(20, 20, 0, 0);
                mainTable.BackColor = System.Drawing.Color.AliceBlue;
                mainTable.Dock = DockStyle.Fill;
            }
        }

        public override void Dispose()
        {
            // Only the references held by the loader are cleared here.
            host = null;
            form = null;
            canvas = null;
            controlProvider = null;
            controlFactory = null;
            level = null;
            levelItem = null;
        }
    }
}
