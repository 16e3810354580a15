// Stand-in for the Netron graph library (Netron.GraphLib): how a connection is drawn; painters are registered by name.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Netron.GraphLib.Attributes;

namespace Netron.GraphLib
{
	/// <summary>
	/// Draws a connection as lines through its points, its end mark at the target and its text
	/// at the middle.
	/// </summary>
	public abstract class ConnectionPainter
	{
		private Connection connection;

		protected ConnectionPainter(Connection connection)
		{
			this.connection = connection;
		}

		protected virtual PointF[] GetPoints(PointF start, PointF end)
		{
			return new PointF[] { start, end };
		}

		public void Paint(Graphics g)
		{
			PointF start = connection.From.BelongsTo.ConnectionPoint(connection.From);
			PointF end = connection.To.BelongsTo.ConnectionPoint(connection.To);
			PointF[] points = GetPoints(start, end);
			using (Pen pen = new Pen(connection.LineColor))
			{
				g.DrawLines(pen, points);
				PointF before = points[points.Length - 2];
				double angle = Math.Atan2(end.Y - before.Y, end.X - before.X);
				if (connection.LineEnd == ConnectionEnd.Arrow)
				{
					g.FillPolygon(new SolidBrush(connection.LineColor), new PointF[] { end, Turn(end, angle, 10, 0.4), Turn(end, angle, 10, -0.4) });
				}
				else if (connection.LineEnd == ConnectionEnd.Diamond)
				{
					PointF back = Turn(end, angle, 16, 0);
					g.DrawPolygon(pen, new PointF[] { end, Turn(end, angle, 8, 0.5), back, Turn(end, angle, 8, -0.5) });
				}
			}
			if (connection.Text.Length > 0)
			{
				PointF middle = points[points.Length / 2];
				g.DrawString(connection.Text, SystemFonts.DefaultFont, Brushes.Black, middle);
			}
		}

		private static PointF Turn(PointF end, double angle, float length, double spread)
		{
			return new PointF((float)(end.X - length * Math.Cos(angle + spread)), (float)(end.Y - length * Math.Sin(angle + spread)));
		}
	}

	[NetronGraphConnection("Default", "3A5C8D2E-0F1B-4C6D-9E7A-1B2C3D4E5F60", "Netron.GraphLib.DefaultPainter")]
	public class DefaultPainter : ConnectionPainter
	{
		public DefaultPainter(Connection connection) : base(connection)
		{
		}
	}

	/// <summary>
	/// Goes across, then up or down, then across again.
	/// </summary>
	[NetronGraphConnection("Rectangular", "4B6D9E3F-1A2C-4D7E-8F9A-2C3D4E5F6071", "Netron.GraphLib.RectangularPainter")]
	public class RectangularPainter : ConnectionPainter
	{
		public RectangularPainter(Connection connection) : base(connection)
		{
		}

		protected override PointF[] GetPoints(PointF start, PointF end)
		{
			float middle = (start.X + end.X) / 2;
			return new PointF[] { start, new PointF(middle, start.Y), new PointF(middle, end.Y), end };
		}
	}
}
