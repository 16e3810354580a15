/*
 * Checks that a saved Order layout loads onto the layout editor's design surface. The test loads
 * the shop framework's saved layouts, opens the Order root level with its OrderLine level in
 * BasicLayoutEditor and loads the "Order:Normal" layout; OutlinerVisitor then walks the editor's
 * root form into a tree under a Canvas node, List flattens that tree into indented lines, and the
 * lines and the placement of one control are compared with the expected design.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using Vallevan.Editors.Layout;
using Vallevan.Editors.Layout.Controls;
using Vallevan.Layouts.Editors;
using Vallevan.Metadata;
using Vallevan.Metadata.Adapters;
using Vallevan.Metadata.Forms;
using Xunit;

namespace Metadata.Tests
{
    public class LayoutEditorTests
    {
        /// <summary>
        /// Depth first, two spaces per level, each line as key, tag type name in parentheses and
        /// text; every node must carry a Tag.
        /// </summary>
        private static void List(TreeNodesCollection nodes, List<string> lines, string indent)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                UltraTreeNode node = nodes[i];
                lines.Add(indent + node.Key + " (" + node.Tag.GetType().Name + ") " + node.Text);
                List(node.Nodes, lines, indent + "  ");
            }
        }

        [Fact]
        public void SavedCanvasLoadsOntoDesignSurface()
        {
            BusinessFramework framework = new BusinessFramework(ShopFramework.AssemblyPath);
            framework.LoadObjectsLayouts(ShopFramework.WriteOrderLayouts());
            Vallevan.Metadata.Level order = framework.FindFrameworkObjectByName("Order").RootLevel;
            BasicLayoutEditor editor = new BasicLayoutEditor(LevelAdapter.Adapt(order), LoaderLayout.GetLevelItem(order.FrameworkObject.FindLevelByLevelName("OrderLine")));

            editor.LoadLayout(order.GetLayout("Order:Normal"), "Normal");

            UltraTree tree = new UltraTree();
            // Only the nodes the visitor adds below this Canvas node are listed and compared.
            tree.Nodes.Add(new UltraTreeNode("Canvas", "Order"));
            editor.RootForm.Accept(new OutlinerVisitor(tree, new Dictionary<string, bool>()));
            List<string> lines = new List<string>();
            List(tree.Nodes[0].Nodes, lines, "");

            // The group has no key, so its line begins with the space before its type name; its
            // two children are indented beneath it.
            Assert.Equal(new[] {
                "OrderDate (AttributeControl) Order Date",
                " (Group) Billing",
                "  CustomerId (AttributeControl) Customer",
                "  Paid (AttributeControl) Paid",
                "OrderLine (Grid) OrderLine" }, lines.ToArray());
            AttributeControl orderDate = (AttributeControl)tree.Nodes[0].Nodes[0].Tag;
            Assert.Equal(typeof(DateTimePicker), orderDate.Control.GetType());
            // A larger Top is lower on the form, so the date picker sits below its label.
            Assert.True(orderDate.Control.Top > orderDate.Label.Top);
        }
    }
}
