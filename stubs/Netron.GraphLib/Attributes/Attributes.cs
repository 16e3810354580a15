// Stand-in for the Netron graph library (Netron.GraphLib.Attributes): the attributes that register shapes, connection painters and saved properties.
using System;

namespace Netron.GraphLib.Attributes
{
	/// <summary>
	/// Marks a shape class the graph control can create by name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class NetronGraphShapeAttribute : Attribute
	{
		public NetronGraphShapeAttribute(string shapeName, string shapeKey, string shapeCategory, string reflectionName, string description)
		{
		}
	}

	/// <summary>
	/// Marks a connection painter; a connection whose LinePath is the painter's name is drawn by
	/// it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class NetronGraphConnectionAttribute : Attribute
	{
		private string connectionName;

		public NetronGraphConnectionAttribute(string connectionName, string connectionKey, string reflectionName)
		{
			this.connectionName = connectionName;
		}

		public string ConnectionName { get { return connectionName; } }
	}

	/// <summary>
	/// Marks a shape property that is saved with the diagram.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class GraphMLDataAttribute : Attribute
	{
	}
}
