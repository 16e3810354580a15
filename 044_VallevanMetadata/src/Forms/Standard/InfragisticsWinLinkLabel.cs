/*
 * Describes a link label rendered as an Infragistics label, sized to fit its text. The width is
 * the measured width of the text, and the height is the font height. Both are computed through the
 * label's UI settings with its link label font.
 */
using Vallevan.Metadata;
namespace Vallevan.Metadata.Forms.Standard
{
	public class InfragisticsWinLinkLabel : IControlType
	{
		LinkLabel m_LinkLabel;		

		#region Constructors

		public InfragisticsWinLinkLabel(LinkLabel linkLabel)
		{
			m_LinkLabel = linkLabel;
		}	

		#endregion
	
		#region Properties

		public string ClassName
		{
			get 
			{
				return "Infragistics.Win.Misc.UltraLabel";
			}
		}

		public Size Size
		{
			get 
			{
				return new System.Drawing.Size(m_LinkLabel.UISettings.GetStringWidth(m_LinkLabel.Text, m_LinkLabel.UISettings.LinkLabelFont.Font), m_LinkLabel.UISettings.GetFontHeight(m_LinkLabel.UISettings.LinkLabelFont.Font));		
			}
		}
	
		public string Prefix
		{
			get {return "linkLabel";}
		}
	
		public bool ShouldSuspendLayout
		{
			get {return false;}
		}

		public bool ShouldBeginInit
		{
			get {return false;}
		}
	
		#endregion
	}
}
