// Stand-in for the Netron graph library (Netron.GraphLib.UI): a small overview of a graph control at its own zoom.
using System;
using System.Windows.Forms;

namespace Netron.GraphLib.UI
{
	public class Stamper : ScrollableControl
	{
		private GraphControl graphControl;
		private float zoom = 0.2f;

		public Stamper()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
		}

		/// <summary>
		/// The graph shown; the overview is repainted whenever the graph is.
		/// </summary>
		public GraphControl GraphControl
		{
			get { return graphControl; }
			set
			{
				graphControl = value;
				graphControl.Paint += delegate { Invalidate(); };
			}
		}

		public float Zoom
		{
			get { return zoom; }
			set { zoom = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(BackColor);
			if (graphControl != null)
				graphControl.PaintGraph(e.Graphics, zoom);
		}
	}
}
