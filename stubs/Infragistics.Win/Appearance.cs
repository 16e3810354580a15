// Stand-in for Infragistics' WinForms base library (Infragistics.Win): the look of an element; only the members this project calls.
namespace Infragistics.Win
{
	/// <summary>
	/// Image is an Image, or an index into the owning control's ImageList.
	/// </summary>
	public partial class Appearance
	{
		private object image;

		public virtual object Image
		{
			get { return image; }
			set { image = value; }
		}

		private System.Drawing.Color backColor;
		private System.Drawing.Color foreColor;
		private VAlign textVAlign;

		public System.Drawing.Color ForeColor
		{
			get { return foreColor; }
			set { foreColor = value; }
		}

		public VAlign TextVAlign
		{
			get { return textVAlign; }
			set { textVAlign = value; }
		}

		private GradientStyle backGradientStyle;
		private HAlign imageHAlign;
		private HAlign textHAlign;
		private FontData fontData = new FontData();

		public FontData FontData
		{
			get { return fontData; }
		}

		public System.Drawing.Color BackColor
		{
			get { return backColor; }
			set { backColor = value; }
		}

		public GradientStyle BackGradientStyle
		{
			get { return backGradientStyle; }
			set { backGradientStyle = value; }
		}

		public HAlign ImageHAlign
		{
			get { return imageHAlign; }
			set { imageHAlign = value; }
		}

		public HAlign TextHAlign
		{
			get { return textHAlign; }
			set { textHAlign = value; }
		}
	}
}
