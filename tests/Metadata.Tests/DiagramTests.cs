using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Vallevan.Diagrams;
using Vallevan.Diagrams.Shapes;
using Vallevan.Metadata;
using Vallevan.Metadata.Adapters;
using Xunit;

namespace Metadata.Tests
{
    public class DiagramTests
    {
        private static void ClickToggle(BusinessComponentDiagram diagram, BusinessComponentShape shape)
        {
            // The click lands 12 pixels in from the shape's right edge and 12 down from its top;
            // for a right edge at 220, x is 208.
            MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, (int)shape.Rectangle.Right - 12, (int)shape.Rectangle.Y + 12, 0);
            // OnMouseUp is protected, so it is reached through reflection. DoEvents then lets the
            // queued window messages run.
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(diagram.GraphControl, new object[] { click });
            Application.DoEvents();
        }

        private static BusinessComponentDiagram Show(Form window, DiagramDataProvider provider)
        {
            BusinessComponentDiagram diagram = new BusinessComponentDiagram();
            diagram.Dock = DockStyle.Fill;
            window.Size = new Size(800, 600);
            window.Controls.Add(diagram);
            diagram.SetAccessor(provider);
            window.Show();
            // The window is shown and its messages processed before any shape is added.
            Application.DoEvents();
            return diagram;
        }

        [Fact]
        public void DiagramOfRelatedComponentsSavesAndReopensAsNml()
        {
            DiagramDataProvider provider = new DiagramDataProvider(new BusinessFramework(ShopFramework.AssemblyPath));
            string file = Path.Combine(ShopFramework.Folder, "shop.nml");
            using (Form window = new Form())
            {
                BusinessComponentDiagram diagram = Show(window, provider);
                BusinessComponentShape customer = diagram.AddBusinessComponent(20, 20, (Vallevan.AbstractRepresentation.BC.Level)provider.GetNode("Customer"));
                customer.IsSelected = true;
                // With Customer selected, this brings in the related Order shape that GetBCShape
                // finds next.
                diagram.ShowSubordinated(false);
                BusinessComponentShape order = diagram.GetBCShape("Order");
                window.Refresh();
                // Customer is toggled once and Order twice. After reopening, Customer shows
                // expanded and Order collapsed.
                ClickToggle(diagram, customer);
                ClickToggle(diagram, order);
                window.Refresh();
                ClickToggle(diagram, order);

                Assert.NotNull(diagram.GetTable("OrderLine"));
                diagram.Save(file);
            }
            using (Form window = new Form())
            {
                BusinessComponentDiagram diagram = Show(window, provider);
                diagram.Open(file);

                BusinessComponentShape customer = diagram.GetBCShape("Customer");
                BusinessComponentShape order = diagram.GetBCShape("Order");
                Assert.False(customer.IsCollapsed());
                Assert.True(order.IsCollapsed());
                Assert.Equal("Customer", customer.Level.Name);
                // The link is the connection ending on the Order shape. If several match, the last
                // one is kept.
                Netron.GraphLib.Connection link = null;
                foreach (Netron.GraphLib.Connection connection in diagram.GraphControl.Connections)
                {
                    if (connection.To.BelongsTo == order)
                        link = connection;
                }
                Assert.Same(customer, link.From.BelongsTo);
                Assert.Equal(Netron.GraphLib.ConnectionEnd.Arrow, link.LineEnd);
                // A diagram that was just opened must not count as changed.
                Assert.False(diagram.Dirty);
            }
        }
    }
}
