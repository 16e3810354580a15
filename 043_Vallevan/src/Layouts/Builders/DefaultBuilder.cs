/*
 * Turns a level into a default saved layout. GenerateDefault walks the level's items in order,
 * making a grid for each sublevel and a labelled field for each attribute. Each control goes into
 * its own single-cell row of a one-column main table. GenerateGrid reuses GenerateField, so grid
 * columns are built like form fields.
 */
using Vallevan.AbstractRepresentation.BC;
using Vallevan.Layouts.AbstractRepresentation;

namespace Vallevan.Layouts.Builders
{
    /// <summary>
    /// Builds the layout a level gets when none was saved: one column, a row per attribute with
    /// its label on the left, then a row per sublevel holding its grid. Keys the system fills
    /// (autonumbered or generated) get no field.
    /// </summary>
    public class DefaultBuilder
    {
        public CanvasItem GenerateDefault(Level level, string layoutName, string description)
        {
            CanvasItem canvas = new CanvasItem();
            // The canvas name is the layout key; for example, level Customer and layout Main give
            // "Customer:Main".
            canvas.Name = level.Name + ":" + layoutName;
            canvas.Description = description;
            canvas.Table = new TableItem();
            canvas.Table.Name = "MainTable";
            canvas.Table.Columns.Add(new ColumnItem());

            foreach (IBusinessComponentItem item in level.Items)
            {
                Item control;
                if (item is Level)
                {
                    control = GenerateGrid((Level)item);
                }
                else
                {
                    AttributeItem attribute = (AttributeItem)item;
                    // Only keys the system fills are dropped; a key the user types still gets a
                    // field.
                    if (attribute.Key && (attribute.Autonumber || attribute.Autogenerate))
                        continue;
                    control = GenerateField(attribute);
                }
                CellItem cell = new CellItem();
                cell.Controls.Add(control);
                RowItem row = new RowItem();
                row.Cells.Add(cell);
                canvas.Table.Rows.Add(row);
            }
            return canvas;
        }

        private static BoundedItem GenerateField(AttributeItem attribute)
        {
            BoundedItem field = new BoundedItem();
            field.Name = attribute.Name;
            field.Description = attribute.Description;
            // Binds the field to the attribute by name. DataSourceField and its Object must
            // already exist on a new BoundedItem.
            field.DataSourceField.Object.Name = attribute.Name;
            field.LabelPosition = LabelPosition.Horizontal;
            return field;
        }

        private static LevelItem GenerateGrid(Level level)
        {
            LevelItem grid = new LevelItem();
            grid.Name = level.Name;
            grid.Description = level.Description;
            foreach (IBusinessComponentItem item in level.Items)
            {
                // Sublevels nested in the sublevel are skipped. Unlike the form, the grid does not
                // filter out system-filled key attributes, so they still become columns.
                AttributeItem attribute = item as AttributeItem;
                if (attribute != null)
                    grid.Columns.Add(GenerateField(attribute));
            }
            return grid;
        }
    }
}
