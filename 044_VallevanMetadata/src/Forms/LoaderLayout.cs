/*
 * Builds an in-memory form model from a Level's layout canvas and then works out the table cell,
 * row and column spans of every control. GetForm and GetWebForm first store the version id and a
 * desktop or web type factory in the static ControlTypeFactory. Each call overwrites that
 * process-wide state, so the last call's version applies to later builds. They then call AddLevel,
 * which descends through AddTable, AddRow, AddControls and AddItem. AddItem dispatches on the
 * item's type and recurses back into AddTable for groups, tab pages and nested tables. After each
 * table's columns are filled, AdaptSpans adds rows for vertical labels and grid buttons, adds
 * columns for horizontal labels, and finally places each FieldRow's label and field.
 */
using System;
using System.Collections;
using System.Collections.Generic; 
using System.IO;
using System.Xml.Serialization;
using Vallevan.Patterns;

using Vallevan.Layouts.AbstractRepresentation;
using Vallevan.Layouts.Visitors;
using Vallevan.Layouts.Builders;
using Vallevan.Metadata.Forms.Controls;
using Vallevan.Metadata.Adapters;
using Vallevan.Metadata.Forms.Infragistics;
using Vallevan.AddIns.Definition;
using Vallevan.AddIns.Definition.Objects;


namespace Vallevan.Metadata.Forms
{
    /// <summary>
    /// Gets metadata for .NET forms given the objects model
    /// </summary>
    public sealed class LoaderLayout
    {
        /// <summary>
        /// Not used class constructor
        /// </summary>
        private LoaderLayout()
        {
        }

        #region Public Methods

        /// <summary>
        /// Gets the desktop form definition of a level.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="componentsNamespace">Namespace which contains the User components which may be included inside the layout</param>
        /// <returns></returns>
        public static Form GetForm(Level level, string componentsNamespace)
        {
            // Both short overloads pass the fixed id into the UISettings overload, so settings
            // loading and factory setup happen in one place.
            return GetForm(level, componentsNamespace, "2005.1");   //infrgistics 2005.1 - CLR1.1
        }

        /// <summary>
        /// Gets the desktop form definition of a level.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="componentsNamespace">Namespace which contains the User components which may be included inside the layout</param>
        /// <param name="infragisticsWinVersionsId">Infragistics versions id(i.e., "2005.1")</param>
        /// <returns></returns>
        public static Form GetForm(Level level, string componentsNamespace, string infragisticsWinVersionsId)
        {
            // Settings come from the add-ins config XML when that file exists; otherwise a default
            // UISettings carrying only the namespace is used.
            UISettings uiSettings = GetUISettings(componentsNamespace);
            return GetForm(level, uiSettings, infragisticsWinVersionsId);
        }

        /// <summary>
        /// Gets the desktop form definition of a level.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="uiSettings"></param>
        /// <param name="infragisticsWinVersionsId">Infragistics versions id(i.e., "2005.1")</param>
        /// <returns></returns>
        public static Form GetForm(Level level, UISettings uiSettings, string infragisticsWinVersionsId)
        {
            //Loading environment visual controls
            ControlTypeFactory.InfragisticsVersion = infragisticsWinVersionsId;
            // The factory is static, so this assignment also affects any other form built
            // afterwards in the same process until another GetForm or GetWebForm call replaces it.
            ControlTypeFactory.Factory = new InfragisticsWinTypeFactory(infragisticsWinVersionsId);

            // The Form is created for the level passed in, and AddLevel then fills it from that
            // same level's canvas.
            Form form = new Form(level);
            form.UISettings = uiSettings;

            //Loading form
            AddLevel(form, level);

            return form;
        }

        /// <summary>
        /// Gets the web form definition of a level.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="componentsNamespace">Namespace which contains the User components which may be included inside the layout</param>
        /// <returns></returns>
        public static Form GetWebForm(Level level, string componentsNamespace)
        {
            return GetWebForm(level, componentsNamespace, "2005.1");   //infrgistics 2005.1 - CLR1.1
        }

        /// <summary>
        /// Gets the web form definition of a level.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="componentsNamespace">Namespace which contains the User components which may be included inside the layout</param>
        /// <param name="infragisticsWebVersionsId">Infragistics versions id(i.e., "2005.1")</param>
        /// <returns></returns>
        public static Form GetWebForm(Level level, string componentsNamespace, string infragisticsWebVersionsId)
        {
            UISettings uiSettings = GetUISettings(componentsNamespace);
            return GetWebForm(level, uiSettings, infragisticsWebVersionsId);
        }

        /// <summary>
        /// Gets the web form definition of a level.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="uiSettings"></param>
        /// <param name="infragisticsWebVersionsId">Infragistics versions id(i.e., "2005.1")</param>
        /// <returns></returns>
        public static Form GetWebForm(Level level, UISettings uiSettings, string infragisticsWebVersionsId)
        {
            //Loading environment visual controls
            ControlTypeFactory.InfragisticsVersion = infragisticsWebVersionsId;
            // This differs from the desktop path only in the factory type; the build that follows
            // is the same.
            ControlTypeFactory.Factory = new InfragisticsWebTypeFactory(infragisticsWebVersionsId);

            Form form = new Form(level);
            form.UISettings = uiSettings;

            //Loading form
            AddLevel(form, level);

            return form;
        }

        /// <summary>
        /// Gets Form for a framework object provider
        /// </summary>
        /// <param name="frameworkObject"></param>
        /// <param name="componentsNamespace"></param>
        /// <returns></returns>
        public static Form GetProviderForm(FrameworkObject frameworkObject, string componentsNamespace)
        {
            UISettings uiSettings = GetUISettings(componentsNamespace);
            return GetProviderForm(frameworkObject, uiSettings);
        }

        /// <summary>
        /// Gets Form for a framework object provider
        /// </summary>
        /// <param name="frameworkObject"></param>
        /// <param name="uiSettings"></param>
        /// <returns></returns>
        public static Form GetProviderForm(FrameworkObject frameworkObject, UISettings uiSettings)
        {
            // Provider forms skip the canvas entirely. They list the provider's parameters one per
            // row and place the object's user control grid below them.
            Form form = new Form(frameworkObject.RootLevel);
            // The flag is switched off on the settings object before it is attached to the
            // provider form.
            uiSettings.UISettingBCInForm = false;
            form.UISettings = uiSettings;

            //Loading Parameters in Form
            int i = 0;
            // The container is reset to the form on every pass, so all parameter rows are direct
            // children of the form.
            Container container;
            FieldRow field;

            // i counts only the parameters that are shown, so rows stay contiguous. With
            // parameters A, B (fixed) and C, A goes to row 0, C to row 1 and the grid to row 2.
            foreach (AttributeItem attribute in frameworkObject.ParameterCollection)
            {
                container = form;

                // A parameter whose fixed-value property has any text is skipped, because its
                // value is not meant to be entered by the user.
                if (attribute.GetCustomPropertyNotNull("Vallevan.FixedValue").Length <= 0)  //don't show fixed values
                {
                    // Each visible parameter becomes a one-cell FieldRow in column 0 at row i.
                    field = new FieldRow(attribute, container, i);
                    field.Location.TableLocation = new TablePoint(0, i, 1, 1);
                    container.AddChild(field);
                    i++;
                }
            }

            //Loading the UserControl instance for the FrameworkObject
            UserControlGrid grid = new UserControlGrid(frameworkObject.ObjectName, frameworkObject.RootLevel, form);
            // The grid spans both form columns in the first row after the last parameter, which is
            // why the form reports two columns and i + 1 rows.
            grid.Location.TableLocation = new TablePoint(0, i, 2, 1);
            form.AddChild(grid);

            // SetFieldRowPositions runs after widths are fixed. With a horizontal label it puts
            // the label in column 0 and the field in column 1 of each parameter row.
            form.SetFixedWidths();
            SetFieldRowPositions(form);

            form.ColumnCount = 2;
            form.RowCount = i + 1;

            return form;
        }
        #endregion

        #region Private Methods

        #region GetAttributeInfo
        /// <summary>
        /// Returns the group custom property as text, or an empty string when the property is
        /// absent.
        /// </summary>
        private static string GetGroupName(IStructureItem att)
        {
            if (att.CustomProperties["Vallevan.Group"] != null)
                return att.CustomProperties["Vallevan.Group"].ToString();
            else
                return "";
        }

        private static string GetVirtualGroupName(IStructureItem att)
        {
            if (att.CustomProperties["Vallevan.VirtualGroup"] != null)
                return att.CustomProperties["Vallevan.VirtualGroup"].ToString();
            else
                return "";
        }

        /// <summary>
        /// A missing property gives 0. A present but non-numeric value makes Convert.ToInt32 throw
        /// FormatException.
        /// </summary>
        private static int GetGroupColumnNumber(IStructureItem att)
        {
            if (att.CustomProperties["Vallevan.GroupColumn"] != null)
                return Convert.ToInt32(att.CustomProperties["Vallevan.GroupColumn"]);
            else
                return 0;
        }

        private static int GetTabColumnNumber(IStructureItem att)
        {
            if (att.CustomProperties["Vallevan.TabColumn"] != null)
                return Convert.ToInt32(att.CustomProperties["Vallevan.TabColumn"]);
            else
                return 0;
        }


        private static string GetTabName(IStructureItem att)
        {
            if (att.CustomProperties["Vallevan.Tab"] != null)
                return att.CustomProperties["Vallevan.Tab"].ToString();
            else
                return "";
        }

        private static string GetTabPageName(IStructureItem att)
        {
            if (att.CustomProperties["Vallevan.TabPage"] != null)
                return att.CustomProperties["Vallevan.TabPage"].ToString();
            else
                return "";
        }


        /// <summary>
        /// This method gets custom settings for the UI from a file which is loaded
        /// </summary>
        ///<param name="componentsNamespace"></param>
        /// <returns></returns>
        public static UISettings GetUISettings(string componentsNamespace)
        {
            // The file is looked up as Config\Forms.UISettings.xml under the add-ins data
            // directory.
            string filename = "Forms.UISettings.xml";
            // This default survives only when no config file exists.
            UISettings uiSettings = new UISettings(componentsNamespace);

            FileUtilAddins fu = new FileUtilAddins();

            FileInfo fi = new FileInfo(Path.Combine(Path.Combine(fu.AddInsDataDirectory, "Config\\"), filename));
            // A malformed file makes Deserialize throw, and the exception reaches the caller.
            if (fi.Exists)
            {
                FileStream fs = new FileStream(fi.FullName, FileMode.Open, FileAccess.Read, FileShare.Read);
                XmlSerializer xs = new XmlSerializer(typeof(UISettings));
                uiSettings = (UISettings)xs.Deserialize(fs);
                // The deserialized object replaces the default, so the caller's namespace is
                // applied again here; otherwise the value stored in the file would be used.
                uiSettings.ComponentProjectNameSpace = componentsNamespace;
                fs.Close();
            }

            return uiSettings;
        }

        #endregion

        #region Loading Level Interface
        private static void AddLevel(Container container, Level level)
        {
            CanvasItem canvasItem;
            // GetCanvas falls back to a generated "Normal" layout, so a level without a saved
            // layout still gets a form.
            canvasItem = GetCanvas(level);

            // A canvas that has no table leaves the container empty.
            if (canvasItem.Table != null)
            {
                AddTable(canvasItem.Table, container, level);
            }
        }


        private static void AddTable(TableItem tableItem, Container container, Level level)
        {
            #region New Table in Tab or Container
            // The name joins the level and container names, so level "Orders" in container "Form1"
            // gives "VirtualGroup_Orders_Form1". The group is only placed in the tree when the
            // container is a Form or TabPage.
            VirtualGroup virtualGroupContainer = new VirtualGroup("VirtualGroup_" + level.Name + "_" + container.Name, container);
            // A Form or TabPage is given a wrapper: container, then one Column, then the
            // VirtualGroup, then the table's columns. Groups and plain columns receive the table's
            // columns directly.
            bool tabOrForm = (container is Form || container is TabPage);
            if (tabOrForm)
            {
                //Create new column for the virtual group
                Column column = new Column(1, container);
                // The wrapper column sits at column 0 of the container, and the virtual group is
                // placed at column 0 of this wrapper column.
                column.Location.TableLocation = new TablePoint(0, 0, 1, 1);
                container.AddChild(column);
                virtualGroupContainer.Location.TableLocation = new TablePoint(0, 0, 1, 1);
                column.AddChild(virtualGroupContainer);
            }
            #endregion

            // One Column is made per table column. It is numbered from 1 and placed at X = i;
            // AddRow uses Number - 1 to choose the cell.
            for (int i = 0; i < tableItem.Columns.Count; i++)
            {
                //the Column for the Container
                Column column = new Column(i + 1, container);

                // In the wrapped case this second Column replaces the first so that its parent is
                // the virtual group rather than the outer container.
                if (tabOrForm)
                    column = new Column(i + 1, virtualGroupContainer);

                //locate the column in the Container's table
                column.Location.TableLocation = new TablePoint(i, 0, 1, 1);

                // Every row is visited once per column. ColumnNumber and RowNumber are overwritten
                // on each pass so that AddRow sees the current (i, j).
                for (int j = 0; j < tableItem.Rows.Count; j++)
                {
                    RowItem rowItem = tableItem.Rows[j];
                    rowItem.ColumnNumber = i;
                    rowItem.RowNumber = j;
                    AddRow(rowItem, column, level);
                }

                if (tabOrForm)
                    virtualGroupContainer.AddChild(column);
                else
                    container.AddChild(column);
            }

            // The counts start at the table's own size; AdaptSpans then enlarges them for labels
            // and buttons.
            container.ColumnCount = tableItem.Columns.Count;
            container.RowCount = tableItem.Rows.Count;
            virtualGroupContainer.ColumnCount = tableItem.Columns.Count;
            virtualGroupContainer.RowCount = tableItem.Rows.Count;

            if (tabOrForm)
            {
                // Spans are adapted on the virtual group, and its enlarged counts are copied back
                // so the outer Form or TabPage reports the same grid size.
                AdaptSpans(tableItem, virtualGroupContainer);
                container.ColumnCount = virtualGroupContainer.ColumnCount;
                container.RowCount = virtualGroupContainer.RowCount;
            }
            else
            {
                AdaptSpans(tableItem, container);
            }

        }

        private static void AddRow(RowItem row, Column column, Level level)
        {
            // Short rows are tolerated. In a 3-column table, a row with 2 cells gives Number - 1 =
            // 2 for column 3, which is not below 2, so that cell is skipped.
            if (column.Number - 1 < row.Cells.Count)
            {
                // Every control in the cell is added to this column, so a cell's controls belong
                // to the column that represents its table column.
                CellItem cell = row.Cells[column.Number - 1];
                List<FormControl> controls = AddControls(cell, column, level);

                foreach (FormControl control in controls)
                {
                    // All controls from one cell share the same cell position and the cell's
                    // spans. Nested tables return null and so get no location here.
                    control.Location.TableLocation = new TablePoint(row.ColumnNumber, row.RowNumber, cell.ColumnSpan, cell.RowSpan);

                    Grid grid = control as Grid;
                    if (grid != null && grid.Buttons != null)
                    {
                        // The buttons start on the grid's cell; CalculateVerticalLocations later
                        // moves them one row down by incrementing their Y.
                        grid.Buttons.Location.TableLocation = control.Location.TableLocation.Clone();
                    }
                }
            }
        }

        private static List<FormControl> AddControls(CellItem cell, Column column, Level level)
        {
            List<FormControl> controls = new List<FormControl>();
            FormControl control;

            foreach (Item item in cell.Controls)
            {
                // AddItem returns null for nested tables, unknown item types, missing sub-levels
                // and bound items whose attribute is not found, so none of these are positioned by
                // AddRow.
                control = AddItem(item, column, level);
                if (control != null)
                {
                    controls.Add(control);
                }
            }

            return controls;
        }

        private static FormControl AddItem(Item control, Container column, Level level)
        {
            // Matching uses the exact runtime type, so a subclass of any of these item types falls
            // through to the final null branch.
            if (control.GetType() == typeof(TabItem))
            {
                return AddTab((TabItem)control, column, level);
            }
            else
                if (control.GetType() == typeof(TableItem))
                {
                    // A nested table adds its own columns into this column and then returns null
                    // at the end of the method.
                    AddTable((TableItem)control, column, level);
                }
                else
                    if (control.GetType() == typeof(GroupItem))
                    {
                        return AddGroup((GroupItem)control, column, level);
                    }
                    else
                        if (control.GetType() == typeof(UserItem))
                        {
                            return AddUserCustomControl((UserItem)control, column, level);
                        }
                        else
                            if (control.GetType() == typeof(ButtonItem))
                            {
                                return AddUserCustomButton((ButtonItem)control, column, level);
                            }
                            else
                                if (control.GetType() == typeof(BoundedItem))
                                {
                                    return AddBoundedItem((BoundedItem)control, column, level);
                                }
                                else
                                    if (control.GetType() == typeof(LevelItem))
                                    {
                                        // The LevelItem's name is resolved to a level of the
                                        // framework object, and the grid is built for that level
                                        // rather than the current one.
                                        Vallevan.Metadata.Level levelSubLevel = level.FrameworkObject.FindLevelByLevelName(control.Name);
                                        if (levelSubLevel != null)
                                            return AddGrid((LevelItem)control, column, levelSubLevel);
                                        else
                                            return null;
                                    }
                                    else
                                    {
                                        return null;
                                    }

            return null;
        }


        private static Group AddGroup(GroupItem groupItem, Container container, Level level)
        {
            // An empty or null description falls back to the item's name; the same rule is used
            // for custom controls, buttons and tab pages.
            string description = groupItem.Description != null && groupItem.Description.Length > 0 ? groupItem.Description : groupItem.Name;
            Group group = new Group(groupItem.Name, description, container);

            // The group's inner table is built before the group is attached to its container.
            AddTable(groupItem.Table, group, level);

            container.AddChild(group);

            // The metadata string is deserialized and each property is copied into the control's
            // MetadataProperties table.
            if (groupItem.Metadata != null && groupItem.Metadata != "")
                SetMetadataValues(ObjectMetadata.Deserialize(groupItem.Metadata), group.MetadataProperties);

            return group;
        }

        private static UserCustomControl AddUserCustomControl(UserItem userItem, Container container, Level level)
        {
            string description = userItem.Description != null && userItem.Description.Length > 0 ? userItem.Description : userItem.Name;
            UserCustomControl userCustomControl = new UserCustomControl(userItem.Name, description, container);

            container.AddChild(userCustomControl);

            if (userItem.Metadata != null && userItem.Metadata != "")
                SetMetadataValues(ObjectMetadata.Deserialize(userItem.Metadata), userCustomControl.MetadataProperties);

            return userCustomControl;
        }

        private static UserCustomButton AddUserCustomButton(ButtonItem buttonItem, Container container, Level level)
        {
            string description = buttonItem.Description != null && buttonItem.Description.Length > 0 ? buttonItem.Description : buttonItem.Name;
            UserCustomButton userCustomButton = new UserCustomButton(buttonItem.Name, description, container);

            container.AddChild(userCustomButton);

            if (buttonItem.Metadata != null && buttonItem.Metadata != "")
                SetMetadataValues(ObjectMetadata.Deserialize(buttonItem.Metadata), userCustomButton.MetadataProperties);

            return userCustomButton;
        }


        private static FormControl AddGrid(LevelItem control, Container container, Level level)
        {
            // The grid is named from the level, so level "Lines" gives "LevelLines".
            Grid grid = new Grid("Level" + level.Name, level, container);

            container.AddChild(grid);

            // Columns come from the level's grid layout when one exists, otherwise from its
            // attributes.
            grid.Columns = GetGridColumns(level);

            // Buttons become a sibling of the grid in the same container, not a child of the grid.
            AddButtons(grid, container, level);

            if (control.Metadata != null && control.Metadata != "")
                SetMetadataValues(ObjectMetadata.Deserialize(control.Metadata), grid.MetadataProperties);

            return grid;
        }


        /// <summary>
        /// Gets the grid columns for a level definition.
        /// If the level does not have LevelItem defined, the columns are taken from the level attributes.
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public static List<string> GetGridColumns(Level level)
        {
            // The grid layout is looked up under the level's LevelName; a null result sends
            // GetGridColumns to the attribute-based default.
            LevelItem levelItem = GetLevelItem(level);

            return GetGridColumns(level, levelItem);
        }

        /// <summary>
        /// Gets the grid columns for a level definition.
        /// If the level item is null, the columns are taken from the level attributes.
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        private static List<string> GetGridColumns(Level level, LevelItem levelItem)
        {
            List<string> columns = new List<string>();

            if (levelItem != null)
            {
                // Columns are de-duplicated by field name, keeping the order of first occurrence.
                foreach (BoundedItem column in levelItem.Columns)
                {
                    if (!columns.Contains(column.DataSourceField.Object.Name))
                        columns.Add(column.DataSourceField.Object.Name);
                }

            }
            else
            {
                GetGridColumsDefault(columns, level);
            }

            return columns;
        }

        private static void GetGridColumsDefault(List<string> columns, Level level)
        {
            foreach (AttributeItem attribute in level.AttributeItems)
            {
                if (!attribute.IsAnyParentLevelKey)                // ignore  keys from parents(keys coming from parents normal relationship)
                {
                    if (!(attribute.IsKey && (attribute.AutoGenerated && attribute.DataType == VallevanType.Guid
                        || (attribute.IsNumeric || attribute.IsInteger) && attribute.AutoNumber && level.IsRoot)))   //do not show auto increment keys
                    {
                        if (!columns.Contains(attribute.Name))
                            columns.Add(attribute.Name);
                    }
                }
            }

            // Child levels are walked depth first, and their attributes are appended after the
            // parent's. Names already present are not added again.
            foreach (Level subLevel in level.LevelItems)
            {
                GetGridColumsDefault(columns, subLevel);
            }

        }

        /// <summary>
        /// Gets the form fields for a level definition.  
        /// If the level does not have Canvas defined, the fields are taken from the level attributes.
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public static List<string> GetFormAttributes(Level level)
        {
            // The layout is looked up as LevelName + ":Normal", for example "Orders:Normal", the
            // same key GetCanvas uses.
            CanvasItem canvas = level.GetLayout(level.LevelName + ":Normal");

            return GetFormAttributes(level, canvas);
        }

        /// <summary>
        /// Gets the form fields for a level definition. 
        /// If canvas is null, the fields are taken from the level attributes.
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        private static List<string> GetFormAttributes(Level level, CanvasItem canvas)
        {
            List<string> fields = new List<string>();

            // Layout fields are gathered by a visitor over the canvas. This path has no Contains
            // check, unlike the default path.
            if (canvas != null && canvas.Table != null)
            {
                AttributesInLayoutVisitor attributes = new AttributesInLayoutVisitor();

                canvas.Accept(attributes);

                foreach (BoundedItem attribute in attributes.Attributes)
                {
                    fields.Add(attribute.DataSourceField.Object.Name);
                }
            }
            else
            {
                // Without a canvas table, the fields come from the level's own attributes only;
                // child levels are not visited.
                GetFormAttributesDefault(fields, level);
            }

            return fields;
        }

        /// <summary>
        /// Gets the form fields in a level.
        /// </summary>
        /// <param name="level"></param>
        private static void GetFormAttributesDefault(List<string> fields, Level level)
        {
            foreach (AttributeItem attribute in level.AttributeItems)
            {
                if (!(attribute.IsKey && (attribute.AutoNumber || attribute.AutoGenerated)))    //do not show auto increment keys
                {
                    if (!attribute.IsAnyParentLevelKey && !fields.Contains(attribute.Name))       // ignore  keys from parents(keys coming from parents normal relationship)
                    {
                        fields.Add(attribute.Name);
                    }
                }
            }
        }

        private static void AddButtons(Grid grid, Container container, Level level)
        {
            // Levels edited directly in the grid get no separate button bar.
            if (!level.EditInDataGrid)
            {
                GridButtons buttons = new GridButtons(grid, level, container);

                container.AddChild(buttons);
            }
        }
        #endregion

        #region Loading Items(Buttons, tabs)
        private static Container AddBoundedItem(BoundedItem boundedItem, Container parent, Level level)
        {
            // The attribute is resolved by field name within the current level only. No match
            // yields null, and the cell gets no control.
            AttributeItem item = level.FindAttributeByName(boundedItem.DataSourceField.Object.Name);
            if (item != null)
            {
                // The FieldRow is created at (0, 0); AddRow assigns its real table location
                // afterwards.
                FieldRow field = new FieldRow(item, parent, 0);
                field.Location.XYLocation = new Point(0, 0);
                // The item's alignment is applied to both the label and the field editor.
                field.Label.AnchorStyle = boundedItem.Align;
                field.Field.AnchorStyle = boundedItem.Align;
                field.LabelPosition = boundedItem.LabelPosition;
                parent.AddChild(field);

                if (boundedItem.Metadata != null && boundedItem.Metadata != "")
                {
                    // The same metadata is deserialized three times and written into the row, the
                    // label and the field, so each holds its own entries.
                    SetMetadataValues(ObjectMetadata.Deserialize(boundedItem.Metadata), field.MetadataProperties);
                    SetMetadataValues(ObjectMetadata.Deserialize(boundedItem.Metadata), field.Label.MetadataProperties);
                    SetMetadataValues(ObjectMetadata.Deserialize(boundedItem.Metadata), field.Field.MetadataProperties);
                }

                return field;
            }

            return null;
        }

        private static Container AddTab(TabItem control, Container column, Level level)
        {
            // Unlike its pages, the tab uses Description as given, with no fallback to the name.
            Tab tab = new Tab(control.Name, control.Description, column);

            foreach (TabPageItem page in control.Pages)
            {
                string description = page.Description != null && page.Description.Length > 0 ? page.Description : page.Name;
                TabPage tabPage = new TabPage(page.Name, description, tab);
                // A page table goes through AddItem to AddTable with a TabPage container, so it
                // takes the wrapped virtual-group path.
                AddItem(page.Table, tabPage, level);

                // The page is attached to the tab only after its contents have been built.
                tab.AddChild(tabPage);
            }

            column.AddChild(tab);

            if (control.Metadata != null && control.Metadata != "")
                SetMetadataValues(ObjectMetadata.Deserialize(control.Metadata), tab.MetadataProperties);

            return tab;
        }

        private static void SetMetadataValues(ObjectMetadata obj, Hashtable metadata)
        {
            foreach (PropertyInstance property in obj.Properties)
            {
                // Assigning through the indexer overwrites an existing key, so later metadata
                // replaces earlier values of the same name.
                metadata[property.Name] = obj.GetPropertyValue(property.Name);
            }
        }
        #endregion
        #endregion

        #region Helpers
        public static CanvasItem GetCanvas(Level level)
        {
            // When no saved "Normal" layout exists, DefaultBuilder generates one from an adapted
            // copy of the level.
            CanvasItem canvasItem = level.GetLayout(level.LevelName + ":Normal");
            if (canvasItem == null)
            {
                DefaultBuilder defaultCanvasGenerator = new DefaultBuilder();
                canvasItem = defaultCanvasGenerator.GenerateDefault(LevelAdapter.Adapt(level), "Normal", "");
            }

            return canvasItem;
        }

        public static LevelItem GetLevelItem(Level level)
        {
            LevelItem levelItem = level.GetGridLayout(level.LevelName);

            return levelItem;
        }
        #endregion

        #region Layout and Span Calculations

        private static void AdaptSpans(TableItem tableItem, Container container)
        {
            // The order matters. Rows are inserted first, then columns, and FieldRow inner
            // positions last, because those positions copy the final spans.
            CalculateVerticalLocations(container);

            CalculateHorizontalLocations(container);

            SetFieldRowPositions(container);
        }

        /// <summary>
        /// Calculates the Container and the FormControls Y spans, and modifies the locations of the controls accordingly. 
        /// </summary>
        /// <param name="container">Container which will now hold the new location of the controls</param>
        private static void CalculateVerticalLocations(Container container)
        {
            #region Grid buttons
            GridButtons buttons;

            // Each button bar directly in this container moves one row below its grid, and the
            // container gains a row. For example, a grid at Y = 2 keeps Y = 2 while its buttons
            // move to Y = 3.
            foreach (GridButtons teste in container.GetAllFromTypeNotInSubContainers(typeof(GridButtons)))
            {
                buttons = teste;
                buttons.Location.TableLocation.Y += 1;
                container.RowCount += 1;

                // Other controls at or below the buttons' new row are pushed down one so they do
                // not overlap.
                FixLocationRowsBelow(buttons.Container, buttons);
            }
            #endregion

            #region For FieldRows m=Multiline
            int iterationsCount;
            // A FieldRow with a vertical label needs two rows, label above field. Each row holding
            // one adds a row to the container, and FixRowsAndSpans pushes the rows below it down.
            if (HasAttributesWithLabelVertical(container))
            {
                iterationsCount = 0;
                int rowCountCheck = container.RowCount;

                for (int i = 0; i < rowCountCheck; i++)
                {

                    if (HasAttributesWithLabelVertical(container, i))
                    {
                        iterationsCount++;
                        container.RowCount += 1;
                    }

                    FixRowsAndSpans(container, i);
                }

                // Rows pushed past the original count are handled here. The bound is re-read on
                // every pass, so each newly found row extends the loop. For example, with 2 rows
                // both vertical: row 0 adds a row and moves row 1 to 2; row 1 is then empty; this
                // loop finds row 2, adds a row and ends with RowCount 4.
                for (int i = rowCountCheck; i < rowCountCheck + iterationsCount; i++)
                {
                    if (HasAttributesWithLabelVertical(container, i))
                    {
                        iterationsCount++;
                        container.RowCount += 1;
                    }

                    FixRowsAndSpans(container, i);
                }
            }
            #endregion

            #region Adding control extra row at bottom of container
            // The loop body runs once, for the last row only. If that row holds field rows and
            // none of them is expandable, one spare row is added at the bottom.
            int maxRowCount = container.RowCount;
            for (int i = maxRowCount - 1; i < maxRowCount; i++)
            {
                if (HasAttributesAndNotMultilineAttributes(container, i))
                {
                    container.RowCount += 1;
                }
            }
            #endregion
        }

        private static void FixLocationRowsBelow(Container container, GridButtons buttons)
        {
            foreach (FormControl control in container.GetAllFromTypeNotInSubContainers(typeof(FormControl)))
            {
                // Only this particular button bar is excluded from the shift.
                if (!(control is GridButtons && control.Equals(buttons)))
                {
                    // The comparison is >=, so a control already on the buttons' new row also
                    // moves down.
                    if (control.Location.TableLocation.Y >= buttons.Location.TableLocation.Y)
                        control.Location.TableLocation.Y += 1;
                }
            }
        }

        private static bool HasAttributesWithLabelVertical(Container container)
        {
            foreach (FieldRow fieldRows in container.GetAllFromTypeNotInSubContainers(typeof(FieldRow)))
            {
                if (fieldRows.LabelPosition == LabelPosition.Vertical)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// This checks only the controls whose Y equals rowNumber; controls that span into the row
        /// from above are not considered.
        /// </summary>
        private static bool HasAttributesWithLabelVertical(Container container, int rowNumber)
        {
            foreach (FormControl control in ChildWithSameRow(container, rowNumber))
            {
                FieldRow field = control as FieldRow;

                if (field != null)
                {
                    if (field.LabelPosition == LabelPosition.Vertical)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A single expandable FieldRow in the row makes the result false, even when other field
        /// rows are present.
        /// </summary>
        private static bool HasAttributesAndNotMultilineAttributes(Container container, int rowNumber)
        {
            bool hasAttribute = false;
            FieldRow field;

            foreach (FormControl control in ChildWithSameRow(container, rowNumber))
            {
                field = control as FieldRow;

                if (field != null)
                {
                    if (field.IsExpandableControl)
                        return false;
                    else
                    {
                        hasAttribute = true;
                    }
                }
            }

            return hasAttribute;
        }

        /// <summary>
        /// The results are produced lazily and rescan the container on each call, so they reflect Y
        /// changes made between calls.
        /// </summary>
        private static IEnumerable ChildWithSameRow(Container container, int rowNumber)
        {
            foreach (FormControl control in container.GetAllFromTypeNotInSubContainers(typeof(FormControl)))
            {
                if (control.Location.TableLocation.Y == rowNumber)
                    yield return control;
            }
        }

        private static void FixRowsAndSpans(Container container, int startRow)
        {
            bool labelTypeIsVertical = HasAttributesWithLabelVertical(container, startRow);
            int spanOffset;

            foreach (FormControl control in ChildWithSameRow(container, startRow))
            {
                // A control spanning several rows gains one row for each later vertical-label row
                // it covers. A control at Y = 0 with SpanY 3, where rows 1 and 2 are vertical,
                // becomes SpanY 5.
                if (control.Location.TableLocation.SpanY > 1)
                {
                    spanOffset = 0;
                    for (int rowNum = startRow + 1; rowNum < container.RowCount; rowNum++)
                    {
                        if (HasAttributesWithLabelVertical(container, rowNum) && control.Location.TableLocation.Y + control.Location.TableLocation.SpanY - 1 >= rowNum)
                        {
                            spanOffset += 1;
                        }
                    }

                    control.Location.TableLocation.SpanY += spanOffset;
                }


                FieldRow field = control as FieldRow;
                // In a row with a vertical-label field, other controls (except virtual containers)
                // grow one row to match the two-row field. A label belonging to a vertical-label
                // FieldRow is skipped.
                if (field == null && labelTypeIsVertical != false && !control.IsVirtualContainer())
                {
                    Label label = control as Label;
                    if (label != null && label.ParentControl != null)
                    {
                        FieldRow labelWithParent = label.ParentControl as FieldRow;
                        if (labelWithParent == null || labelWithParent.LabelPosition != LabelPosition.Vertical)
                            control.Location.TableLocation.SpanY += 1;
                    }
                    else
                        control.Location.TableLocation.SpanY += 1;
                }
                else if (labelTypeIsVertical && field != null)
                {
                    // Field rows in the same row whose label is not vertical also grow by one row
                    // to match.
                    if (field.LabelPosition != LabelPosition.Vertical)
                        field.Location.TableLocation.SpanY += 1;
                }
            }

            if (labelTypeIsVertical)
            {
                // Controls are moved from the bottom up, starting at the already enlarged
                // RowCount. A control moved to row r + 1 is therefore not found again when row r +
                // 1 is processed.
                for (int rowNum = container.RowCount; rowNum > startRow; rowNum--)
                {
                    foreach (FormControl control in ChildWithSameRow(container, rowNum))
                    {
                        control.Location.TableLocation.Y += 1;
                    }
                }
            }
        }

        private static void CalculateHorizontalLocations(Container container)
        {
            // A column holding a horizontal-label field row adds one container column, because its
            // label and field sit side by side.
            foreach (Column column in container.ChildColumns)
            {
                if (HasAttributesWithLabelHorizontal(column))
                {
                    container.ColumnCount += 1;
                }

                FixColumnsAndSpans(column, container);
            }
        }

        private static bool HasAttributesWithLabelHorizontal(Column column)
        {
            foreach (FieldRow field in column.ChildFieldRows)
            {
                if (field.LabelPosition == LabelPosition.Horizontal)
                    return true;
            }

            return false;
        }

        private static void FixColumnsAndSpans(Column startColumn, Container container)
        {
            bool labelTypeisHorizontal = HasAttributesWithLabelHorizontal(startColumn);
            int spanOffset;
            Column columnNum;

            // This mirrors FixRowsAndSpans along X. A multi-column span gains one for each later
            // horizontal-label column it reaches.
            foreach (FormControl control in startColumn.ChildControlList)
            {
                if (control.Location.TableLocation.SpanX > 1)
                {
                    spanOffset = 0;
                    for (int colNum = startColumn.Location.TableLocation.X + 1; colNum < container.ChildColumnList.Count; colNum++)
                    {
                        // A column's position in ChildColumnList is used as its X index here.
                        columnNum = (Column)container.ChildColumnList[colNum];
                        if (HasAttributesWithLabelHorizontal(columnNum) && control.Location.TableLocation.X + control.Location.TableLocation.SpanX - 1 >= columnNum.Location.TableLocation.X)
                        {
                            spanOffset += 1;
                        }
                    }

                    control.Location.TableLocation.SpanX += spanOffset;
                }


                FieldRow field = control as FieldRow;
                // Non-field controls in a horizontal-label column widen by one. Field rows widen
                // only when their own label is not horizontal. When the flag is false, the else
                // branch short-circuits before field is read.
                if (field == null && labelTypeisHorizontal != false)
                {
                    control.Location.TableLocation.SpanX += 1;
                }
                else if (labelTypeisHorizontal && field.LabelPosition != LabelPosition.Horizontal)
                {
                    field.Location.TableLocation.SpanX += 1;
                }
            }

            if (labelTypeisHorizontal)
            {
                // Every later column's controls shift one to the right to make room for the extra
                // label column.
                for (int colNum = startColumn.Location.TableLocation.X + 1; colNum < container.ChildColumnList.Count; colNum++)
                {
                    columnNum = (Column)container.ChildColumnList[colNum];
                    foreach (FormControl control in columnNum.ChildControlList)
                    {
                        control.Location.TableLocation.X += 1;
                    }
                }
            }
        }

        /// <summary>
        /// Places each FieldRow's label and field from the row's own cell, with the field taking
        /// the row's spans. A horizontal FieldRow at (2, 3) puts its label at (2, 3) and its field
        /// at (3, 3).
        /// </summary>
        private static void SetFieldRowPositions(Container container)
        {
            foreach (FieldRow field in container.GetAllFromTypeNotInSubContainers(typeof(FieldRow)))
            {
                field.Field.Location.TableLocation.SpanX = field.Location.TableLocation.SpanX;
                field.Field.Location.TableLocation.SpanY = field.Location.TableLocation.SpanY;

                if (field.LabelPosition == LabelPosition.Horizontal)
                {
                    field.Label.Location.TableLocation.X = field.Location.TableLocation.X;
                    field.Field.Location.TableLocation.X = field.Location.TableLocation.X + 1;

                    field.Label.Location.TableLocation.Y = field.Location.TableLocation.Y;
                    field.Field.Location.TableLocation.Y = field.Location.TableLocation.Y;
                }
                else
                    if (field.LabelPosition == LabelPosition.Vertical)
                    {
                        // With a vertical label, the label takes the row's top cell and the field
                        // sits one row below it in the same column.
                        field.Label.Location.TableLocation.X = field.Location.TableLocation.X;
                        field.Field.Location.TableLocation.X = field.Location.TableLocation.X;

                        field.Label.Location.TableLocation.Y = field.Location.TableLocation.Y;
                        field.Field.Location.TableLocation.Y = field.Location.TableLocation.Y + 1;
                    }
                    else
                    {
                        // With no side or top label, the label is hidden and the field takes the
                        // FieldRow's own cell.
                        field.Label.Visible = false;
                        field.Label.Location.TableLocation.X = field.Location.TableLocation.X; ;
                        field.Label.Location.TableLocation.Y = field.Location.TableLocation.Y;
                        // The label's pair, keyed "1", is also dropped from the FieldRow's child
                        // dictionary.
                        field.ChildControlDictionary.Remove(new FormControlPair(1.ToString(), field.Label));

                        field.Field.Location.TableLocation.X = field.Location.TableLocation.X;
                        field.Field.Location.TableLocation.Y = field.Location.TableLocation.Y;
                    }

            }
        }

        #endregion
    }
}
