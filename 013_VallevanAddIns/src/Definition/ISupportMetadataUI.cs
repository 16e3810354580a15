using System.Drawing;

namespace Vallevan.AddIns.Definition
{
	/// <summary>
	/// An object with add-in metadata that shows its own icon in the metadata window.
	/// </summary>
	public interface ISupportMetadataUI
	{
		Image GetIcon();
	}
}
