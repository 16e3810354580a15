// Stand-in for the Netron graph library (Netron.GraphLib): the events this project handles.
using System;

namespace Netron.GraphLib
{
	public delegate void ShapeInfo(object sender, Shape shape);

	/// <summary>
	/// Raised when a connection is added to the graph.
	/// </summary>
	public delegate bool ConnectionInfo(object sender, ConnectionEventArgs e);

	public class ConnectionEventArgs : EventArgs
	{
		private Connection connection;

		public ConnectionEventArgs(Connection connection)
		{
			this.connection = connection;
		}

		public Connection Connection
		{
			get { return connection; }
		}
	}
}
