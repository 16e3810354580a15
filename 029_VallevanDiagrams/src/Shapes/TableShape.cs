/*
 * Draws a database table as a Netron diagram shape: a rounded, shadowed box with a gradient
 * header, a table icon and the name. When expanded, it adds one row every 13 units for each
 * attribute, or for each index followed by that index's attributes. Paint recomputes the bounds on
 * every call from the measured names and the row count, so the shape's size always reflects the
 * last paint. Mouse-up hit tests at fixed header and body offsets flip collapse bits or the index
 * view and then invalidate, and GetCursor shows a hand over the same areas. Connection points come
 * from the ShapeUtils distance and segment tests, and binary serialization keeps only the name and
 * the collapse state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Runtime.Serialization;

using Netron.GraphLib;
using Netron.GraphLib.Attributes;
using System.Windows.Forms;
using Vallevan.Diagrams.Resources;
using Vallevan.AbstractRepresentation.BC;
using Vallevan.Diagrams.Utils;

namespace Vallevan.Diagrams.Shapes
{
    /// <summary>
    /// Serializable together with ISerializable: the protected constructor and GetObjectData decide
    /// which state survives, and neither the table reference nor ShowIndexes is written.
    /// </summary>
    [Serializable, NetronGraphShape("Table" , "a9E37E11-1B57-4580-B7DE-3018911BE1DD", 
        "Vallevan", "Vallevan.Diagrams.Shapes.TableShape", "A Vallevan Table shape "), 
        Description("Table shape")]
	public class TableShape : ObjectShape, ISerializable
	{
        #region Constants

        /// <summary>
        /// Y offset from the top of the shape to the first structure row; row n is drawn at Y + 28
        /// + 13n.
        /// </summary>
        private const int StructureSeparatorPosition = 28;
        /// <summary>
        /// Height of the collapsed shape, and of the gradient band drawn across the top when the
        /// shape is expanded.
        /// </summary>
        private const int HeaderHeight = 25;
        #endregion
        #region Variables

        private bool showIndexes;
        /// <summary>
        /// Source of the name, the width and the rows; when it is null the width falls back to 150
        /// and the row count to 0.
        /// </summary>
        private Table ownerTable;
		/// <summary>
		/// Extra offset used only by the hit tests for the Methods toggle when the Properties bit
		/// is set; drawing doesn't read it.
		/// </summary>
		private float recPropertiesHeight = 20;
        /// <summary>
        /// Maps a connector name, without its "right:" prefix, to the row order that
        /// ConnectionPoint uses to place the point beside that row.
        /// </summary>
        Dictionary<string, int> myConnectors = new Dictionary<string, int>();
        #endregion
        #region Constructors

        public TableShape()
        {
            // ~Main sets every bit except Main, so Properties, Methods, Marked, Selected and
            // Inactive are all set; with Main clear, Paint draws only the expand arrow and
            // DrawHeader fills the whole outline.
            CollapseState = ~CollapseStates.Main;
            Init();
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.Table; }
        }

        /// <summary>
        /// Only replaces the table; ObjectName keeps its current value, and the new table is read
        /// on the next Paint.
        /// </summary>
        public void SetTable(Table tableSource)
        {
            ownerTable = tableSource;
        }
        public TableShape(Table tableSource)
        {
            ownerTable = tableSource;
            ObjectName = tableSource.Name;
            Init();
        }

        // Use this constructor to deserialize
        protected TableShape(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            // These keys must match the ones written in GetObjectData.
            ObjectName = info.GetString("mClassName");
            CollapseState = (CollapseStates)info.GetValue("mCollapsed", typeof(CollapseStates));
            // Init is not called here, so connectors are cleared by hand, the shape is left
            // non-resizable and the table stays null until SetTable.
            this.Connectors.Clear();
            this.IsResizable = false;
            this.BoldFont = new Font(Font, FontStyle.Bold);
            // Attaches the same mouse-up handler that Init attaches, since this constructor skips
            // Init.
            this.OnMouseUp += new MouseEventHandler(this.TaskEvent_OnMouseUp);
        }
        public override void Delete()
        {
        }
        private void Init()
        {
            // Falls back to the literal "Table" when the shape is built without a table.
            ObjectName = ownerTable != null ? ownerTable.Name : "Table";
            // Initial bounds only; Paint replaces the rectangle from the content on every call.
            this.Rectangle = new RectangleF(0, 0, 100, 50);
            this.IsResizable = true;
            this.BoldFont = new Font(Font, FontStyle.Bold);
            this.OnMouseUp += new MouseEventHandler(this.TaskEvent_OnMouseUp);
        }

        #endregion
        #region Properties

        [GraphMLData()]
        public bool ShowIndexes
        {
            get { return showIndexes; }
            set { showIndexes = value; }
        }

        
        #endregion
        
        
        #region Drawing
         
        /// <summary>
        /// Counts the rows DrawTable will draw. With ShowIndexes there is one row per index plus
        /// one per attribute in it, so indexes with 2 and 1 attributes give 3 + 2 = 5. Otherwise
        /// there is one row per table attribute, and 0 for a null table.
        /// </summary>
        private int GetCantItems(Table table)
        {
            if (table != null)
            {
                if (ShowIndexes)
                {
                    int cant = 0;
                    foreach (Index idx in table.Indexes)
                    {
                        cant = cant + 1 + idx.Attributes.Count;
                    }
                    return cant;
                }
                return table.Attributes.Count;
            }
            return 0;
        }
        /// <summary>
        /// Widest of the table name and the attribute names, measured in the regular Font; index
        /// names and the bold font used for the title are not measured.
        /// </summary>
        private float MaxWidthStringLength(Graphics g, 
            Table table)
        {
            
            float maxWidth;
            float length;
            SizeF sz = g.MeasureString(table.Name, Font);
            maxWidth = sz.Width;

            foreach (AttributeItem item in table.Attributes)
            {
                length = g.MeasureString(item.Name, Font).Width;
                if (length > maxWidth) maxWidth = length;

            }
            return maxWidth;
        }

        /// <summary>
        /// Width is the widest measured text plus 70, so a 60-unit name gives 130; without a table
        /// it is a fixed 150.
        /// </summary>
        private float GetFigureWidth(Graphics g)
        {
            if (ownerTable == null)
            {
                 return 150;
            }
            else
            {
                float result = MaxWidthStringLength(g, ownerTable);
                return result+70;
                
            }
           
            
        }

		/// <summary>
		/// Paint the shape on the graphic's canvas.
		/// </summary>
		/// <param name="g">Canvas on which the shape is drawn.</param>
		public override void Paint(Graphics g)
		{
            // When IsCollapsed is true, the shape shrinks to the 25-high header and its width is
            // capped at 200. Otherwise the height is 15 per row plus 28, so 4 rows give 88, while
            // the rows themselves are drawn 13 apart.
            if (IsCollapsed())
            {
                this.Rectangle = new RectangleF(this.Rectangle.X, this.Rectangle.Y, Math.Min(200,GetFigureWidth(g)) ,HeaderHeight);
            }
            else
            {
                this.Rectangle = new RectangleF(this.Rectangle.X, this.Rectangle.Y, GetFigureWidth(g),GetFigureHeight() + StructureSeparatorPosition);
            }
            


            // The pen is saved here so the selection styling below can be undone after the outline
            // is drawn; otherwise the pen would keep the changed values.
            DashStyle ds = this.Pen.DashStyle;
            float width = this.Pen.Width;
            Color col = this.Pen.Color;
            
            if(this.IsSelected)
			{
				this.Pen.DashStyle = DashStyle.Solid;
                Pen.Color = Color.Orange;
                this.Pen.Width = 2;
			}
			else
			{
				// The unselected branch leaves the pen width unchanged.
				this.Pen.Color=Color.Gray;
				Pen.DashStyle=DashStyle.Solid;
			}

            // Rounded rectangle with corner radius 10: each 20x20 arc turns a quarter circle, and
            // the straight edges join the arc ends 10 units from each corner.
            GraphicsPath shellOuter = new GraphicsPath();


            shellOuter.AddArc(Rectangle.X, Rectangle.Y, 20, 20, -180, 90);
            shellOuter.AddLine(Rectangle.X + 10, Rectangle.Y, Rectangle.X + Rectangle.Width - 10, Rectangle.Y);
            shellOuter.AddArc(Rectangle.X + Rectangle.Width - 20, Rectangle.Y, 20, 20, -90, 90);
            shellOuter.AddLine(Rectangle.X + Rectangle.Width, Rectangle.Y + 10, Rectangle.X + Rectangle.Width, Rectangle.Y + Rectangle.Height - 10);
            shellOuter.AddArc(Rectangle.X + Rectangle.Width - 20, Rectangle.Y + Rectangle.Height - 20, 20, 20, 0, 90);
            shellOuter.AddLine(Rectangle.X + Rectangle.Width - 10, Rectangle.Y + Rectangle.Height, Rectangle.X+10, Rectangle.Y+Rectangle.Height);
            shellOuter.AddArc(Rectangle.X, Rectangle.Y + Rectangle.Height - 20, 20, 20, 90, 90);
            shellOuter.AddLine(Rectangle.X, Rectangle.Y + Rectangle.Height - 10, Rectangle.X, Rectangle.Y + 10);

           

          
            // The shadow is the same outline moved 5 right and 5 down and filled black at alpha
            // 20; it is painted first so the white body covers all of it except the offset edge.
            Region regionshadow = new Region(shellOuter);
            regionshadow.Translate(5, 5);
            g.FillRegion(new SolidBrush(Color.FromArgb(20, Color.Black)), regionshadow);
            
            // The fill, then the header gradient, then the outline, so the border stays on top of
            // the gradient.
            g.FillPath(new SolidBrush(Color.White), shellOuter);
            DrawHeader(g, shellOuter);

            g.DrawPath(this.Pen, shellOuter);

            // The pen is restored before the icons and text, which don't use it.
            this.Pen.DashStyle = ds;
            this.Pen.Width = width;
            this.Pen.Color = col;

            
            g.DrawImage(Images.tbl.ToBitmap(), (int)(Rectangle.X + 5), (int)(Rectangle.Y + 5));
           

            // Ellipsis trimming applies only to the rows drawn by DrawStructure; the name below is
            // drawn without this format.
            StringFormat sf = new StringFormat();
            sf.Trimming = StringTrimming.EllipsisCharacter;

            
            //Rendering.
            g.DrawString(ObjectName, BoldFont, this.TextBrush, this.Rectangle.X + 38, this.Rectangle.Y+5);

            // With Main clear, only the expand arrow is drawn. With Main set, the index toggle
            // icon goes at Right-40, the collapse arrow at Right-20, and then the rows; these
            // spots match the hit areas in TaskEvent_OnMouseUp and GetCursor.
            if ((mCollapsed & CollapseStates.Main) != CollapseStates.Main)
            {
                g.DrawImage(Images.down.ToBitmap(), (int)(Rectangle.Right - 20), (int)(Rectangle.Y + 5));
            }
            else
            {
                if (ShowIndexes)
                {
                    g.DrawImage(Images.ShowIndexes.ToBitmap(), (int)(Rectangle.Right - 40), (int)(Rectangle.Y + 5));
                }
                else
                {
                    g.DrawImage(Images.HideIndexes.ToBitmap(), (int)(Rectangle.Right - 40), (int)(Rectangle.Y + 5));
                }
                g.DrawImage(Images.up.ToBitmap(), (int)(Rectangle.Right - 20), (int)(Rectangle.Y + 5));
                DrawStructure(g, sf);
            }

		}
        private int GetFigureHeight()
        {
	        return (15*GetCantItems(ownerTable)) ;
        }

        private void DrawHeader(Graphics g, GraphicsPath path)
        {
            // With Main clear the gradient fills the whole outline; otherwise only the top band
            // down to HeaderHeight is filled.
            if ((mCollapsed & CollapseStates.Main) != CollapseStates.Main )
            {
                Brush bruHeader = new LinearGradientBrush(new Point((int)this.Rectangle.X, (int)this.Rectangle.Y), new Point((int)(this.Rectangle.X + this.Rectangle.Width), (int)this.Rectangle.Y), Color.FromArgb(221, 214, 239), Color.White);
                Region rHeader = new Region(path);
                g.FillRegion(bruHeader, rHeader);
                return;
            }
            // Top band: the arcs are inset by 1 and are 18 across, so the gradient stays inside
            // the outline's corners; the bottom edge is at Y+25, and the region closes the path
            // back to its start.
            GraphicsPath pathHeader = new GraphicsPath();

            pathHeader.AddArc(Rectangle.X + 1, Rectangle.Y + 1, 18, 18, -180, 90);
            pathHeader.AddLine(Rectangle.X + 11, Rectangle.Y + 1, Rectangle.X + Rectangle.Width - 11, Rectangle.Y + 1);
            pathHeader.AddArc(Rectangle.X + Rectangle.Width - 19, Rectangle.Y + 1, 18, 18, -90, 90);
            pathHeader.AddLine(Rectangle.X + Rectangle.Width - 1, Rectangle.Y + HeaderHeight, Rectangle.X + 1, Rectangle.Y + HeaderHeight);

            Brush bruHeader1 = new LinearGradientBrush(new Point((int)this.Rectangle.X, (int)this.Rectangle.Y), new Point((int)(this.Rectangle.X + this.Rectangle.Width), (int)this.Rectangle.Y),
                                         Color.FromArgb(221, 214, 239), Color.White);
            Region rHeader1 = new Region(pathHeader);
            g.FillRegion(bruHeader1, rHeader1);
        }
        private void DrawStructure(Graphics g, StringFormat sf)
        {
            
            // With the Properties bit set, the rows are drawn from position 0. With it clear, the
            // plus icon is drawn at X+5, Y+55, the area TaskEvent_OnMouseUp tests to flip that
            // bit.
            if ((mCollapsed & CollapseStates.Properties) == CollapseStates.Properties)
            {
                int intPosicion = 0;
                DrawTable(ownerTable, g, sf, 0, ref intPosicion);
            }
            else
            {
                g.DrawImage(Images.plus.ToBitmap(), Rectangle.X+ 5, Rectangle.Y + 55);
            }
            
        }
        /// <summary>
        /// Matches connectors by exact name; when none matches, the first connector is returned.
        /// </summary>
        public Connector FindAttributeConnector(string attName)
        {
            foreach (Connector connector in this.Connectors)
            {
                if (connector.Name == attName)
                {
                    return connector;
                }
            }
            //If not found return the first connector.
            return this.Connectors[0];
        }
        /// <summary>
        /// position is advanced by ref for every drawn row, and the value returned by the helper is
        /// assigned back to it as well.
        /// </summary>
        private void DrawTable(Table table,Graphics g, StringFormat sf, int indent, ref int position)
        {
            if (table == null)
            {
                return;
            }
            if (ShowIndexes)
            {
                position = DrawIndexes(table, g, sf, indent, position);
            }else
            {
                position = DrawAttributes(table, g, sf, indent, position);
            }
            
        }

        private int DrawIndexes(Table table, Graphics g, StringFormat sf, int indent, int position)
        {
            // Every row's text height comes from the table name measured in the regular Font, not
            // from the row's own text.
            float RecHeight = g.MeasureString(table.Name, Font).Height;
            for (int i = 0; i < table.Indexes.Count; i++)
            {
                Index item = table.Indexes[i] as Index;
                DrawIndex(g, sf, indent, RecHeight, ref position, item);
            }
            return position;
        }
        private void DrawIndex(Graphics g, StringFormat sf, int indent, float recHeight, ref int position, Index item)
        {
             // An index row places its icon by indent but its name at a fixed X+35; the attributes
             // under it use indent 2, which puts their icon at X+44 and their text at X+61.
             g.DrawImage(GetIndexImage(item), Rectangle.X+18+indent*13 , Rectangle.Y + StructureSeparatorPosition + position*13);
                
                g.DrawString(item.Name, Font, TextBrush, new RectangleF(Rectangle.X+35
				    , Rectangle.Y + StructureSeparatorPosition + position * 13, Rectangle.Width - 10, recHeight), sf);
                position += 1;
                //Draw item attribute list.
                foreach (AttributeItem att in item.Attributes)
                {
                    DrawAttribute(g, sf, 2, recHeight, ref position, att,true);
                }
            

        }
        private int DrawAttributes(Table table, Graphics g, StringFormat sf, int indent, int position)
        {
            float RecHeight = g.MeasureString(table.Name, Font).Height;
            for (int i = 0; i < table.Attributes.Count; i++)
            {
                AttributeItem item = table.Attributes[i] as AttributeItem;
                DrawAttribute(g, sf, indent, RecHeight, ref position, item, false);
            }
            return position;
        }

        /// <summary>
        /// Primary-key indexes get the key icon; every other IndexType gets the plain index icon.
        /// </summary>
        private static Bitmap GetIndexImage(Index index)
        {
            if (index.Type == IndexType.PK)
                return Images.indexkey.ToBitmap();
            return Images.index.ToBitmap();
        }

        /// <summary>
        /// Key attributes always get the key icon. Inside an index, the sort order picks the
        /// ascending or descending icon. Plain non-key attributes get null, and DrawAttribute then
        /// draws only their text.
        /// </summary>
        private static Bitmap GetImage(AttributeItem att, bool forIndex)
        {
            if (att.Key)
            {
                return Images.AttributesIndex.ToBitmap();
            }
            if (forIndex)
            {
                if (att.OrderKind == OrderKind.Ascending)
                {
                    return Images.AttAscending.ToBitmap();
                }
                else{
                    return Images.AttDescending.ToBitmap();
                }

            }
            return null;
        }

        /// <summary>
        /// item must be an AttributeItem, because the cast result is read by GetImage without a
        /// null check. Example: position 3 with indent 0 puts the icon at (X+18, Y+67) and the text
        /// at X+35, and position then becomes 4.
        /// </summary>
        private void DrawAttribute(Graphics g, StringFormat sf, int indent, float recHeight, ref int position, IBusinessComponentItem item,bool forIndex)
        {
            AttributeItem att = item as AttributeItem;
            if (GetImage(att, forIndex) != null)
            {
                g.DrawImage(GetImage(att,forIndex), Rectangle.X + 18 + indent * 13, Rectangle.Y + StructureSeparatorPosition + position * 13);
            }
            g.DrawString(item.Name, Font, TextBrush, new RectangleF(Rectangle.X + 35 + indent * 13
                   , Rectangle.Y + StructureSeparatorPosition + position * 13, Rectangle.Width - 10, recHeight), sf);
            position += 1;
        }
        #endregion
        /// <summary>
		/// Get the point on a connector at which a line is attached.
		/// </summary>
		/// <param name="c">Connector</param>
		/// <returns>Point</returns>
		public override PointF ConnectionPoint(Connector c)
		{
            // Only the connector's first connection is considered; BestDistance tries each side
            // midpoint of the target against the nearest side midpoint of the source and keeps the
            // closest pair.
            if (c.Connections.Count>0)
            {
                Connection con=c.Connections[0];
                PointF point1,point2;
                ConnectorLocation loc,loc2;
                ShapeUtils.BestDistance(con.From.BelongsTo,con.To.BelongsTo,out point1, out  point2, out loc, out loc2);
                // BestDistance's first point lies on the From shape and its second on the To
                // shape, so the branch depends on which end this shape is.
                if (con.From.BelongsTo == this)
                {
                    return point1;
                }
                else
                {
                    // Only the To branch updates the connector's location before returning.
                    c.ConnectorLocation = loc;
                    return point2;
                }
            }
            // With no connections and Main clear, every connector sits at the middle of the left
            // edge.
            if ((mCollapsed & CollapseStates.Main) != CollapseStates.Main)
            {
                return new PointF(Rectangle.X, Rectangle.Y + Rectangle.Height / 2);
            }
	        // Replace removes the "right:" marker, so the left and right connectors of one
	        // attribute share a single myConnectors entry, and the prefix then picks the right
	        // edge. Example: order 2 gives Y + 55 + 15 + 8 + 26 = Y + 104.
	        string atringName = c.Name.Replace("right:", "");

	        if (myConnectors.ContainsKey(atringName))
	        {
                int order = myConnectors[atringName];
		        float num = 0;
		        if (c.Name.StartsWith("right:"))
		        {
			        num = this.Rectangle.Width;
		        }
                return new PointF(Rectangle.X + num , Rectangle.Y + 55 + 15 + 8 + order * 13);
	        }
            // Names missing from myConnectors fall back to the point (0, 0) rather than to a point
            // on the shape.
            return new PointF(0, 0);
		}

        /// <summary>
        /// Clips the line from initialPoint to finalPoint to the shape's border. It tests the top,
        /// left, bottom and right edges in that order and returns the first crossing, which
        /// Intersects shifts by 0.5 on each axis. If no edge is crossed, as when both points lie
        /// inside, it falls back to ConnectionPoint(c).
        /// </summary>
        public PointF ConnectionPoint(Connector c, PointF initialPoint, PointF finalPoint)
        {
            PointF intersection=new PointF();
            RectangleF rec = this.Rectangle;
            if (ShapeUtils.Intersects(initialPoint, finalPoint,new PointF(rec.Left,rec.Top),new PointF(rec.Right,rec.Top),ref intersection)==true)
            {
                return intersection;
            }
            else
            {
                if (ShapeUtils.Intersects(initialPoint, finalPoint, new PointF(rec.Left, rec.Top), new PointF(rec.Left, rec.Bottom), ref intersection) == true)
                {
                    return intersection;
                }
                else
                {
                    if (ShapeUtils.Intersects(initialPoint, finalPoint, new PointF(rec.Left, rec.Bottom), new PointF(rec.Right, rec.Bottom), ref intersection) == true)
                    {
                        return intersection;
                    }
                    else
                    {
                        if (ShapeUtils.Intersects(initialPoint, finalPoint, new PointF(rec.Right, rec.Top), new PointF(rec.Right,rec.Bottom), ref intersection) == true)
                        {
                            return intersection;
                        }
                        else
                        {
                            return this.ConnectionPoint(c);
                        }
                    }
                }
            }

        }
		/// <summary>
		/// Gets the mouse cursor for a specific point relative to this shape. Override to implement
		/// your own special cursor.
		/// </summary>
		/// <param name="p">Point where the cursor's position is needed.</param>
		/// <returns>Cursor object</returns>
		public override Cursor GetCursor(PointF p)
		{
            // Hand-cursor areas: the 16x16 arrow at Right-20, the index toggle at Right-40 only
            // when not collapsed, and 18x18 boxes at Y+55 and at Y+70 plus recPropertiesHeight
            // (Y+90 with Properties set, Y+70 without).
            RectangleF rec;
            rec = new RectangleF((int)(this.Rectangle.Right - 20), (int)(Rectangle.Y + 5), 16, 16);
            if (rec.Contains(p))
            {
                return Cursors.Hand;
            }
			if (IsCollapsed()==false)
			{
                rec = new RectangleF((int)(this.Rectangle.Right - 40), (int)(Rectangle.Y + 5), 16, 16);
				if(rec.Contains(p))
				{
					return Cursors.Hand;
				}
			}
            rec = new RectangleF(Rectangle.X + 5, Rectangle.Y + 55, 18, 18);
			if(rec.Contains(p))
			{
				return Cursors.Hand;
			}
			float properties;
			if((mCollapsed & CollapseStates.Properties)==CollapseStates.Properties)
			{
				properties = recPropertiesHeight; 
			}
			else
			{
				properties = 0;
			}
            rec = new RectangleF(Rectangle.X+5, Rectangle.Y + 55 + 15 + properties, 18, 18);
			if(rec.Contains(p))
			{
				return Cursors.Hand;
			}
			return base.GetCursor(p);
		}

        private void TaskEvent_OnMouseUp(object sender, MouseEventArgs e)
        {
            RectangleF rec;
            RectangleF recIndexes;
            rec = new RectangleF((int)(this.Rectangle.Right - 20), (int)(Rectangle.Y + 5), 16, 16);
            recIndexes = new RectangleF((int)(this.Rectangle.Right - 40), (int)(Rectangle.Y + 5), 16, 16);

            // The mouse point is shifted by the site's scroll position and then unzoomed, so it
            // can be compared with Rectangle.
            PointF p = new PointF(e.X - Site.AutoScrollPosition.X, e.Y - Site.AutoScrollPosition.Y);
            p = Site.UnzoomPoint(Point.Round(p));
            // The index toggle is tested first, without checking the collapse state.
            if (recIndexes.Contains(p))
            {
                ShowIndexes = !ShowIndexes;
                Invalidate();
            }
            else
            {
                if (rec.Contains(p))
                {
                    // Flips only the Main bit; the other bits stay as they are.
                    if ((mCollapsed & CollapseStates.Main) != CollapseStates.Main)
                    {
                        mCollapsed |= CollapseStates.Main;
                    }
                    else
                    {
                        mCollapsed &= ~CollapseStates.Main;
                    }
                    Invalidate();
                }
                else
                {
                    // Same 18x18 area as the plus icon drawn by DrawStructure; clicking it flips
                    // the Properties bit that decides whether rows are drawn.
                    rec = new RectangleF(Rectangle.X + 5, Rectangle.Y + 55, 18, 18);
                    if (rec.Contains(p))
                    {
                        if ((mCollapsed & CollapseStates.Properties) != CollapseStates.Properties)
                        {
                            mCollapsed |= CollapseStates.Properties;
                        }
                        else
                        {
                            mCollapsed &= ~CollapseStates.Properties;
                        }
                        Invalidate();
                    }
                    else
                    {
                        // The Methods toggle sits 15 below the Properties area, and 20 further
                        // down when Properties is set.
                        float properties;
                        if ((mCollapsed & CollapseStates.Properties) == CollapseStates.Properties)
                        {
                            properties = recPropertiesHeight;
                        }
                        else
                        {
                            properties = 0;
                        }
                        rec = new RectangleF(Rectangle.X + 5, Rectangle.Y + 55 + 15 + properties, 18, 18);
                        if (rec.Contains(p))
                        {
                            if ((mCollapsed & CollapseStates.Methods) != CollapseStates.Methods)
                            {
                                mCollapsed |= CollapseStates.Methods;
                            }
                            else
                            {
                                mCollapsed &= ~CollapseStates.Methods;
                            }
                            Invalidate();
                        }
                    }
                }
            }
        }

         /// <summary>
		/// Rebuilds the event handlers.
		/// </summary>
		public override void PostDeserialization()
		{
			// Only forwards to the base; the mouse-up handler is already attached by the
			// deserializing constructor.
			base.PostDeserialization();
		}

		/// <summary>
		/// Serializes instance data.
		/// </summary>
		/// <param name="info">Serialization info</param>
		/// <param name="context">Streaming context</param>
		[ SecurityPermissionAttribute( SecurityAction.Demand, SerializationFormatter = true ) ]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes the base data first, then the two keys the deserializing constructor reads.
			// ShowIndexes and the table are not written, so after a reload ShowIndexes is false
			// and no rows are drawn until SetTable.
			base.GetObjectData (info, context);
			info.AddValue("mClassName", ObjectName);
            info.AddValue("mCollapsed", mCollapsed);
		}
	}
}
