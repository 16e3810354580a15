// Stand-in for the Netron graph library (Netron.GraphLib): a layer of shapes that can be hidden as a whole.
using System.Drawing;

namespace Netron.GraphLib
{
	public class GraphLayer
	{
		private string name;
		private bool visible = true;
		private Color layerColor = Color.White;
		private bool useColor;
		private int transparency;

		public GraphLayer(string name)
		{
			this.name = name;
		}

		public GraphLayer(string name, Color layerColor, int transparency) : this(name)
		{
			this.layerColor = layerColor;
			this.transparency = transparency;
		}

		public string Name
		{
			get { return name; }
		}

		public bool Visible
		{
			get { return visible; }
			set { visible = value; }
		}

		public Color LayerColor
		{
			get { return layerColor; }
			set { layerColor = value; }
		}

		/// <summary>
		/// When set, the shapes of the layer are tinted with LayerColor at the given
		/// transparency (0 to 255).
		/// </summary>
		public bool UseColor
		{
			get { return useColor; }
			set { useColor = value; }
		}

		public int Transparency
		{
			get { return transparency; }
			set { transparency = value; }
		}
	}
}
