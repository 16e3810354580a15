/*
 * A Netron diagram control that sets Dirty whenever shapes, connections or child controls change,
 * zooms by Ctrl+mouse wheel, and turns dropped .bc file data into business component shapes. Drag
 * data is taken as a MemoryStream and parsed by GetShape, which looks the node up through the
 * provider given to SetProvider, so the provider must be set before any drag arrives. A successful
 * drop adds the shape at the unzoomed drop point and then raises ShapesDragged. StopPainting and
 * ContinuePainting share a nesting counter and must be called in pairs.
 */
using System;
using System.Windows.Forms;
using Netron.GraphLib;
using Netron.GraphLib.UI;
using System.Drawing;
using Vallevan.Diagrams.Shapes;
using System.IO;

namespace Vallevan.Diagrams.AbstractRepresentation
{
    public class VallevanGraph : GraphControl
    {
        /// <summary>
        /// Windows message that switches a window's redrawing off (wParam 0) or back on (wParam 1).
        /// </summary>
        const int WM_SETREDRAW = 0xB;

        /// <summary>
        /// Used unconditionally by GetShape, so it must be non-null before a drag reaches the
        /// control.
        /// </summary>
        private IDiagramDataProvider provider;
        
        /// <summary>
        /// This class only ever sets it to true, through the change handlers wired in the
        /// constructor.
        /// </summary>
        private bool dirty;
        public bool Dirty
        {
            get { return dirty; }
            set { dirty = value; }
        }
        internal void SetProvider(IDiagramDataProvider accessor)
        {
            provider = accessor;
        }


        [System.Runtime.InteropServices.DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);

        public VallevanGraph()
            : base()
        {
            ControlAdded += VallevanGraph_ControlAdded;
            ControlRemoved += VallevanGraph_ControlRemoved;
            this.OnConnectionAdded += VallevanGraph_OnConnectionAdded;
            this.OnShapeAdded += VallevanGraph_OnShapeAdded;
            this.OnShapeMoved += VallevanGraph_OnShapeMoved;
            this.OnShapeRemoved += VallevanGraph_OnShapeRemoved;

            MouseWheel += VallevanGraph_MouseWheel;
        }

        private void VallevanGraph_MouseWheel(object sender, MouseEventArgs e)
        {

            if ((ModifierKeys & Keys.Control) != 0 && e.Delta!=0)
            {
                // One wheel notch is 120, so a Delta of 240 gives two ZoomIn calls and -360 gives
                // three ZoomOut calls. Integer division turns a partial Delta such as 60 into zero
                // steps.
                int times = Math.Abs(e.Delta / 120);
                bool isUp = e.Delta > 0;
                for (int i = 0; i < times; i++)
                {
                    if (isUp)
                        ZoomIn();
                    else
                        ZoomOut();
                }
            }
        }
        public void ZoomOut()
        {
            // Steps down by 0.2 only while Zoom is above 0.4, which keeps the view from shrinking
            // toward zero. ZoomIn has no upper limit.
            if (Zoom > 0.4f)
                Zoom -= 0.2f;
        }
        
        public void ZoomIn()
        {
            Zoom += 0.2f;
        }

        void VallevanGraph_OnShapeRemoved(object sender, Shape shape)
        {
            Dirty = true;
        }

        void VallevanGraph_OnShapeMoved(object sender, Shape shape)
        {
            Dirty = true;
        }

        void VallevanGraph_OnShapeAdded(object sender, Shape shape)
        {
            Dirty = true;
        }

        bool VallevanGraph_OnConnectionAdded(object sender, ConnectionEventArgs e)
        {
            Dirty = true;
            return true;
        }

        void VallevanGraph_ControlRemoved(object sender, ControlEventArgs e)
        {
            Dirty = true;
        }

        void VallevanGraph_ControlAdded(object sender, ControlEventArgs e)
        {
            Dirty = true;
        }

        /// <summary>
        /// Backing delegate for ShapesDragged, null while nothing is subscribed, hence the null
        /// check before raising it.
        /// </summary>
        EventHandler<ShapesEventArgs> shapesDraggedEventHandler;
        public event EventHandler<ShapesEventArgs> ShapesDragged
        {
            add
            {
                shapesDraggedEventHandler += value;
            }
            remove
            {
                shapesDraggedEventHandler -= value;
            }
        }
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            // Only the first offered format is read. The Move effect is shown only when GetShape
            // yields a shape, meaning a .bc file whose component is not already on the diagram.
            object data = drgevent.Data.GetData(drgevent.Data.GetFormats()[0], true);
            MemoryStream mem = data as MemoryStream;
            if (mem != null)
            {
                Netron.GraphLib.Shape shape = GetShape(mem);
                drgevent.Effect = (shape == null) ? DragDropEffects.None:DragDropEffects.Move;
                base.OnDragOver(drgevent);
            }
            else
                drgevent.Effect = DragDropEffects.None;
        }
        protected override void OnDragDrop(DragEventArgs e)
        {
            // Any exception while parsing or adding falls back to the base drop handling. A
            // successful drop never reaches the base handler.
            try
            {
                object data = e.Data.GetData(e.Data.GetFormats()[0], true);
                MemoryStream mem = data as MemoryStream;
                if (mem != null)
                {
                    Netron.GraphLib.Shape shape = GetShape(mem);
                    if (shape != null)
                    {
                        // Screen coordinates become client coordinates, then the scroll offset is
                        // removed and the point is unzoomed into diagram space. For example,
                        // client (100,50) with AutoScrollPosition (0,-200) becomes (100,250)
                        // before unzooming.
                        Point p = PointToClient(new Point(e.X, e.Y));
                        PointF pp = new PointF(p.X - AutoScrollPosition.X, p.Y - AutoScrollPosition.Y);
                        pp = (PointF)UnzoomPoint(Point.Round(pp));

                        if (shape != null)
                        {
                            AddShape(shape, pp);
                            // Raised only after the shape is added, with a one-item collection
                            // holding it.
                            if (shapesDraggedEventHandler != null)
                            {
                                System.Collections.ObjectModel.Collection<Netron.GraphLib.Shape> list = new System.Collections.ObjectModel.Collection<Netron.GraphLib.Shape>();
                                list.Add(shape);
                                shapesDraggedEventHandler(this, new ShapesEventArgs(list));
                            }
                        }
                    }
                }
            }
            catch
            {
                base.OnDragDrop(e);
            }
        }

        /// <summary>
        /// Skips bytes up to the first '{', reads the rest as text, strips NUL characters and
        /// splits it on '|'. The third field is a file path: "a|b|C:\x\Orders.BC" gives node name
        /// "Orders" and passes the case-insensitive ".bc" check. Returns null when there is no '{',
        /// fewer than three fields, another extension, or a BusinessComponentShape with the same
        /// ObjectName already on the diagram.
        /// </summary>
        Shape GetShape(MemoryStream stream)
        {
            int readByte;
            do
            {
                readByte = stream.ReadByte();
            } while (readByte != '{' && readByte != -1);
            if (readByte == -1)
                return null;

            StreamReader sr = new StreamReader(stream);
            string txt = sr.ReadToEnd();
            // Closing the reader also closes the underlying stream.
            sr.Close();
            txt = txt.Replace("\0", "");
            string[] infos = txt.Split('|');
            if (infos.Length < 3)
                return null;
            string nodeName = System.IO.Path.GetFileNameWithoutExtension(infos[2]);
            string ext = System.IO.Path.GetExtension(infos[2]);
            if (ext.ToLower() != ".bc")
                return null;
            // _bc is null when the provider's node is not a Level, and it is passed to the shape
            // as is.
            Vallevan.AbstractRepresentation.BC.Level _bc = provider.GetNode(nodeName) as Vallevan.AbstractRepresentation.BC.Level;
            Shape shape = new BusinessComponentShape(_bc);
            foreach (Shape item in Shapes)
            {
                BusinessComponentShape bc = item as BusinessComponentShape;
                if (bc != null && bc.ObjectName == nodeName)
                    return null;
            }
            return shape;
        }
        /// <summary>
        /// Only the first of nested calls turns redrawing off. For example, Stop, Stop, Continue
        /// leaves painting off until a second Continue.
        /// </summary>
        public void StopPainting()
        {
            cantStops++;
            if(cantStops==1)
                SendMessage(this.Handle, WM_SETREDRAW, 0, IntPtr.Zero);
        }

        /// <summary>
        /// Current nesting depth of StopPainting calls not yet matched by ContinuePainting.
        /// </summary>
        int cantStops = 0;
        public void ContinuePainting()
        {
            cantStops--;
            if (cantStops == 0)
            {
                SendMessage(this.Handle, WM_SETREDRAW, 1, IntPtr.Zero);
                // Invalidating child controls and calling Update repaints everything at once,
                // since changes made while redraw was off were not painted.
                Invalidate(true);
                Update();
            }
        }
    }
    /// <summary>
    /// Carries the shapes involved in a drag-and-drop. The collection is stored as passed, not
    /// copied.
    /// </summary>
    public class ShapesEventArgs : EventArgs
    {
        private System.Collections.ObjectModel.Collection<Shape> shapes;

        public ShapesEventArgs(System.Collections.ObjectModel.Collection<Shape> shapesInvolve)
            : base()
        {
            shapes = shapesInvolve;
        }

        public System.Collections.ObjectModel.Collection<Shape> Shapes
        {
            get
            {
                return shapes;
            }
        }
    }
}
