/*
 * Sizes a LinkLabel from its own text and the UISettings link font, with a fixed prefix and fixed
 * initialization flags.
 */
namespace Vallevan.Metadata.Forms.Standard
{
    /// <summary>
    /// This class encapsulates the information for generating the Hyperlink included on Grids and Forms
    /// </summary>
	public class WinLinkLabel : IControlType
	{
        LinkLabel m_LinkLabel = null;

        public WinLinkLabel(LinkLabel linkLabel)
        {
            this.m_LinkLabel = linkLabel;
        }

		#region Public Methods

		public string ClassName
		{
			get { return "System.Windows.Forms.LinkLabel"; }
		}

		public Size Size
		{
            // Width is the measured pixel width of the label text in LinkLabelFont, and height is
            // that font's Height. Each read of LinkLabelFont.Font builds a new Font object, so
            // this getter creates two.
            get { return new Size(this.m_LinkLabel.UISettings.GetStringWidth(m_LinkLabel.Text, m_LinkLabel.UISettings.LinkLabelFont.Font),
                                    this.m_LinkLabel.UISettings.GetFontHeight(m_LinkLabel.UISettings.LinkLabelFont.Font)); 
            }
		}

		public string Prefix
		{
			get { return "linkLabel"; }
		}

        public bool ShouldSuspendLayout
        {
            get { return false; }
        }

        public bool ShouldBeginInit 
        {
            get { return false; }
        }
        #endregion
    }
}
