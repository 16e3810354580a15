// Stand-in for the Netron graph library (Netron.GraphLib): a line between two connectors.
using System.Drawing;

namespace Netron.GraphLib
{
	/// <summary>
	/// Drawn by the painter registered under LinePath ("Default" when none is).
	/// </summary>
	public class Connection
	{
		private Connector from;
		private Connector to;
		private bool canDelete = true;
		private string text = "";
		private string linePath = "Default";
		private ConnectionEnd lineEnd = ConnectionEnd.None;
		private Color lineColor = Color.Black;

		public Connection(Connector from, Connector to)
		{
			this.from = from;
			this.to = to;
		}

		public Connector From
		{
			get { return from; }
		}

		public Connector To
		{
			get { return to; }
		}

		public bool CanDelete
		{
			get { return canDelete; }
			set { canDelete = value; }
		}

		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		public string LinePath
		{
			get { return linePath; }
			set { linePath = value; }
		}

		public ConnectionEnd LineEnd
		{
			get { return lineEnd; }
			set { lineEnd = value; }
		}

		public Color LineColor
		{
			get { return lineColor; }
			set { lineColor = value; }
		}
	}
}
