// Stand-in for the Netron graph library (Netron.GraphLib): the place on a shape a connection ends at.
namespace Netron.GraphLib
{
	public class Connector
	{
		private Shape belongsTo;
		private string name;
		private ConnectorLocation connectorLocation = ConnectorLocation.Unknown;
		private ConnectionCollection connections = new ConnectionCollection();

		public Connector(Shape belongsTo, string name, bool allowMultipleConnections)
		{
			this.belongsTo = belongsTo;
			this.name = name;
		}

		public Shape BelongsTo
		{
			get { return belongsTo; }
			set { belongsTo = value; }
		}

		public string Name
		{
			get { return name; }
		}

		public ConnectorLocation ConnectorLocation
		{
			get { return connectorLocation; }
			set { connectorLocation = value; }
		}

		public ConnectionCollection Connections
		{
			get { return connections; }
		}
	}
}
