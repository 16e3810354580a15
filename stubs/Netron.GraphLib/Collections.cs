// Stand-in for the Netron graph library (Netron.GraphLib): the typed lists of the graph.
using System.Collections.ObjectModel;

namespace Netron.GraphLib
{
	public class ShapeCollection : Collection<Shape>
	{
	}

	public class ConnectorCollection : Collection<Connector>
	{
	}

	public class ConnectionCollection : Collection<Connection>
	{
	}

	public class GraphLayerCollection : Collection<GraphLayer>
	{
		/// <summary>
		/// The layer of that name, or null.
		/// </summary>
		public GraphLayer this[string name]
		{
			get
			{
				foreach (GraphLayer layer in this)
				{
					if (layer.Name == name)
						return layer;
				}
				return null;
			}
		}
	}
}
