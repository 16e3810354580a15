/*
 * Holds serializable layout defaults (grid and field sizes, fonts, and colours stored as text) and
 * computes pixel sizes for attribute controls. Measuring uses a Graphics taken from a private 1x1
 * bitmap and a hidden TextBox. Both are created in the constructor and released in Dispose, so
 * measuring only works between those two calls. GetControlSize is the main entry: it clamps the
 * attribute length, asks GetFieldWidth for a width and GetFieldHeight for a height. GetFieldWidth
 * picks a sample string by data type and measures it in the field font. UISettingFont describes a
 * font by plain values so it can be serialized, builds a Font on demand and can render itself as
 * C# construction code.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace Vallevan.Editors.Layout.Settings
{

    /// <summary>
    /// Contains all the UI settings and measures that are consistently used on in the code
    /// </summary>
    [Serializable]
    public class UISettings : IDisposable
    {

        /// <summary>
        /// Layout sizes in pixels; public fields without XmlIgnore, like these, are included when
        /// the object is XML-serialized.
        /// </summary>
        public int MaximumGridWidth = 750;
        public int MaximumControlWidthInGrid = 40;
        public int GridHeight = 200;
        public int GridMargin = 45;
        public int UserControlGridWidth = 600;
        public int UserControlGridHeight = 350;
        public string LabelDelimiter = ":";
        public int KeyIconWidth = 7;
        public int TextAttributeHeight = 50;
        public int TextAttributeWidth = 450;
        /// <summary>
        /// Caps the character count used to size a field: GetControlSize clamps the attribute
        /// length to it, so a length of 200 is measured as 60.
        /// </summary>
        public int MaximumControlAttributeWidth = 60;
        /// <summary>
        /// Fonts are kept as UISettingFont values rather than Font objects so they can be
        /// serialized; each read of .Font builds a new Font.
        /// </summary>
        public UISettingFont LabelFont = new UISettingFont("Tahoma", 9, FontStyle.Bold, GraphicsUnit.Point);
        public UISettingFont LinkLabelFont = new UISettingFont("Tahoma", 9, FontStyle.Underline, GraphicsUnit.Point);
        public UISettingFont FieldFont = new UISettingFont("Tahoma", 9, FontStyle.Regular, GraphicsUnit.Point);
        public UISettingFont TabPageFont = new UISettingFont("Tahoma", 9, FontStyle.Bold, GraphicsUnit.Point);
        public UISettingFont GroupTitleFont = new UISettingFont("Tahoma", 9, FontStyle.Bold, GraphicsUnit.Point);
        /// <summary>
        /// The three XmlIgnore fields are left out of XML serialization and keep their default or
        /// constructor values after loading.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string ComponentProjectNameSpace;
        [System.Xml.Serialization.XmlIgnore]
        public bool UISettingBCInForm = true;
        [System.Xml.Serialization.XmlIgnore]
        public bool ShowAutonumberedKeysInForms;
        /// <summary>
        /// Never shown; it is used to read a TextBox's default height with the field font applied.
        /// </summary>
        private AuxTextBox m_TextBoxAux = new AuxTextBox();
        /// <summary>
        /// Width of a character
        /// </summary>
        private char WidestCharacter = 'W';
        [System.Xml.Serialization.XmlIgnore]
        public int CharacterLength = 9;

        /// <summary>
        /// Colours are stored as text in the form of C# expressions naming a Color or SystemColors
        /// member, not as Color values.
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

        /// <summary>
        /// Backing image for m_GraphicsAux; 1x1 is enough because it is only measured against,
        /// never drawn on.
        /// </summary>
        private Bitmap m_BitmapAux;

        private Graphics m_GraphicsAux;

        /// <summary>
        /// The parameterless constructor, which XML serialization requires, passes an empty
        /// namespace.
        /// </summary>
        public UISettings() :  this("")
        {
        }
        public UISettings(string componentProjectNameSpace)
        {
            // A Graphics over an in-memory bitmap lets text be measured without any window or
            // handle.
            m_BitmapAux = new Bitmap(1, 1);
            m_GraphicsAux = Graphics.FromImage(m_BitmapAux);
            this.ComponentProjectNameSpace = componentProjectNameSpace;
        }
        /// <summary>
        /// Releases the measuring bitmap, Graphics and text box and calls Dispose on each font
        /// setting; GetStringWidth and GetControlSize depend on these, so they are not to be called
        /// afterwards.
        /// </summary>
        public void Dispose()
        {
            this.LabelFont.Dispose();
            this.FieldFont.Dispose();
            this.m_BitmapAux.Dispose();
            this.TabPageFont.Dispose();
            this.GroupTitleFont.Dispose();
            this.m_GraphicsAux.Dispose();
            this.m_TextBoxAux.Dispose();
            this.LinkLabelFont.Dispose();
        }
        /// <summary>
        /// Builds a string of c repeated times, e.g. ('W', 3) gives "WWW"; times 0 gives an empty
        /// string, and a negative count makes the StringBuilder constructor throw.
        /// </summary>
        private string Replicate(char c, int times)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(times);
            for (int i = 0; i < times; i++)
                sb.Append(c);
            return sb.ToString();
        }
        /// <summary>
        /// Rounds the GDI+ measured width up to whole pixels, e.g. 63.2 becomes 64.
        /// </summary>
        public int GetStringWidth(string text, System.Drawing.Font font)
        {
            int width = (int)Math.Ceiling(m_GraphicsAux.MeasureString(text, font).Width);
            return width;
        }
        /// <summary>
        /// Chooses a sample string that a field of this type and length would need and measures it
        /// in the field font; some types return a fixed width instead.
        /// </summary>
        public int GetFieldWidth(int length, Vallevan.AbstractRepresentation.BC.AttributeItem attribute)
        {
            // Text attributes ignore length and take TextAttributeWidth (450 by default).
            if (attribute.DataType == Vallevan.AbstractRepresentation.BC.GxDataType.GxText)
                return TextAttributeWidth;
            // Numeric fields measure digit '8's plus a sign, and also a decimal point when
            // Decimals is not 0: length 5 with 2 decimals gives "88888-.". Other types use length
            // 'W' characters.
            string text;
            // A password blob is sized as 20 'W' characters regardless of length; any other blob
            // gets a fixed 100 pixels.
            if (attribute.DataType == Vallevan.AbstractRepresentation.BC.GxDataType.GxBlob)
                if (attribute.IsPassword)
                    text = Replicate(WidestCharacter, 20);
                else
                    return 100;
            else
                if (attribute.DataType == Vallevan.AbstractRepresentation.BC.GxDataType.GxDate || attribute.DataType == Vallevan.AbstractRepresentation.BC.GxDataType.GxDateTime)
                {
                    // Dates and date-times take the default width of a fresh DateTimePicker, not a
                    // measured string.
                    System.Windows.Forms.DateTimePicker dtp = new System.Windows.Forms.DateTimePicker();
                    return dtp.Width;
                }
                else if (attribute.DataType == Vallevan.AbstractRepresentation.BC.GxDataType.GxNumeric)
                    text = Replicate('8', length) + (attribute.Decimals == 0 ? "-" : "-.");
                else
                    text = Replicate(WidestCharacter, length);

            // min adds nothing at 0; the result is the text width plus one system border on each
            // side, e.g. 64 + 2 × 1 = 66 with a 1-pixel border.
            int min = 0;
            return GetStringWidth(text, this.FieldFont.Font) + System.Windows.Forms.SystemInformation.BorderSize.Width * 2 + min;
        }
        /// <summary>
        /// Clamps the attribute length to MaximumControlAttributeWidth before computing the width,
        /// then pairs that width with GetFieldHeight's height.
        /// </summary>
        public Size GetControlSize(Vallevan.AbstractRepresentation.BC.AttributeItem attributeItem)
        {
            // Set before GetFieldHeight runs, so the text box's default height is read with the
            // field font applied.
            m_TextBoxAux.Font = this.FieldFont.Font;
            Size size = new Size(GetFieldWidth(Math.Min(MaximumControlAttributeWidth, attributeItem.Length), attributeItem), GetFieldHeight(attributeItem));
            return size;
        }
        /// <summary>
        /// Text attributes get TextAttributeHeight (50). Blobs whose MimeType contains "image" in
        /// any letter case get 100. Everything else gets the default single-line TextBox height.
        /// </summary>
        private int GetFieldHeight(Vallevan.AbstractRepresentation.BC.AttributeItem attributeItem)
        {
            if (attributeItem.DataType == Vallevan.AbstractRepresentation.BC.GxDataType.GxText)
                return TextAttributeHeight;
            else if (attributeItem.DataType == Vallevan.AbstractRepresentation.BC.GxDataType.GxBlob && attributeItem.MimeType.ToLower().Contains("image"))
                return 100;
            else
                return m_TextBoxAux.TextFieldDefaultSize.Height;
        }
        /// <summary>
        /// Font.Height is the font's line spacing in pixels.
        /// </summary>
        public int GetFontHeight(System.Drawing.Font font)
        {
            return font.Height;
        }

        /// <summary>
        /// Subclassed only to expose TextBox's protected DefaultSize.
        /// </summary>
        private class AuxTextBox : TextBox
        {
            public Size TextFieldDefaultSize
            {
                get { return DefaultSize; }
            }
        }
    }

    /// <summary>
    /// A font described by plain values so it can be serialized; the parameterless constructor
    /// serves deserialization.
    /// </summary>
    [Serializable]
    public class UISettingFont : IDisposable
    {
        public string FamilyName;
        public float Size;
        public FontStyle Style;
        public GraphicsUnit Unit;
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

    /// <summary>
    /// Not serialized; each read builds a new Font from the stored values.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
        public System.Drawing.Font Font
        {
            get {return new System.Drawing.Font(this.FamilyName, this.Size, this.Style, this.Unit);}
        }
        /// <summary>
        /// Renders the font as C# construction code: Tahoma 9 Bold in points gives new
        /// System.Drawing.Font("Tahoma", 9F, (System.Drawing.FontStyle)1,
        /// (System.Drawing.GraphicsUnit)3). Invariant culture and the round-trip "R" format keep
        /// the decimal point a dot and the size exact.
        /// </summary>
        public string ToNewObjectString()
        {
            return "new System.Drawing.Font(\"" + FamilyName + "\", " + this.Size.ToString("R", System.Globalization.CultureInfo.InvariantCulture) + "F, (System.Drawing.FontStyle)" + ((int)this.Style).ToString(System.Globalization.CultureInfo.InvariantCulture) + ", (System.Drawing.GraphicsUnit)" + ((int)this.Unit).ToString(System.Globalization.CultureInfo.InvariantCulture) + ")";
        }

        /// <summary>
        /// Holds only plain values, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
            
        }
    }
}
