/*
 * Builds Win and web forms for the Shop framework's Order level through LoaderLayout, with and
 * without a saved layout. It also checks how SetFixedWidths moves columns in hand-built groups.
 * Describe flattens a form into "Name ControlType TableLocation" strings in the order
 * GetAllChildControls yields them. Comparing these strings checks control choice and placement
 * together.
 */
using System.Collections.Generic;
using Vallevan.Metadata;
using Vallevan.Metadata.Forms;
using Xunit;

namespace Metadata.Tests
{
    public class FormLayoutTests
    {
        /// <summary>
        /// Only Field and Grid controls are kept; groups, columns and rows are skipped.
        /// </summary>
        private static List<string> Describe(Form form)
        {
            List<string> controls = new List<string>();
            foreach (FormControl control in form.GetAllChildControls())
            {
                if (control is Field || control is Grid)
                    controls.Add(control.Name + " " + control.ControlTypeName + " " + control.Location.TableLocation);
            }
            return controls;
        }

        [Fact]
        public void BuildsWinAndWebFormsFromSavedLayout()
        {
            // The same saved layout feeds both builders. The two expected lists differ only in
            // control types, while every table location matches.
            BusinessFramework framework = new BusinessFramework(ShopFramework.AssemblyPath);
            framework.LoadObjectsLayouts(ShopFramework.WriteOrderLayouts());
            Level order = framework.FindFrameworkObjectByName("Order").RootLevel;

            Assert.Equal(new[] {
                "OrderDate Infragistics.Win.UltraWinEditors.UltraDateTimeEditor [x: 0, y: 1, sx:1, sy:1]",
                "CustomerId Infragistics.Win.UltraWinEditors.UltraNumericEditor [x: 1, y: 0, sx:1, sy:1]",
                "Paid Infragistics.Win.UltraWinEditors.UltraCheckEditor [x: 3, y: 0, sx:1, sy:1]",
                "LevelOrderLine Infragistics.Win.UltraWinGrid.UltraGrid [x: 0, y: 3, sx:1, sy:1]" },
                Describe(LoaderLayout.GetForm(order, new UISettings("Shop.Controls"), "2005.1")));
            Assert.Equal(new[] {
                "OrderDate Infragistics.WebUI.WebDataInput.WebDateTimeEdit [x: 0, y: 1, sx:1, sy:1]",
                "CustomerId Infragistics.WebUI.WebDataInput.WebTextEdit [x: 1, y: 0, sx:1, sy:1]",
                "Paid System.Web.UI.WebControls.CheckBox [x: 3, y: 0, sx:1, sy:1]",
                "LevelOrderLine Infragistics.WebUI.UltraWebGrid.UltraWebGrid [x: 0, y: 3, sx:1, sy:1]" },
                Describe(LoaderLayout.GetWebForm(order, new UISettings("Shop.Controls"), "2005.1")));
            // With the layout loaded, the OrderLine grid shows only Product and Quantity.
            Assert.Equal(new[] { "Product", "Quantity" }, LoaderLayout.GetGridColumns(order.FrameworkObject.FindLevelByLevelName("OrderLine")).ToArray());
        }

        /// <summary>
        /// Adds column number `number` to the group, then puts a single FieldRow for the attribute
        /// at row 0 inside it.
        /// </summary>
        private static Column AddColumn(Group group, int number, AttributeItem attribute)
        {
            Column column = new Column(number, group);
            group.AddChild(column);
            column.AddChild(new FieldRow(attribute, column, 0));
            return column;
        }

        /// <summary>
        /// Each two-column group must shift its second column by exactly its own first column's
        /// widening. Narrow's first column widens, so its second column moves right by that width.
        /// Wide's second column is expected to stay at X 0.
        /// </summary>
        [Fact]
        public void SecondColumnsShiftByTheirOwnGroupsFirstColumnWidening()
        {
            Level order = new BusinessFramework(ShopFramework.AssemblyPath).FindFrameworkObjectByName("Order").RootLevel;
            Form form = new Form(order);
            form.UISettings = new UISettings("Shop.Controls");
            // A group holding a label itself comes first; the next two have two columns each.
            Group labels = new Group("Labels", "Labels", form);
            form.AddChild(labels);
            labels.AddChild(new FieldRow(order.FrameworkObject.FindAttributeByName("OrderDate"), labels, 0));
            AddColumn(labels, 1, order.FrameworkObject.FindAttributeByName("Paid"));
            Group narrow = new Group("Narrow", "Narrow", form);
            form.AddChild(narrow);
            Column narrowFirst = AddColumn(narrow, 1, order.FrameworkObject.FindAttributeByName("CustomerId"));
            Column narrowSecond = AddColumn(narrow, 2, order.FrameworkObject.FindAttributeByName("Paid"));
            Group wide = new Group("Wide", "Wide", form);
            form.AddChild(wide);
            AddColumn(wide, 1, order.FrameworkObject.FindAttributeByName("Product"));
            Column wideSecond = AddColumn(wide, 2, order.FrameworkObject.FindAttributeByName("Paid"));

            // Factory is a static property, so the Win factory set here stays in place for
            // anything run later in the process. It is set before SetFixedWidths runs.
            ControlTypeFactory.Factory = new Vallevan.Metadata.Forms.Infragistics.InfragisticsWinTypeFactory("2005.1");
            form.SetFixedWidths();

            Assert.True(narrowFirst.SizeAdjustment.Width > 0);
            Assert.Equal(narrowFirst.SizeAdjustment.Width, narrowSecond.LocationAdjustment.XYLocation.X);
            Assert.Equal(0, wideSecond.LocationAdjustment.XYLocation.X);
        }

        /// <summary>
        /// With no layouts loaded, the form lists Order's fields and the OrderLine grid in this
        /// order. The grid also gains LineNumber, which the saved layout at 160 leaves out.
        /// </summary>
        [Fact]
        public void WithoutSavedLayoutEveryFieldButTheAutonumberedKeyIsShown()
        {
            BusinessFramework framework = new BusinessFramework(ShopFramework.AssemblyPath);
            Level order = framework.FindFrameworkObjectByName("Order").RootLevel;

            List<string> form = Describe(LoaderLayout.GetForm(order, new UISettings("Shop.Controls"), "2005.1"));

            // Split(' ')[0] keeps just the control name from each Describe string.
            Assert.Equal(new[] { "OrderDate", "CustomerId", "CustomerName", "Paid", "LevelOrderLine" }, form.ConvertAll(c => c.Split(' ')[0]).ToArray());
            // CustomerName comes out as a label rather than an editor, at column 1, row 2.
            Assert.Equal("CustomerName Infragistics.Win.Misc.UltraLabel [x: 1, y: 2, sx:1, sy:1]", form[2]);
            Assert.Equal(new[] { "LineNumber", "Product", "Quantity" }, LoaderLayout.GetGridColumns(order.FrameworkObject.FindLevelByLevelName("OrderLine")).ToArray());
        }
    }
}
