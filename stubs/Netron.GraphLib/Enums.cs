// Stand-in for the Netron graph library (Netron.GraphLib): the enumerations this project calls.
namespace Netron.GraphLib
{
	/// <summary>
	/// Where a connector sits on its shape; Top, Bottom, Left and Right name the same sides as
	/// North, South, West and East.
	/// </summary>
	public enum ConnectorLocation
	{
		North, East, South, West, Omni, Unknown,
		Top = North, Bottom = South, Left = West, Right = East
	}

	/// <summary>
	/// What is drawn at the target end of a connection.
	/// </summary>
	public enum ConnectionEnd
	{
		None, Arrow, Diamond,
		NoEnds = None
	}

	public enum CanvasBackgroundType
	{
		Solid, Gradient
	}

	public enum GraphLayoutAlgorithms
	{
		TopDown
	}
}
