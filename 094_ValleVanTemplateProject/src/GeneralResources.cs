/*
 * Supplies the glyph bitmaps, each one an empty 16 by 16 image.
 */
using System.Drawing;

namespace ValleVan.TemplateProject
{
	/// <summary>
	/// The completion lists' glyphs; blank placeholders.
	/// </summary>
	internal class GeneralResources
	{
		/// <summary>
		/// Creates a new bitmap on every call, so each property read gives a separate object.
		/// </summary>
		private static Bitmap Blank()
		{
			return new Bitmap(16, 16);
		}

		/// <summary>
		/// Property, Method and Class are the three glyphs GenericCompletionSet adds, at indices 0,
		/// 1 and 2.
		/// </summary>
		internal static Bitmap Property { get { return Blank(); } }
		internal static Bitmap Method { get { return Blank(); } }
		internal static Bitmap Class { get { return Blank(); } }
		internal static Bitmap Namespace { get { return Blank(); } }
		internal static Bitmap Enum { get { return Blank(); } }
		internal static Bitmap EnumItem { get { return Blank(); } }
		internal static Bitmap Field { get { return Blank(); } }
		internal static Bitmap Event { get { return Blank(); } }
		internal static Bitmap Formula { get { return Blank(); } }
	}
}
