// Stand-in for the Netron graph library (Netron.GraphLib): a shape drawn on the graph control; only the members this project calls.
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Netron.GraphLib.UI;

namespace Netron.GraphLib
{
	/// <summary>
	/// A shape with its bounds, text, connectors and layer. Derived shapes paint themselves and
	/// add their own values in GetObjectData; a diagram file stores those values and recreates the
	/// shape through its (SerializationInfo, StreamingContext) constructor.
	/// </summary>
	[Serializable]
	public class Shape : ISerializable
	{
		private RectangleF rectangle = new RectangleF(0, 0, 50, 50);
		private string text = "";
		private ConnectorCollection connectors = new ConnectorCollection();
		private bool isSelected;
		private bool isResizable = true;
		private Font font = Control.DefaultFont;
		private Pen pen = new Pen(Color.Black);
		private Brush textBrush = new SolidBrush(Color.Black);
		private PropertyBag bag = new PropertyBag();
		private GraphControl site;
		private GraphLayer layer;

		public event MouseEventHandler OnMouseUp;

		public Shape()
		{
			AddProperties();
		}

		protected Shape(SerializationInfo info, StreamingContext context) : this()
		{
			rectangle = new RectangleF(info.GetSingle("mX"), info.GetSingle("mY"), info.GetSingle("mWidth"), info.GetSingle("mHeight"));
			text = info.GetString("mText");
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("mX", rectangle.X);
			info.AddValue("mY", rectangle.Y);
			info.AddValue("mWidth", rectangle.Width);
			info.AddValue("mHeight", rectangle.Height);
			info.AddValue("mText", text);
		}

		/// <summary>
		/// Runs once a shape read from a diagram file is on the graph.
		/// </summary>
		public virtual void PostDeserialization()
		{
		}

		public RectangleF Rectangle
		{
			get { return rectangle; }
			set { rectangle = value; }
		}

		public float X { get { return rectangle.X; } }
		public float Y { get { return rectangle.Y; } }
		public float Width { get { return rectangle.Width; } }
		public float Height { get { return rectangle.Height; } }

		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		public ConnectorCollection Connectors
		{
			get { return connectors; }
		}

		public bool IsSelected
		{
			get { return isSelected; }
			set { isSelected = value; Invalidate(); }
		}

		public bool IsResizable
		{
			get { return isResizable; }
			set { isResizable = value; }
		}

		public Font Font
		{
			get { return font; }
			set { font = value; }
		}

		public Pen Pen
		{
			get { return pen; }
		}

		public Brush TextBrush
		{
			get { return textBrush; }
		}

		public PropertyBag Bag
		{
			get { return bag; }
		}

		/// <summary>
		/// The graph control the shape is on; null until it is added.
		/// </summary>
		public GraphControl Site
		{
			get { return site; }
		}

		public GraphLayer Layer
		{
			get { return layer; }
		}

		internal void SetSite(GraphControl graph)
		{
			site = graph;
		}

		/// <summary>
		/// Puts the shape in the graph's layer of that name; no layer of that name leaves it in
		/// none, always shown.
		/// </summary>
		public void SetLayer(string layerName)
		{
			layer = site != null ? site.Layers[layerName] : null;
			Invalidate();
		}

		internal bool Visible
		{
			get { return layer == null || layer.Visible; }
		}

		public virtual void Paint(Graphics g)
		{
			g.DrawRectangle(pen, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
			g.DrawString(text, font, textBrush, rectangle);
		}

		/// <summary>
		/// The point a connection to this connector is drawn to: by default the middle of the
		/// shape.
		/// </summary>
		public virtual PointF ConnectionPoint(Connector c)
		{
			return new PointF(rectangle.X + rectangle.Width / 2, rectangle.Y + rectangle.Height / 2);
		}

		public virtual Cursor GetCursor(PointF p)
		{
			return Cursors.Default;
		}

		public virtual void AddProperties()
		{
		}

		protected virtual void GetPropertyBagValue(object sender, PropertySpecEventArgs e)
		{
		}

		protected virtual void SetPropertyBagValue(object sender, PropertySpecEventArgs e)
		{
		}

		/// <summary>
		/// Takes the shape and its connections off the graph.
		/// </summary>
		public virtual void Delete()
		{
			if (site != null)
				site.RemoveShape(this);
		}

		public void Invalidate()
		{
			if (site != null)
				site.Invalidate();
		}

		public void Update()
		{
			if (site != null)
				site.Update();
		}

		internal void RaiseMouseUp(MouseEventArgs e)
		{
			if (OnMouseUp != null)
				OnMouseUp(this, e);
		}
	}
}
