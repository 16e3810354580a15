/*
 * Draws a business component as a rounded box on a Netron graph and handles its clicks. Paint
 * sizes the box from its Level tree. When expanded, it lists the nested levels and attributes
 * under a gradient header. When collapsed, it shows only the header. Clicks on the header arrow or
 * the side icons flip CollapseState flags and trigger a repaint. A saved rectangle lets collapsing
 * restore the size the box had before it was expanded. AddTables walks the same Level tree to
 * place or reuse table shapes beside the component and link each one back with a fixed,
 * non-deletable connection.
 */
namespace Vallevan.Diagrams.Shapes
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Globalization;
	using System.Windows.Forms;

	using System.Runtime.Serialization;
	using System.Security.Permissions;

	using Netron.GraphLib;
	using Netron.GraphLib.Attributes;

	using Vallevan.Diagrams.AbstractRepresentation;
	using Vallevan.Diagrams.Utils;
	using Vallevan.AbstractRepresentation.BC;

	/// <summary>
	/// Shape that represents a business component.
	/// </summary>
	[Serializable]
	[NetronGraphShapeAttribute("BusinessComponent", "F9E27E11-1B57-4580-B7DE-3018911BE1DD", "Vallevan", "Vallevan.Diagrams.Shapes.BusinessComponentShape",
		"A Vallevan  shape ")]
	[Description("Business Component shape")]
	public class BusinessComponentShape : ObjectShape, ISerializable
	{
		/// <summary>
		/// Gap between the component's right edge and the column of table shapes that AddTables
		/// places.
		/// </summary>
		const int HorizontalBcToTableSpace = 30;
		/// <summary>
		/// Vertical gap added below each newly created table before the next one is inserted.
		/// </summary>
		const int VerticalTableToTableSpace = 5;

		private Level mainLevel = null;
		private float recPropertiesHeight = 20;
		/// <summary>
		/// Starts at -1, so ChangeStatus treats the shape as having no status yet and replaces it
		/// with the first kind it gets.
		/// </summary>
		private int processStatus = -1;
		
		#region Properties
		
		[GraphMLData]
		public int ProcessStatus
		{
			get
			{
				return processStatus;
			}
			set
			{
				processStatus = value;
			}
		}

		private bool showAssociatedTables = false;
		[GraphMLData]
		public bool ShowAssociatedTables
		{
			get
			{
				return showAssociatedTables;
			}
			set
			{
				showAssociatedTables = value;
			}
		}

		private bool showTables = false;
		[GraphMLData]
		public bool ShowTables
		{
			get
			{
				// Once the shape sits on a graph, the diagram-wide setting wins over the stored
				// field.
				if(Site!=null)
					return Diagram.TablesShowed;
				
				return showTables;
			}
			set
			{
				showTables = value;
			}
		}

		/// <summary>
		/// Exposes the stored field as is, without the diagram override that ShowTables applies.
		/// </summary>
		public bool SerializedShowTables
		{
			get
			{
				return showTables;
			}
		}

		public override ObjectType ObjectType 
		{ 
			get { return ObjectType.BusinessComponent; } 
		}


		#endregion

		#region Ctors
		public BusinessComponentShape()
		{
			// Sets every flag except Main, so a new shape starts collapsed with its Properties and
			// Methods sections marked as open.
			CollapseState = ~CollapseStates.Main;

			Init();
		}

		Dictionary<string, int> myConnectors = new Dictionary<string, int>();

		public void SetLevel(Level levelSource)
		{
			this.Level = levelSource;
		}
		/// <summary>
		/// The shape's name comes from the level, so it must not be null here.
		/// </summary>
		public BusinessComponentShape(Level levelSource)
		{
			mainLevel = levelSource;

			ObjectName = this.mainLevel.Name;
			this.Text = this.ObjectName;
			
			Init();
		}
		protected BusinessComponentShape(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// These keys must match the ones GetObjectData writes.
			this.ObjectName = info.GetString("mClassName");
			this.Text = this.ObjectName;
			this.CollapseState = (CollapseStates)info.GetValue("mCollapsed", typeof(CollapseStates));
		
			this.Connectors.Clear();
		
			IsResizable = true;
		
			BoldFont = new Font(Font, FontStyle.Bold);

			base.OnMouseUp += new MouseEventHandler(TaskEvent_OnMouseUp);
		}

		/// <summary>
		/// Size remembered when the shape is expanded, so collapsing can restore it. A rectangle
		/// with X equal to 0 counts as nothing saved.
		/// </summary>
		private RectangleF collapseRectangle = new RectangleF();
		private void Init()
		{
			if (this.mainLevel != null)
				ObjectName = this.mainLevel.Name;
			else
				ObjectName = "BC";
	
			Rectangle = new RectangleF(0, 0, 100, 50);
			// Init leaves X at 0 here, so the first collapsed paint sizes the box from its content
			// rather than restoring.
			collapseRectangle = this.Rectangle;
			IsResizable = true;

			BoldFont = new Font(Font, FontStyle.Bold);

			base.OnMouseUp += new MouseEventHandler(TaskEvent_OnMouseUp);
		}
		/// <summary>
		/// Counts rows for the expanded height: one for the level itself, one per attribute, plus
		/// the count of each nested level. For example, a level with two attributes and a sublevel
		/// holding one attribute gives 1+1+1+(1+1)=5. A null level or null item list counts as 0.
		/// </summary>
		private int GetCantItems(Level level)
		{
			int cant = 1;
			if (level == null || level.Items == null) return 0;
			
			foreach (IBusinessComponentItem item in level.Items)
			{
				if (item.Type == BusinessComponentItemType.Attribute)
					cant++;
				else
				{
					cant += GetCantItems(item as Level);
				}
			}

			return cant;

		}

		#endregion
		#region Painting

		/// <summary>
		/// Returns the widest measured name in the level, its items and, recursively, all nested
		/// levels, using the regular font.
		/// </summary>
		private float MaxWidthStringLength(Graphics g, Level level)
		{
			SizeF size = g.MeasureString(level.Name, Font);
			float maxWidth = size.Width;
			foreach (IBusinessComponentItem it in level.Items)
			{
				float w = g.MeasureString(it.Name, Font).Width;
				if (w > maxWidth)
					maxWidth = w;

				Level item = it as Level;
				if (item != null)
				{
					float wLevel = MaxWidthStringLength(g, item);
					if (wLevel > maxWidth)
						maxWidth = wLevel;
				}
			}
			
			return maxWidth;
		}
		private float GetFigureWidth(Graphics g)
		{
			if (mainLevel == null)
				return 0;
			// Adds 13 pixels of indent per level and 70 pixels for icons and margins. For example,
			// 2 levels with a widest name of 100 gives 26+100+70=196. A shape without a level gets
			// 0, so the existing width wins in Paint.
			return mainLevel.GetLevelCount()*13 + MaxWidthStringLength(g, mainLevel) + 70;
		}
		public override void Paint(Graphics g)
		{
			// Main clear means collapsed. The box either takes back the size saved at expand time,
			// or grows to fit the width with a minimum height of 50.
			if ((CollapseState & CollapseStates.Main) != CollapseStates.Main)
			{
				if (collapseRectangle.X != 0)
				{
					Rectangle = this.collapseRectangle;
					collapseRectangle = new RectangleF();
				}
				else
					Rectangle = new RectangleF(Rectangle.X, Rectangle.Y, Math.Max(GetFigureWidth(g), Rectangle.Width), Math.Max(Rectangle.Height, 50));
			}
			else
			{
				// When expanded, the height fits the item rows at 15 pixels each plus 40 for the
				// header. With 5 rows that is 115, but it never shrinks below the current height
				// or below 50.
				Rectangle = new RectangleF(Rectangle.X, Rectangle.Y, Math.Max(GetFigureWidth(g), Rectangle.Width),
					Math.Max(15 * GetCantItems(mainLevel) + 40, Math.Max(Rectangle.Height, 50)));
			}

			// Pen belongs to the base shape and is changed below for the selection look, so its
			// settings are saved and restored after the outline is drawn.
			DashStyle oldStyle = Pen.DashStyle;
			float oldWidth = Pen.Width;
			Color oldColor = Pen.Color;

			if (IsSelected)
			{
				Pen.DashStyle = DashStyle.Solid;
				Pen.Color = Color.Orange;
				Pen.Width = 2;
			}
			else
			{
				Pen.Color = Color.Gray;
				Pen.DashStyle = DashStyle.Solid;
			}



			// Builds a rounded rectangle with corner arcs of radius 10, drawn clockwise from the
			// top-left corner.
			GraphicsPath grPath = new GraphicsPath();
			grPath.AddArc(Rectangle.X, Rectangle.Y, 20, 20, -180, 90);
			grPath.AddLine(Rectangle.X + 10, Rectangle.Y, Rectangle.X + Rectangle.Width - 10, Rectangle.Y);
			grPath.AddArc(Rectangle.X + Rectangle.Width - 20, Rectangle.Y, 20, 20, -90, 90);
			grPath.AddLine(Rectangle.X + Rectangle.Width, Rectangle.Y + 10,
				Rectangle.X + Rectangle.Width, Rectangle.Y + Rectangle.Height - 10);
			grPath.AddArc(Rectangle.X + Rectangle.Width - 20, Rectangle.Y + Rectangle.Height - 20, 20, 20, 0, 90);
			grPath.AddLine(Rectangle.X + Rectangle.Width - 10, Rectangle.Y + Rectangle.Height, Rectangle.X + 10,
				Rectangle.Y + Rectangle.Height);
			grPath.AddArc(Rectangle.X, Rectangle.Y + Rectangle.Height - 20, 20, 20, 90, 90);
			grPath.AddLine(Rectangle.X, Rectangle.Y + Rectangle.Height - 10, Rectangle.X, Rectangle.Y + 10);
			
			Region region = new Region(grPath);
			// The same outline, shifted 5 pixels down and right and filled with translucent black,
			// acts as a drop shadow behind the white body.
			region.Translate(5, 5);
			g.FillRegion(new SolidBrush(Color.FromArgb(20, Color.Black)), region);

			g.FillPath(new SolidBrush(Color.White), grPath);
			
			// A collapsed box gets the gradient across its whole body. An expanded one only gets
			// it on the header band, which stops 50 pixels below the top.
			if ((CollapseState & CollapseStates.Main) != CollapseStates.Main)
			{
				RectangleF rg = Rectangle;
				LinearGradientBrush brush = new LinearGradientBrush(new Point((int)rg.X, (int)Rectangle.Y), new Point((int)(Rectangle.X + Rectangle.Width), (int)Rectangle.Y), Color.FromArgb(211, 220, 239), 
					Color.White);
				Region region2 = new Region(grPath);
				g.FillRegion(brush, region2);
			}
			else
			{
				GraphicsPath upperSection = new GraphicsPath();
				upperSection.AddArc(Rectangle.X + 1, Rectangle.Y + 1, 18, 18, -180, 90);
				upperSection.AddLine(Rectangle.X + 11, Rectangle.Y + 1, Rectangle.X + Rectangle.Width - 11, Rectangle.Y + 1);
				upperSection.AddArc(Rectangle.X + Rectangle.Width - 19, Rectangle.Y + 1, 18, 18, -90, 90);
				upperSection.AddLine(Rectangle.X + Rectangle.Width - 1, Rectangle.Y + 50, Rectangle.X + 1, Rectangle.Y + 50);

				LinearGradientBrush brush = new LinearGradientBrush(new Point((int)Rectangle.X, (int)Rectangle.Y), new Point((int)(Rectangle.X + Rectangle.Width), (int)Rectangle.Y), Color.FromArgb(211, 220, 239), 
					Color.White);
				Region region2 = new Region(upperSection);
				g.FillRegion(brush, region2);
			}

			g.DrawPath(Pen, grPath);
	
			Pen.DashStyle = oldStyle;
			Pen.Width = oldWidth;
			Pen.Color = oldColor;
	
			g.DrawImage(Vallevan.Diagrams.Resources.Images.trn.ToBitmap(), (int)(Rectangle.X + 5), (int)(Rectangle.Y + 5));
	
			StringFormat sf = new StringFormat();
			sf.Trimming = StringTrimming.EllipsisCharacter;
			// The name is drawn right of the 5-pixel header icon, in the bold font built in Init
			// or in the deserialization constructor.
			g.DrawString(ObjectName, BoldFont, TextBrush, Rectangle.X + 38, Rectangle.Y + 5);


			if ((CollapseState & CollapseStates.Main) != CollapseStates.Main)
				g.DrawImage(Vallevan.Diagrams.Resources.Images.down.ToBitmap(), (int)(Rectangle.Right - 20), (int)(Rectangle.Y + 5));
			else
			{
				g.DrawImage(Vallevan.Diagrams.Resources.Images.up.ToBitmap(), (int)(Rectangle.Right - 20), (int)(Rectangle.Y + 5));
				DrawStructure(g, sf);
			}
		}

		public Level Level
		{
			get { return this.mainLevel; }
			set { this.mainLevel = value; }
		}

		/// <summary>
		/// With the Properties flag set, the rows are listed starting from the main level.
		/// Otherwise a plus icon is drawn at the spot the mouse handler uses to toggle that flag.
		/// </summary>
		private void DrawStructure(Graphics g, StringFormat sf)
		{
			if ((CollapseState & CollapseStates.Properties) == CollapseStates.Properties)
			{
				int pos = 0;
				DrawLevel(mainLevel, g, sf, 0, ref pos);
			}
			else
			{

				g.DrawImage(Vallevan.Diagrams.Resources.Images.plus.ToBitmap(), Rectangle.X + 5, Rectangle.Y + 35);
			}
		}
		/// <summary>
		/// Matches by connector name and falls back to the first connector when no name matches.
		/// </summary>
		public Connector FindAttributeConnector(string attName)
		{
			foreach (Connector con in Connectors)
			{
				if (con.Name == attName)
					return con;
			}

			return Connectors[0];
		}

		/// <summary>
		/// Rows are 13 pixels apart, starting 50 pixels below the top. position is passed by
		/// reference so every recursive call keeps numbering rows in drawing order. The main
		/// level's own name is skipped because the header already shows it. Nested level names are
		/// indented 13 pixels per depth. recHeight is taken from the level name and reused for that
		/// level's attribute rows.
		/// </summary>
		private void DrawLevel(Level level, Graphics g, StringFormat sf, int indent, ref int position)
		{
			if (level == null)
				return;

			float recHeight = g.MeasureString(level.Name, Font).Height;
			if (Level != level)
			{
				g.DrawString(level.Name, Font, TextBrush, new RectangleF(Rectangle.X + 35 + indent * 13, Rectangle.Y + 35 + 15 + 13 * position, Rectangle.Width - 10, recHeight), sf);
				position++;
			}

			for (int i = 0; i < level.Items.Count; i++)
			{
				IBusinessComponentItem item = level.Items[i];
				if (item.Type == BusinessComponentItemType.Attribute)
				{
					DrawAttribute(g, sf, indent, recHeight, ref position, item);

				}
				else
				{
					Level lvl = item as Level;
					DrawLevel(lvl, g, sf, indent + 1, ref position);

				}
			}
		}

		/// <summary>
		/// Picks an icon by precedence: formula first, then key, then informational, then foreign
		/// key. Key, informational and foreign-key attributes each have a separate icon for
		/// subtypes. Any other attribute gets null and is drawn without an icon.
		/// </summary>
		private static Bitmap GetImage(AttributeItem att)
		{
			if (att.Formula == true)
				return  Vallevan.Diagrams.Resources.Images.fml.ToBitmap();
			if (att.Key == true)
			{
				if (att.IsSubtype == true)
					return Vallevan.Diagrams.Resources.Images.key_sub_att.ToBitmap();
				else
					return Vallevan.Diagrams.Resources.Images.AttributesIndex.ToBitmap();
			}


			if (att.Kind == AttributeKind.Informational)
			{
				if (att.IsSubtype == true)
					return Vallevan.Diagrams.Resources.Images.infsubtype.ToBitmap();
				else
					return Vallevan.Diagrams.Resources.Images.inf.ToBitmap();
			}

			if (att.Kind == AttributeKind.ForeignKey)
			{
				if (att.IsSubtype == true)
					return Vallevan.Diagrams.Resources.Images.fkSubtype.ToBitmap();
				else
					return Vallevan.Diagrams.Resources.Images.FK.ToBitmap();
			}

			return null;
		}

		private void DrawAttribute(Graphics g, StringFormat sf, int indent, float recHeight, ref int position, IBusinessComponentItem item)
		{
			AttributeItem att = item as AttributeItem;
			
			if (GetImage(att) != null)
			{
				// The icon sits 17 pixels left of the text column, in the same row as the
				// attribute name.
				g.DrawImage(GetImage(att), Rectangle.X + 18 + indent * 13,
					Rectangle.Y + 35 + 15 + position * 13);
			}

			g.DrawString(item.Name, Font, TextBrush,
				new RectangleF(Rectangle.X + 35 + indent * 13, Rectangle.Y + 35 + 15 + position * 13, Rectangle.Width - 10, recHeight), sf);
			position++;
		}

		/// <summary>
		/// Swaps East with West and North with South. Any other location is returned unchanged.
		/// </summary>
		private ConnectorLocation Opposite(ConnectorLocation location)
		{
			if (location == ConnectorLocation.East)
				return ConnectorLocation.West;
			if (location == ConnectorLocation.West)
				return ConnectorLocation.East;

			if (location == ConnectorLocation.North)
				return ConnectorLocation.South;
			if (location == ConnectorLocation.South)
				return ConnectorLocation.North;

			return location;
		}

		/// <summary>
		/// Returns the closest connection point to the shape, based on
		/// the connector given as argument.
		/// </summary>
		/// <param name="c"></param>
		/// <returns></returns>
		public override PointF ConnectionPoint(Connector c)
		{
			// Only the connector's first connection is used. A connector with no connections
			// yields the origin.
			if (c.Connections.Count > 0)
			{
				Connection oneConn = c.Connections[0];

				PointF pointFromWest;
				PointF pointFromEast;

				ConnectorLocation locationFromWest;
				ConnectorLocation locationFromEast;

				// BestDistance computes a point and a location for each end of the connection,
				// from the two shapes it joins.
				ShapeUtils.BestDistance(oneConn.From.BelongsTo, oneConn.To.BelongsTo, out pointFromWest, out pointFromEast, 
					out locationFromWest, out locationFromEast);

				// If this shape is the source, the first point is returned and the connector takes
				// the second location. Otherwise the pairing is reversed.
				if (oneConn.From.BelongsTo == this)
				{
					c.ConnectorLocation = locationFromEast;
					return pointFromWest;
				}
				c.ConnectorLocation = locationFromWest;
				return pointFromEast;
			}

			return new PointF(0, 0);
		}

		/// <summary>
		/// Returns the closest connection point to the shape, based on
		/// the connection given. This function must be called when there is
		/// no concrete connection for c
		/// </summary>
		/// <param name="c"></param>
		/// <param name="initialPoint"></param>
		/// <param name="finalPoint"></param>
		/// <returns></returns>
		public PointF ConnectionPoint(Connector c, PointF initialPoint, PointF finalPoint)
		{
			PointF intersection = new PointF();
			RectangleF rec = this.Rectangle;

			// The segment is tested against the top, left, bottom and right edges in that order,
			// and the first edge it crosses gives the point. If it crosses none, the
			// connection-based overload is used.
			if (ShapeUtils.Intersects(initialPoint, finalPoint,
				new PointF(rec.Left, rec.Top), new PointF(rec.Right, rec.Top), ref intersection))
				return intersection;

			if (ShapeUtils.Intersects(initialPoint, finalPoint,
				new PointF(rec.Left, rec.Top), new PointF(rec.Left, rec.Bottom), ref intersection))
				return intersection;

			if (ShapeUtils.Intersects(initialPoint, finalPoint,
				new PointF(rec.Left, rec.Bottom), new PointF(rec.Right, rec.Bottom), ref intersection))
				return intersection;

			if (ShapeUtils.Intersects(initialPoint, finalPoint,
				new PointF(rec.Right, rec.Top), new PointF(rec.Right, rec.Bottom), ref intersection))
				return intersection;
				
			
			return ConnectionPoint(c);
			
		}
		#endregion
		#region Additional properties specific to the BC
		/// <summary>
		/// Repainting properties/events
		/// </summary>
		public override void AddProperties()
		{
			base.AddProperties ();
			// The "Class name" entry is backed by ObjectName in both the getter and the setter
			// below.
			Bag.Properties.Add(new PropertySpec("Class name", typeof (string), "Class", "The name of the class"));
		}

		protected override void GetPropertyBagValue(object sender, PropertySpecEventArgs e)
		{
			base.GetPropertyBagValue (sender, e);

			switch (e.Property.Name)
			{
				case "Class name":
					e.Value = ObjectName;
					break;
			}
		}

		protected override void SetPropertyBagValue(object sender, PropertySpecEventArgs e)
		{
			base.SetPropertyBagValue (sender, e);
			
			switch (e.Property.Name)
			{
				case "Class name":
					if (e.Value.ToString() != null)
						ObjectName = Convert.ToString(e.Value, CultureInfo.InvariantCulture);
					else
						Invalidate();
					break;
			}
		}

		#endregion
		#region Mouse/key event handling
		/// <summary>
		/// Returns the current cursor
		/// </summary>
		/// <param name="p"></param>
		/// <returns></returns>
		public override Cursor GetCursor(PointF p)
		{
			PointF point =new PointF(p.X, p.Y);
			// Same hit area as the expand arrow drawn in Paint.
			RectangleF rec = new RectangleF((int)(Rectangle.Right - 20), (int)(Rectangle.Y + 5), 16, 16);
			

			if (rec.Contains(point))
				return Cursors.Hand;

			// Hit area of the Properties toggle, where DrawStructure draws the plus icon.
			rec = new RectangleF(Rectangle.X + 5, Rectangle.Y + 35, 18, 18);
			if (rec.Contains(point))
				return Cursors.Hand;

			float heightProperties;

			if ((CollapseState & CollapseStates.Properties) == CollapseStates.Properties)
				heightProperties = recPropertiesHeight;
			else
				heightProperties = 0;

			// The Methods toggle area moves down by recPropertiesHeight while the Properties
			// section is open.
			rec = new RectangleF(Rectangle.X + 5, Rectangle.Y + 35 + 15 + heightProperties, 18, 18);

			if (rec.Contains(point))
				return Cursors.Hand;


			return base.GetCursor(p);
		}

		/// <summary>
		/// Handles some events at the shape level
		/// </summary>
		private void TaskEvent_OnMouseUp(object sender, MouseEventArgs e)
		{
			RectangleF rec = new RectangleF((int)(Rectangle.Right - 20), (int)(Rectangle.Y + 5), 16, 16);
			
			// Shifts the click by the site's scroll offset and then unzooms it, so it is in the
			// same diagram coordinates as Rectangle before the hit tests.
			PointF p = new PointF(e.X - Site.AutoScrollPosition.X, e.Y - Site.AutoScrollPosition.Y);
			p = Site.UnzoomPoint(Point.Round(p));

			if (rec.Contains(p))
			{
				// When expanding, the current collapsed rectangle is saved so Paint can restore it
				// on the next collapse.
				if ((CollapseState & CollapseStates.Main) != CollapseStates.Main)
				{
					CollapseState = CollapseState | CollapseStates.Main;
					collapseRectangle = this.Rectangle;
				}
				else
				{
					CollapseState = CollapseState & ~CollapseStates.Main;
				}

				(Site as VallevanGraph).Deselect();
				Update();
			
				this.IsSelected = true;
				Diagram.Invalidate(true);
				Invalidate();
				Diagram.Update();				
				((Control)(Site as VallevanGraph)).Update();
			}
			else
			{
			
				rec = new RectangleF(Rectangle.X + 5, Rectangle.Y + 35, 18, 18);
				if (rec.Contains(p))
				{
					// Toggles the Properties flag, which decides whether DrawStructure lists rows
					// or shows the plus icon.
					if ((CollapseState & CollapseStates.Properties) != CollapseStates.Properties)
					{
						CollapseState = CollapseState | CollapseStates.Properties;
					}
					else
					{
						CollapseState = CollapseState & ~CollapseStates.Properties;
					}
					Invalidate();
				}
				else
				{
					float heightProperties;

					if ((CollapseState & CollapseStates.Properties) == CollapseStates.Properties)
						heightProperties = recPropertiesHeight;
					else
						heightProperties = 0;

					rec = new RectangleF(Rectangle.X + 5, Rectangle.Y + 35 + 15 + heightProperties, 18, 18);

					if (rec.Contains(p))
					{
						// Toggles the Methods flag, using the hit area shifted by the Properties
						// height.
						if ((CollapseState & CollapseStates.Methods) != CollapseStates.Methods)
						{
							CollapseState = CollapseState | CollapseStates.Methods;
						}
						else
						{
							CollapseState = CollapseState & ~CollapseStates.Methods;
						}
						Invalidate();
					}

				}

			}
		}

		#endregion
		#region Serialization
		public override void PostDeserialization()
		{
			base.PostDeserialization ();
		}
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData (info, context);
			// Writes the name and collapse flags under the keys that the protected constructor
			// reads back.
			info.AddValue("mClassName", ObjectName);
			info.AddValue("mCollapsed", CollapseState);		
		}
		#endregion
		
		/// <summary>
		/// Static, so it is shared by every instance. Each AddTables call resets it to the right of
		/// the calling shape at that shape's Y.
		/// </summary>
		private static PointF StartInsertTablePoint = new PointF();
		
		internal void AddTables()
		{
			showAssociatedTables = true;
			
			// Tables go in a column 30 pixels right of the component, starting level with its top.
			StartInsertTablePoint = new PointF(Rectangle.X + Rectangle.Width + HorizontalBcToTableSpace, this.Y);
			AddTables(mainLevel);
		}
		public BusinessComponentDiagram Diagram
		{
			get
			{			
				VallevanGraph graph = Site as VallevanGraph;
				return graph.Parent as BusinessComponentDiagram;
			}
		}

		/// <summary>
		/// Called first with the main level and then depth-first for each sublevel, one table per
		/// level. A table already on the diagram under that name is reused and does not move the
		/// insert point. A new table moves the point down by its own height plus 5 before it is
		/// added, so even the first new table lands below the component's top. Every call links the
		/// component to the table through AddRelation.
		/// </summary>
		private void AddTables(Level level)
		{
			VallevanGraph graph = Site as VallevanGraph;
			BusinessComponentDiagram diag = graph.Parent as BusinessComponentDiagram;
			TableShape tableShape = diag.GetTable(level.AssociatedTable.Name);

			if (tableShape == null)
			{
				tableShape = new TableShape(new Vallevan.AbstractRepresentation.BC.Table(level.AssociatedTable.Name));
				StartInsertTablePoint = new PointF(StartInsertTablePoint.X, StartInsertTablePoint.Y + tableShape.Height + VerticalTableToTableSpace);
				graph.AddShape(tableShape, StartInsertTablePoint);
			}

			tableShape.SetTable(level.AssociatedTable);
			tableShape.SetLayer("TableLayer");
			AddRelation(this, tableShape,  graph);

			foreach (IBusinessComponentItem item in level.Items)
			{
				Level subLevel = item as Level;
				if (subLevel != null)
				{
					this.AddTables(subLevel);
				}
			}
		}
		
		/// <summary>
		/// Gives each shape a new, unnamed East connector, joins the two, and marks the link as
		/// non-deletable, salmon-coloured and without end markers. Calling it again adds another
		/// pair of connectors and another connection.
		/// </summary>
		public static void AddRelation(Shape bc1, Shape bc2, VallevanGraph graph)
		{
			Connector con1 = new Connector(bc1, "", false);
			con1.BelongsTo = bc1;
			con1.ConnectorLocation = ConnectorLocation.East;
			bc1.Connectors.Add(con1);

			Connector con2 = new Connector(bc2, "", false);
			con2.BelongsTo = bc2;
			con2.ConnectorLocation = ConnectorLocation.East;
			bc2.Connectors.Add(con2);

			Connection connection = graph.AddConnection(con1, con2);
			connection.CanDelete = false;
			connection.LineColor = Color.Salmon;
			connection.LineEnd = ConnectionEnd.NoEnds;
		}

		/// <summary>
		/// A status below 2 is replaced by kind. For example, -1 with kind 1 becomes 1, and a later
		/// call with kind 0 makes it 0. Once the status is 2 or more, it is left alone when kind
		/// matches and set to 2 otherwise. So 2 stays 2 whatever the kind.
		/// </summary>
		internal void ChangeStatus(int kind)
		{
			if (this.ProcessStatus < 2 
				|| this.ProcessStatus < 0)
				this.ProcessStatus = kind;

			if (this.ProcessStatus != kind)
				this.ProcessStatus = 2;

		}

	}

}
