/*
 * Holds the serializable appearance settings of the form generator and the code that turns
 * metadata attributes into pixel sizes. UISettingFont stores a font as plain fields so
 * XmlSerializer can write it, and it rebuilds a System.Drawing.Font on demand. UISettings measures
 * with the Graphics of a 1 by 1 bitmap and with a hidden TextBox. GetControlSize calls
 * GetFieldWidth, which builds a sample string for each kind of attribute and measures it either
 * exactly or by average character width. It then pairs that width with TextFieldDefaultHeight.
 * Dispose releases the drawing objects and the TextBox.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Text;

namespace Vallevan.Metadata.Forms
{
	[Serializable()]
	public class UISettingFont : IDisposable
	{
		#region Public Fields

		/// <summary>
		/// These public fields are what XmlSerializer writes; the Font property is excluded and is
		/// rebuilt from them.
		/// </summary>
		public string FamilyName;

		public float Size;

		public FontStyle Style;

		public GraphicsUnit Unit;

		#endregion

		#region Constructor

		public UISettingFont()
		{
		}

		public UISettingFont(string familyName, float emSize, FontStyle style, GraphicsUnit unit)
		{
			this.FamilyName = familyName;
			this.Size = emSize;
			this.Style = style;
			this.Unit = unit;
		}

		#endregion

		#region Public Properties

		[XmlIgnore()]
		public Font Font
		{
			// Every read allocates a new Font, so a caller that reads it repeatedly creates
			// several Font objects.
			get { return new Font(FamilyName, Size, Style, Unit); }
		}

		#endregion

		#region Public Methods

		public static UISettingFont UISettingFontFormFont(Font font)
		{
			// The size is taken through SizeInPoints and the unit is fixed to Point, so a font
			// given in another unit is stored as its point equivalent.
			return new UISettingFont(font.FontFamily.Name, font.SizeInPoints, font.Style, GraphicsUnit.Point);
		}

		/// <summary>
		/// Returns source text for a generated designer file, e.g. new
		/// System.Drawing.Font("Tahoma", 9F, (System.Drawing.FontStyle)1, (System.Drawing.GraphicsUnit)3).
		/// </summary>
		public string ToNewObjectString()
		{
			// The "R" format and the invariant culture keep full float precision and a '.' decimal
			// separator whatever the current culture is. Style and unit are written as integer
			// casts.
			return "new System.Drawing.Font(\"" + this.FamilyName + "\", " + this.Size.ToString("R", System.Globalization.CultureInfo.InvariantCulture) + "F, (System.Drawing.FontStyle)" + ((int)this.Style).ToString(System.Globalization.CultureInfo.InvariantCulture) + ", (System.Drawing.GraphicsUnit)" + ((int)this.Unit).ToString(System.Globalization.CultureInfo.InvariantCulture) + ")";
		}

        public void Dispose()
        {
            
        }

		#endregion
    }

	[Serializable()]
    public class UISettings : IDisposable
    {
        #region Private Members
        /// <summary>
        /// These are measuring helpers: the bitmap exists only to obtain a Graphics for
        /// MeasureString, and the TextBox supplies the stock single-line text box height.
        /// </summary>
        private Bitmap m_BitmapAux;
        private Graphics m_GraphicsAux;
        private AuxTextBox m_TextBoxAux = new AuxTextBox();
        bool m_useFontHeight = false;
        #endregion

		#region Constructor

        public UISettings() : this("") { }

		public UISettings(string componentProjectNameSpace)
		{
			// A 1 by 1 bitmap is enough because it is never drawn on; it only provides a Graphics
			// for measuring text.
			m_BitmapAux = new Bitmap(1, 1);
			m_GraphicsAux = Graphics.FromImage(m_BitmapAux);
			ComponentProjectNameSpace = componentProjectNameSpace;
		}
		#endregion

        #region IDisposable Members

        public void Dispose()
        {
            LabelFont.Dispose();
            FieldFont.Dispose();
            m_BitmapAux.Dispose();
            TabPageFont.Dispose();
            GroupTitleFont.Dispose();
            m_GraphicsAux.Dispose();
            m_TextBoxAux.Dispose();
            LinkLabelFont.Dispose();
        }

        #endregion

        #region TextBoxAux
        private class AuxTextBox : System.Windows.Forms.TextBox
        {
            public System.Drawing.Size TextFieldDefaultSize
            {
                get { return this.DefaultSize; }
            }

            public AuxTextBox()
                : base()
            {
            }
        }
        #endregion

		#region Public Properties

		/// <summary>
		/// Fields marked XmlIgnore are not written. After deserialization they hold their
		/// initializer values, or the empty string set by the parameterless constructor in the case
		/// of the namespace.
		/// </summary>
		[XmlIgnore()]
		public string ComponentProjectNameSpace;

		public int MaximumGridWidth = 750;
        public int MaximumControlWidthInGrid = 40; 
		public int GridHeight = 200;
		public int GridMargin = 45;

		public int UserControlGridWidth = 600;
		public int UserControlGridHeight = 350;

		public string LabelDelimiter = ":";
        
        public int KeyIconWidth = 7;

		public int TextAttributeHeight = 4;
		public int TextAttributeWidth = 80;

		/// <summary>
		/// Upper bound in characters: GetControlSize caps an attribute's length with it, and
		/// GetFieldWidth caps an enumeration's description length with it.
		/// </summary>
		public int MaximumControlAttributeWidth = 80;

		[XmlIgnore()]
		public bool ShowAutonumberedKeysInForms;

		public UISettingFont LabelFont = new UISettingFont("Tahoma", 9f, FontStyle.Bold, GraphicsUnit.Point);
        public UISettingFont LinkLabelFont = new UISettingFont("Tahoma", 9f, FontStyle.Underline, GraphicsUnit.Point);
        public UISettingFont FieldFont = new UISettingFont("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point);
		public UISettingFont TabPageFont = new UISettingFont("Tahoma", 9f, FontStyle.Bold, GraphicsUnit.Point);
		public UISettingFont GroupTitleFont = new UISettingFont("Tahoma", 9f, FontStyle.Bold, GraphicsUnit.Point);

		#endregion

		[XmlIgnore()]
		public bool UISettingBCInForm = true;

        public Insets FormInsets = new Insets(5, 5, 5, 5);
        public Insets FieldRowInsets = new Insets(0, 0, 0, 0);
        public Insets FieldInsets = new Insets(0, 1, 3, 2);
        public Insets LabelInsets = new Insets(3, 1, 5, 2);
        public Insets LinkLabelInsets = new Insets(5, 5, 5, 5);
        public Insets GroupInsets = new Insets(2, 2, 2, 2);
        public Insets ColumnInsets = new Insets(2, 3, 2, 3);
        public Insets GridInsets = new Insets(5, 10, 5, 10);
        public Insets TabInsets = new Insets(5, 11, 5, 5);
        public Insets PanelInsets = new Insets(0, 0, 0, 0);

        /// <summary>
        /// Sample characters for measuring: 'W' stands in for a wide character when the text's
        /// length is known but not its content, and the 37-character string gives the average
        /// width.
        /// </summary>
        char WidestCharacter = 'W';
		string AverageCharacters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789.";

        public bool UseAverageForFieldsWidth = true;

        public int MultiLineStartingWidth = 100;

		[XmlIgnore()]
		public int CharacterLength = 9;

        /// <summary>
        /// Colors are kept as qualified member names in text form, not as Color values.
        /// </summary>
        public string FieldForeColor = "System.Drawing.Color.MidnightBlue";
        public string FieldBackColor = "System.Drawing.SystemColors.ControlLightLight";
        public string FieldReadOnlyBackColor = "System.Drawing.SystemColors.ControlLight";
        public string LabelForeColor = "System.Drawing.Color.Black";
        public string LabelRequiredForeColor = "System.Drawing.Color.Maroon";
        public string GridBackColor = "System.Drawing.Color.WhiteSmoke";
        public string GridForeColor = "System.Drawing.Color.MidnightBlue";
        public string GridCaptionBackColor = "System.Drawing.Color.LightSteelBlue";
        public string GridCaptionForeColor = "System.Drawing.Color.MidnightBlue";
        public string GridRowBackColor = "System.Drawing.Color.White";
        public string GridActiveRowBackColor = "System.Drawing.Color.LightBlue";
        public string GridActiveRowBackColorDisabled = "System.Drawing.Color.WhiteSmoke";
        public string GridAddRowBackColor = "System.Drawing.Color.LightBlue";
        public string GridAddRowBackColorDisabled = "System.Drawing.Color.WhiteSmoke";
        public string GridTemplateAddRowBackColor = "System.Drawing.Color.White";
        public string GridTemplateAddRowBackColorDisabled = "System.Drawing.Color.WhiteSmoke";
        public string GridHeaderBackColor = "System.Drawing.Color.MidnightBlue";
        public string GridHeaderForeColor = "System.Drawing.Color.WhiteSmoke";
        public string GridSelectedRowBackColor = "System.Drawing.Color.CadetBlue";
        public string GridSelectedRowForeColor = "System.Drawing.Color.WhiteSmoke";
        public string GridCellForeColorDisabled = "System.Drawing.Color.MidnightBlue";
        public string GridRowBorderColor = "System.Drawing.Color.DarkGray";
        public string GridRowAlternateBackColor = "System.Drawing.Color.Lavender";

		#region Public Methods

		/// <summary>
		/// A count of zero gives an empty string; a negative count throws from the StringBuilder
		/// constructor.
		/// </summary>
		private string Replicate(char c, int times)
        {
            StringBuilder sb = new StringBuilder(times);
            for (int i = 0; i < times; i++)
            {
                sb.Append(c);
            }
            return sb.ToString();
        }

        public int GetStringWidth(string text, Font font)
        {
            // Measures with the shared Graphics and rounds up, so 52.3 pixels becomes 53.
            return (int)Math.Ceiling(m_GraphicsAux.MeasureString(text, font).Width);
        }

		public int GetStringWidthAverage(string text, Font font)
		{
			// This is an estimate from an average. The measured width of the 37 sample characters
			// is divided by 37 in integer arithmetic before the decimal cast, and the result is
			// multiplied by the length plus two. With a measured width of 290, 290/37 gives 7, so
			// a 10-character text yields 12 * 7 = 84.
			int averageLength = (int)Math.Ceiling(m_GraphicsAux.MeasureString(AverageCharacters, font).Width);
			return (int)Math.Ceiling((text.Length + 2) * (decimal)(averageLength / AverageCharacters.Length));
		}

		public int GetStringWidthAverage(int length, Font font)
		{
			int averageLength = (int)Math.Ceiling(m_GraphicsAux.MeasureString(AverageCharacters, font).Width);
			return (int)Math.Ceiling((length + 2) * (decimal)(averageLength / AverageCharacters.Length));
		}

		public int GetLabelWidth(Label field)
		{
			// Label text is measured in LabelFont, and key attributes get KeyIconWidth (7 by
			// default) added.
			return GetStringWidth(field.Text, LabelFont.Font) + (field.AttributeItem.IsKey ? KeyIconWidth : 0);
		}

        public int GetFieldWidth(int length, AttributeItem attribute)
        {
            string text;

            // Chooses a sample string by attribute kind, then measures it. Enumeration is checked
            // first, so an enumerated numeric field is sized as text.
            if (attribute.IsEnumeration)
            {
                //12 Is an average minumum length for enumerations to accomodate the width of the grids and forms consistently
                text = Replicate(WidestCharacter, 12);
                //Check if the Enumeration information have been loaded, and use it to get the longest Item information.
                if (attribute.FrameworkObject.BusinessFramework.EnumInfo(attribute.EnumerationType) != null)
                {
                    // Loaded enumeration info replaces the 12-character default with the longest
                    // description length, capped at MaximumControlAttributeWidth. A 30-character
                    // description gives 30 W's; a 120-character one gives 80.
                    int realLength = Math.Min(attribute.FrameworkObject.BusinessFramework.EnumInfo(attribute.EnumerationType).DescriptionLength, MaximumControlAttributeWidth);
                    text = Replicate(WidestCharacter, realLength);
                }
            }
            else if (attribute.DataType == VallevanType.Blob &&
                attribute.IsPassword)
            {
                // Passwords and non-image blobs get a fixed 20 wide characters, whatever their
                // length.
                text = Replicate(WidestCharacter, 20);
            }
            else if (attribute.DataType == VallevanType.Blob && !attribute.IsBlobImage)
            {
                text = Replicate(WidestCharacter, 20);
            }
            else if (attribute.IsInteger || attribute.IsNumeric)
            {
                // Digits are sampled as '8', followed by a sign, then a point when Decimals is
                // non-zero, then one more digit. Length 5 with 2 decimals measures "88888-.8".
                text = Replicate('8', length) + (attribute.Decimals == 0 ? "-" : "-.") + "8";
            }
            else
            {
                text = Replicate(WidestCharacter, length);
            }

            // Numbers are always measured exactly; other kinds use the average estimate when
            // UseAverageForFieldsWidth is true. Both paths add twice the system border width.
            if (UseAverageForFieldsWidth && !attribute.IsInteger && !attribute.IsNumeric)
            {
                return GetStringWidthAverage(text, FieldFont.Font) + SystemInformation.BorderSize.Width * 2;
            }
            else
            {
                return GetStringWidth(text, FieldFont.Font) + SystemInformation.BorderSize.Width * 2;
            }
        }

        public Size GetControlSize(AttributeItem attributeItem)
        {
            m_TextBoxAux.Font = FieldFont.Font;

            // Length is capped before measuring, so with the default cap a 200-character attribute
            // is sized as 80 characters.
            return new Size(GetFieldWidth(Math.Min(this.MaximumControlAttributeWidth, attributeItem.Length), attributeItem),
                                    this.TextFieldDefaultHeight);
        }

        public int GetFontHeight(Font font)
        {
            return font.Height;
        }

        public int TextFieldDefaultHeight
        {
            get 
            {
                if (m_useFontHeight)
                    return GetFontHeight(FieldFont.Font);
                else
                    return m_TextBoxAux.TextFieldDefaultSize.Height; 
            }
        }

        /// <summary>
        /// When m_useFontHeight is set to true, the TextboxDefaultSize won't be used and the elemento height will take
        /// the Font measure as base. It will be really usefull when customizing the form value.
        /// </summary>
        public bool UseFontHeight
        {
            get { return m_useFontHeight; }
            set { m_useFontHeight = value; }
        }
        #endregion
    }
}
