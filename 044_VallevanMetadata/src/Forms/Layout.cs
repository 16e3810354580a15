/*
 * Enumerations naming the layout managers and orientations that form metadata can select.
 */
using System.Xml.Serialization;
using Vallevan.Metadata;

namespace Vallevan.Metadata.Forms
{
	public enum LayoutManagerType
	{
		UltraGridBagLayoutManager,
		FlowLayoutManager
	}

	public enum Orientation
	{
		Horizontal,
		Vertical,
		Superposed
	}
}
