// Stand-in for the Netron graph library (Netron.GraphLib.UI): the control that shows, selects, moves, zooms, saves and opens a graph; only the members this project calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml;
using Netron.GraphLib.Attributes;

namespace Netron.GraphLib.UI
{
	public delegate void ShapeSelectedHandler(object sender, Shape shape);

	public class GraphControl : ScrollableControl
	{
		private ShapeCollection shapes = new ShapeCollection();
		private ConnectionCollection connections = new ConnectionCollection();
		private GraphLayerCollection layers = new GraphLayerCollection();
		private Dictionary<string, Type> painters = new Dictionary<string, Type>();
		private float zoom = 1;
		private Shape dragged;
		private PointF dragStart;

		public event ShapeInfo OnShapeAdded;
		public event ShapeInfo OnShapeMoved;
		public event ShapeInfo OnShapeRemoved;
		public event ConnectionInfo OnConnectionAdded;
		public event ShapeSelectedHandler ShapeSelected;
		public event MouseEventHandler OnContextMenu;

		public GraphControl()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
		}

		#region Settings

		/// <summary>
		/// Of these settings, only AllowMoveShape, BackgroundColor, DefaultConnectionEnd,
		/// DefaultConnectionPath, EnableContextMenu, GridSize and ShowGrid change anything in this
		/// stub. The rest are only stored, whereas Netron's control acts on settings such as Snap
		/// and RestrictToCanvas.
		/// </summary>
		public bool AllowAddConnection { get; set; }
		public bool AllowAddShape { get; set; }
		public bool AllowDeleteShape { get; set; }
		public bool AllowMoveShape { get; set; }
		public int AutomataPulse { get; set; }
		public Color BackgroundColor { get; set; } = Color.White;
		public string BackgroundImagePath { get; set; }
		public CanvasBackgroundType BackgroundType { get; set; }
		public ConnectionEnd DefaultConnectionEnd { get; set; }
		public string DefaultConnectionPath { get; set; } = "Default";
		public bool DoTrack { get; set; }
		public bool EnableContextMenu { get; set; }
		public bool EnableLayout { get; set; }
		public string FileName { get; set; }
		public Color GradientBottom { get; set; } = Color.White;
		public LinearGradientMode GradientMode { get; set; }
		public Color GradientTop { get; set; } = Color.White;
		public GraphLayoutAlgorithms GraphLayoutAlgorithm { get; set; }
		public int GridSize { get; set; } = 20;
		public bool RestrictToCanvas { get; set; }
		public bool ShowGrid { get; set; }
		public bool Snap { get; set; }

		public float Zoom
		{
			get { return zoom; }
			set
			{
				zoom = value;
				UpdateScrollSize();
				Invalidate();
			}
		}

		#endregion

		public ShapeCollection Shapes
		{
			get { return shapes; }
		}

		public ConnectionCollection Connections
		{
			get { return connections; }
		}

		public GraphLayerCollection Layers
		{
			get { return layers; }
		}

		public ShapeCollection SelectedShapes
		{
			get
			{
				ShapeCollection selected = new ShapeCollection();
				foreach (Shape shape in shapes)
				{
					if (shape.IsSelected)
						selected.Add(shape);
				}
				return selected;
			}
		}

		/// <summary>
		/// Registers the connection painters the assembly declares with NetronGraphConnection.
		/// </summary>
		public void ImportEntities(string assemblyPath)
		{
			RegisterPainters(Assembly.LoadFrom(assemblyPath));
		}

		/// <summary>
		/// Registers the painters this library brings.
		/// </summary>
		public void LoadLibraries()
		{
			RegisterPainters(typeof(GraphControl).Assembly);
		}

		private void RegisterPainters(Assembly assembly)
		{
			foreach (Type type in assembly.GetTypes())
			{
				foreach (NetronGraphConnectionAttribute attribute in type.GetCustomAttributes(typeof(NetronGraphConnectionAttribute), false))
					painters[attribute.ConnectionName] = type;
			}
		}

		public Shape AddShape(Shape shape, PointF location)
		{
			shape.Rectangle = new RectangleF(location, shape.Rectangle.Size);
			shape.SetSite(this);
			shapes.Add(shape);
			if (OnShapeAdded != null)
				OnShapeAdded(this, shape);
			UpdateScrollSize();
			Invalidate();
			return shape;
		}

		/// <summary>
		/// Always adds the connection; OnConnectionAdded handlers are told of it.
		/// </summary>
		public Connection AddConnection(Connector from, Connector to)
		{
			Connection connection = new Connection(from, to);
			connection.LinePath = DefaultConnectionPath;
			connection.LineEnd = DefaultConnectionEnd;
			from.Connections.Add(connection);
			to.Connections.Add(connection);
			connections.Add(connection);
			if (OnConnectionAdded != null)
				OnConnectionAdded(this, new ConnectionEventArgs(connection));
			Invalidate();
			return connection;
		}

		internal void RemoveShape(Shape shape)
		{
			foreach (Connector connector in shape.Connectors)
			{
				foreach (Connection connection in connector.Connections)
				{
					connections.Remove(connection);
					Connector other = connection.From == connector ? connection.To : connection.From;
					other.Connections.Remove(connection);
				}
				connector.Connections.Clear();
			}
			shapes.Remove(shape);
			shape.SetSite(null);
			if (OnShapeRemoved != null)
				OnShapeRemoved(this, shape);
			Invalidate();
		}

		public void Deselect()
		{
			foreach (Shape shape in shapes)
				shape.IsSelected = false;
		}

		/// <summary>
		/// A point on the zoomed canvas as a point of the graph.
		/// </summary>
		public PointF UnzoomPoint(Point p)
		{
			return new PointF(p.X / zoom, p.Y / zoom);
		}

		private void UpdateScrollSize()
		{
			float right = 0, bottom = 0;
			foreach (Shape shape in shapes)
			{
				right = Math.Max(right, shape.Rectangle.Right);
				bottom = Math.Max(bottom, shape.Rectangle.Bottom);
			}
			AutoScrollMinSize = new Size((int)((right + 20) * zoom), (int)((bottom + 20) * zoom));
		}

		#region Painting

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(BackgroundColor);
			e.Graphics.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
			PaintGraph(e.Graphics, zoom);
		}

		internal void PaintGraph(Graphics g, float scale)
		{
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.ScaleTransform(scale, scale);
			if (ShowGrid)
			{
				for (int x = 0; x < Width / scale; x += GridSize)
					for (int y = 0; y < Height / scale; y += GridSize)
						g.FillRectangle(Brushes.LightGray, x, y, 1, 1);
			}
			foreach (Connection connection in connections)
			{
				if (connection.From.BelongsTo.Visible && connection.To.BelongsTo.Visible)
					GetPainter(connection).Paint(g);
			}
			foreach (Shape shape in shapes)
			{
				if (!shape.Visible)
					continue;
				if (shape.Layer != null && shape.Layer.UseColor)
				{
					using (SolidBrush tint = new SolidBrush(Color.FromArgb(shape.Layer.Transparency, shape.Layer.LayerColor)))
						g.FillRectangle(tint, shape.Rectangle);
				}
				shape.Paint(g);
			}
		}

		private ConnectionPainter GetPainter(Connection connection)
		{
			Type type;
			if (!painters.TryGetValue(connection.LinePath, out type))
				type = typeof(DefaultPainter);
			return (ConnectionPainter)Activator.CreateInstance(type, connection);
		}

		public void PrintCanvas(object sender, PrintPageEventArgs e)
		{
			PaintGraph(e.Graphics, 1);
		}

		#endregion

		#region Mouse

		private Shape HitTest(PointF p)
		{
			for (int i = shapes.Count - 1; i >= 0; i--)
			{
				if (shapes[i].Visible && shapes[i].Rectangle.Contains(p))
					return shapes[i];
			}
			return null;
		}

		private PointF ToGraph(Point p)
		{
			return UnzoomPoint(new Point(p.X - AutoScrollPosition.X, p.Y - AutoScrollPosition.Y));
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			PointF p = ToGraph(e.Location);
			Shape shape = HitTest(p);
			Deselect();
			if (shape != null)
			{
				shape.IsSelected = true;
				if (ShapeSelected != null)
					ShapeSelected(this, shape);
				if (AllowMoveShape && e.Button == MouseButtons.Left)
				{
					dragged = shape;
					dragStart = p;
				}
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			PointF p = ToGraph(e.Location);
			if (dragged != null)
			{
				RectangleF r = dragged.Rectangle;
				dragged.Rectangle = new RectangleF(r.X + p.X - dragStart.X, r.Y + p.Y - dragStart.Y, r.Width, r.Height);
				dragStart = p;
				if (OnShapeMoved != null)
					OnShapeMoved(this, dragged);
				Invalidate();
				return;
			}
			Shape shape = HitTest(p);
			Cursor = shape != null ? shape.GetCursor(p) : Cursors.Default;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (dragged != null)
			{
				dragged = null;
				UpdateScrollSize();
			}
			Shape shape = HitTest(ToGraph(e.Location));
			if (shape != null)
				shape.RaiseMouseUp(e);
			if (e.Button == MouseButtons.Right && EnableContextMenu && OnContextMenu != null)
				OnContextMenu(this, e);
		}

		#endregion

		#region Diagram files

		/// <summary>
		/// Writes the layers and shapes as XML: each shape's type, layer, the values its
		/// GetObjectData gives and its GraphMLData properties. Links are not written; the owner
		/// draws them again.
		/// </summary>
		public void SaveNMLAs(string fileName)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			using (XmlWriter writer = XmlWriter.Create(fileName, settings))
			{
				writer.WriteStartElement("NML");
				writer.WriteAttributeString("Zoom", zoom.ToString(CultureInfo.InvariantCulture));
				foreach (GraphLayer layer in layers)
				{
					writer.WriteStartElement("Layer");
					writer.WriteAttributeString("Name", layer.Name);
					writer.WriteAttributeString("Visible", XmlConvert.ToString(layer.Visible));
					writer.WriteAttributeString("Color", layer.LayerColor.ToArgb().ToString(CultureInfo.InvariantCulture));
					writer.WriteAttributeString("UseColor", XmlConvert.ToString(layer.UseColor));
					writer.WriteAttributeString("Transparency", layer.Transparency.ToString(CultureInfo.InvariantCulture));
					writer.WriteEndElement();
				}
				foreach (Shape shape in shapes)
				{
					writer.WriteStartElement("Shape");
					writer.WriteAttributeString("Type", shape.GetType().AssemblyQualifiedName);
					writer.WriteAttributeString("Layer", shape.Layer != null ? shape.Layer.Name : "");
					SerializationInfo info = new SerializationInfo(shape.GetType(), new FormatterConverter());
					shape.GetObjectData(info, new StreamingContext(StreamingContextStates.File));
					foreach (SerializationEntry entry in info)
					{
						writer.WriteStartElement("Data");
						writer.WriteAttributeString("Name", entry.Name);
						writer.WriteAttributeString("Type", entry.ObjectType.AssemblyQualifiedName);
						writer.WriteString(TypeDescriptor.GetConverter(entry.ObjectType).ConvertToInvariantString(entry.Value));
						writer.WriteEndElement();
					}
					foreach (PropertyInfo property in GetSavedProperties(shape.GetType()))
					{
						writer.WriteStartElement("Property");
						writer.WriteAttributeString("Name", property.Name);
						writer.WriteString(TypeDescriptor.GetConverter(property.PropertyType).ConvertToInvariantString(property.GetValue(shape, null)));
						writer.WriteEndElement();
					}
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
			FileName = fileName;
		}

		/// <summary>
		/// Replaces the graph with the one in the file written by SaveNMLAs.
		/// </summary>
		public void OpenNML(string fileName)
		{
			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			document.Load(fileName);
			connections.Clear();
			shapes.Clear();
			layers.Clear();
			XmlElement root = document.DocumentElement;
			foreach (XmlElement element in root.SelectNodes("Layer"))
			{
				GraphLayer layer = new GraphLayer(element.GetAttribute("Name"), Color.FromArgb(int.Parse(element.GetAttribute("Color"), CultureInfo.InvariantCulture)), int.Parse(element.GetAttribute("Transparency"), CultureInfo.InvariantCulture));
				layer.Visible = XmlConvert.ToBoolean(element.GetAttribute("Visible"));
				layer.UseColor = XmlConvert.ToBoolean(element.GetAttribute("UseColor"));
				layers.Add(layer);
			}
			foreach (XmlElement element in root.SelectNodes("Shape"))
			{
				Type type = Type.GetType(element.GetAttribute("Type"), true);
				SerializationInfo info = new SerializationInfo(type, new FormatterConverter());
				foreach (XmlElement data in element.SelectNodes("Data"))
				{
					Type valueType = Type.GetType(data.GetAttribute("Type"), true);
					info.AddValue(data.GetAttribute("Name"), TypeDescriptor.GetConverter(valueType).ConvertFromInvariantString(data.InnerText), valueType);
				}
				Shape shape = (Shape)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
					new object[] { info, new StreamingContext(StreamingContextStates.File) }, CultureInfo.InvariantCulture);
				foreach (XmlElement property in element.SelectNodes("Property"))
				{
					PropertyInfo info2 = type.GetProperty(property.GetAttribute("Name"));
					info2.SetValue(shape, TypeDescriptor.GetConverter(info2.PropertyType).ConvertFromInvariantString(property.InnerText), null);
				}
				AddShape(shape, shape.Rectangle.Location);
				shape.SetLayer(element.GetAttribute("Layer"));
				shape.PostDeserialization();
			}
			Zoom = float.Parse(root.GetAttribute("Zoom"), CultureInfo.InvariantCulture);
			FileName = fileName;
		}

		private static List<PropertyInfo> GetSavedProperties(Type type)
		{
			List<PropertyInfo> properties = new List<PropertyInfo>();
			foreach (PropertyInfo property in type.GetProperties())
			{
				if (property.CanRead && property.CanWrite && property.IsDefined(typeof(GraphMLDataAttribute), true))
					properties.Add(property);
			}
			return properties;
		}

		#endregion
	}
}
