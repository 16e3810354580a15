/*
 * Checks where connections meet shape edges, and that a business-component diagram survives a save
 * and reopen. The first two tests use bare shapes with no window. The third builds a diagram
 * through Show, changes shapes with ClickToggle, saves it, and then opens the file in a second
 * window with the same provider. After reopening it checks the collapsed states, the link between
 * the two components and the clean Dirty flag.
 */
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
        /// <summary>
        /// Sends a left-button mouse-up 12 pixels in from the shape's right edge and 12 down from
        /// its top. For a shape at (20, 20, 100, 60) the click lands at (108, 32).
        /// </summary>
        private static void ClickToggle(BusinessComponentDiagram diagram, BusinessComponentShape shape)
        {
            MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, (int)shape.Rectangle.Right - 12, (int)shape.Rectangle.Y + 12, 0);
            // OnMouseUp is protected on Control, so it is found with NonPublic | Instance and
            // invoked directly on the graph control. No real mouse or hit-testing by the window
            // system is involved.
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(diagram.GraphControl, new object[] { click });
            // Runs the messages the mouse-up queued before the caller goes on.
            Application.DoEvents();
        }

        /// <summary>
        /// Hosts the diagram filling an 800x600 form and binds the provider before the form is
        /// shown. It then pumps messages once so the window is created and laid out.
        /// </summary>
        private static BusinessComponentDiagram Show(Form window, DiagramDataProvider provider)
        {
            BusinessComponentDiagram diagram = new BusinessComponentDiagram();
            diagram.Dock = DockStyle.Fill;
            window.Size = new Size(800, 600);
            window.Controls.Add(diagram);
            diagram.SetAccessor(provider);
            window.Show();
            Application.DoEvents();
            return diagram;
        }

        [Fact]
        public void NearestPointsNameTheSideTheyLieOn()
        {
            // The shapes are 100x60 boxes with a 200-pixel gap between them: left spans x 0 to
            // 100, right spans x 300 to 400.
            Netron.GraphLib.Shape left = new Netron.GraphLib.Shape();
            left.Rectangle = new RectangleF(0, 0, 100, 60);
            Netron.GraphLib.Shape right = new Netron.GraphLib.Shape();
            right.Rectangle = new RectangleF(300, 0, 100, 60);
            float min;
            Netron.GraphLib.ConnectorLocation location, sourceLocation;
            PointF from, to;

            // A point straight to the right at (200, 30) maps to the middle of the right edge,
            // (100, 30). A point below at (50, 200) maps to (50, 60) on the bottom edge. In both
            // cases the out location names that edge.
            Assert.Equal(new PointF(100, 30), Vallevan.Diagrams.Utils.ShapeUtils.NearestPoint(left, new PointF(200, 30), out min, out location));
            Assert.Equal(Netron.GraphLib.ConnectorLocation.Right, location);
            Assert.Equal(new PointF(50, 60), Vallevan.Diagrams.Utils.ShapeUtils.NearestPoint(left, new PointF(50, 200), out min, out location));
            Assert.Equal(Netron.GraphLib.ConnectorLocation.Bottom, location);
            // For the facing pair, the target point is the middle of the right shape's left edge.
            // The location is the target's side (Left) and sourceLocation is the source's side
            // (Right).
            Vallevan.Diagrams.Utils.ShapeUtils.BestDistance(left, right, out from, out to, out location, out sourceLocation);
            Assert.Equal(new PointF(300, 30), to);
            Assert.Equal(Netron.GraphLib.ConnectorLocation.Left, location);
            Assert.Equal(Netron.GraphLib.ConnectorLocation.Right, sourceLocation);
        }

        [Fact]
        public void EachEndOfALinkSitsOnItsOwnShape()
        {
            BusinessComponentShape component = new BusinessComponentShape();
            component.Rectangle = new RectangleF(0, 0, 100, 60);
            TableShape table = new TableShape();
            table.Rectangle = new RectangleF(300, 0, 100, 60);
            Netron.GraphLib.Connector from = new Netron.GraphLib.Connector(component, "", false);
            Netron.GraphLib.Connector to = new Netron.GraphLib.Connector(table, "", false);
            Netron.GraphLib.Connection link = new Netron.GraphLib.Connection(from, to);
            // Both connectors list the link, so each end can reach the shape at the other end.
            from.Connections.Add(link);
            to.Connections.Add(link);

            // Each end is placed on its own shape's facing edge: the component's right midpoint
            // and the table's left midpoint. The connector locations are checked after these
            // ConnectionPoint calls.
            Assert.Equal(new PointF(100, 30), component.ConnectionPoint(from));
            Assert.Equal(new PointF(300, 30), table.ConnectionPoint(to));
            Assert.Equal(Netron.GraphLib.ConnectorLocation.Right, from.ConnectorLocation);
            Assert.Equal(Netron.GraphLib.ConnectorLocation.Left, to.ConnectorLocation);
        }

        [Fact]
        public void DiagramOfRelatedComponentsSavesAndReopensAsNml()
        {
            DiagramDataProvider provider = new DiagramDataProvider(new BusinessFramework(ShopFramework.AssemblyPath));
            string file = Path.Combine(ShopFramework.Folder, "shop.nml");
            using (Form window = new Form())
            {
                BusinessComponentDiagram diagram = Show(window, provider);
                // Customer is placed at (20, 20). Selecting it makes it the shape
                // ShowSubordinated(false) works from; the Order shape fetched next comes from that
                // call.
                BusinessComponentShape customer = diagram.AddBusinessComponent(20, 20, (Vallevan.AbstractRepresentation.BC.Level)provider.GetNode("Customer"));
                customer.IsSelected = true;
                diagram.ShowSubordinated(false);
                BusinessComponentShape order = diagram.GetBCShape("Order");
                window.Refresh();
                // Customer is clicked once and Order twice, with a repaint between Order's clicks.
                // The reopened file must show Customer expanded and Order collapsed.
                ClickToggle(diagram, customer);
                ClickToggle(diagram, order);
                window.Refresh();
                ClickToggle(diagram, order);

                // The OrderLine table must be on the diagram before saving.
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
                Netron.GraphLib.Connection link = null;
                // Keeps the last connection whose target is the Order shape. If none exists, link
                // stays null and the next assert throws.
                foreach (Netron.GraphLib.Connection connection in diagram.GraphControl.Connections)
                {
                    if (connection.To.BelongsTo == order)
                        link = connection;
                }
                Assert.Same(customer, link.From.BelongsTo);
                Assert.Equal(Netron.GraphLib.ConnectionEnd.Arrow, link.LineEnd);
                // Opening a file must leave the diagram marked as unchanged.
                Assert.False(diagram.Dirty);
            }
        }
    }
}
