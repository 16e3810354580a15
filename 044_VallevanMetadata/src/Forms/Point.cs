namespace Vallevan.Metadata.Forms
{
	/// <summary>
	/// A pixel position that callers move in place; like Size it is a reference value.
	/// </summary>
	public class Point
	{
		private int m_X;
		private int m_Y;

		public Point(int x, int y)
		{
			m_X = x;
			m_Y = y;
		}

		public int X
		{
			get { return m_X; }
			set { m_X = value; }
		}

		public int Y
		{
			get { return m_Y; }
			set { m_Y = value; }
		}

		public Point Clone()
		{
			return new Point(m_X, m_Y);
		}

		public override string ToString()
		{
			return string.Format("({0}, {1})", m_X, m_Y);
		}
	}
}
