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
		private string shapeName;
		private string shapeKey;
		private string shapeCategory;
		private string reflectionName;
		private string description;

		public NetronGraphShapeAttribute(string shapeName, string shapeKey, string shapeCategory, string reflectionName, string description)
		{
			this.shapeName = shapeName;
			this.shapeKey = shapeKey;
			this.shapeCategory = shapeCategory;
			this.reflectionName = reflectionName;
			this.description = description;
		}

		public string ShapeName { get { return shapeName; } }
		public string ShapeKey { get { return shapeKey; } }
		public string ShapeCategory { get { return shapeCategory; } }
		public string ReflectionName { get { return reflectionName; } }
		public string Description { get { return description; } }
	}

	/// <summary>
	/// Marks a connection painter; a connection whose LinePath is the painter's name is drawn by
	/// it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class NetronGraphConnectionAttribute : Attribute
	{
		private string connectionName;
		private string connectionKey;
		private string reflectionName;

		public NetronGraphConnectionAttribute(string connectionName, string connectionKey, string reflectionName)
		{
			this.connectionName = connectionName;
			this.connectionKey = connectionKey;
			this.reflectionName = reflectionName;
		}

		public string ConnectionName { get { return connectionName; } }
		public string ConnectionKey { get { return connectionKey; } }
		public string ReflectionName { get { return reflectionName; } }
	}

	/// <summary>
	/// Marks a shape property that is saved with the diagram.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class GraphMLDataAttribute : Attribute
	{
	}
}
