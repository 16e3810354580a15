// Stand-in for DevExpress.Utils (DevExpress WinForms utilities): the view styles, alignments and options
// the tree list and editors are configured with; only the members this project calls.
using System;
using System.Collections;
using System.Drawing;

namespace DevExpress.Utils
{
	public enum DefaultBoolean { True, False, Default }

	public enum HorzAlignment { Default, Near, Center, Far }

	public enum VertAlignment { Default, Top, Center, Bottom }

	[Flags]
	public enum StyleOptions
	{
		StyleEnabled = 1, UseBackColor = 2, UseDrawFocusRect = 4, UseFont = 8, UseForeColor = 16, UseImage = 32,
		UseHorzAlignment = 64, UseVertAlignment = 128, UseWordWrap = 256,
		UseAll = UseBackColor | UseDrawFocusRect | UseFont | UseForeColor | UseImage | UseHorzAlignment | UseVertAlignment | UseWordWrap
	}

	/// <summary>
	/// A named set of colours and font.
	/// </summary>
	public class ViewStyle
	{
		private string name;

		/// <summary>
		/// This stub keeps only the name, font and colours and ignores the other arguments, unlike
		/// DevExpress's ViewStyle, which also keeps the options, alignments, word wrap and image it
		/// is given.
		/// </summary>
		public ViewStyle(string name, string owner, Font font, string parentName, StyleOptions options, bool useBackColor, bool wordWrap, bool useTransparency,
			HorzAlignment horzAlignment, VertAlignment vertAlignment, Image image, Color backColor, Color foreColor)
		{
			this.name = name;
			Font = font;
			BackColor = backColor;
			ForeColor = foreColor;
		}

		public string Name { get { return name; } }
		public Font Font;
		public Color BackColor;
		public Color ForeColor;
	}

	public class ViewStyleCollection
	{
		private Hashtable styles = new Hashtable();

		public void AddReplace(string name, ViewStyle style)
		{
			styles[name] = style;
		}

		public ViewStyle this[string name]
		{
			get
			{
				ViewStyle style = (ViewStyle)styles[name];
				if (style == null)
				{
					style = new ViewStyle(name, "", SystemFonts.DefaultFont, "", StyleOptions.StyleEnabled, true, false, false, HorzAlignment.Default, VertAlignment.Default, null, SystemColors.Window, SystemColors.WindowText);
					styles[name] = style;
				}
				return style;
			}
		}
	}
}
