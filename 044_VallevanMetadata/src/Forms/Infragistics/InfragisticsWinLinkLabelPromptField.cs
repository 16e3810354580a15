/*
 * Describes the prompt label control generated for a field. It has a fixed class name and the
 * "text" prefix, and asks for neither layout suspension nor BeginInit. Its size comes from the
 * field's UI settings.
 */
using Vallevan.Metadata;
using System.Windows.Forms;

namespace Vallevan.Metadata.Forms.Infragistics
{
	public class InfragisticsWinLinkLabelPromptField : IControlType
	{
		Field m_Field;
		
		#region Constructors

		public InfragisticsWinLinkLabelPromptField(Field field)
		{ 
			m_Field = field; 
		}	

		#endregion

		#region Properties

		public string ClassName
		{
			get 
			{
				return "LinkUltraLabelPrompt";
			}
		}

		public Size Size
		{
			get 
			{ 
				System.Drawing.Size s = m_Field.UISettings.GetControlSize(m_Field.AttributeItem);
				// Short-circuit order matters: the prompt's description item is only read when the
				// field has a selection list. That item's size replaces the attribute's when it
				// exists and component settings are shown in the form.
				if(m_Field.HasSelectionList && m_Field.AttributeItem.FindManyToOnePromptUniqueVisible.BusinessComponentObject.DescriptionItem != null && m_Field.UISettings.UISettingBCInForm)
				{
					s = m_Field.UISettings.GetControlSize(m_Field.AttributeItem.FindManyToOnePromptUniqueVisible.BusinessComponentObject.DescriptionItem);
				}
				// Extra 20 width whenever a selection list exists, so a 100-wide size becomes 120.
				s.Width += m_Field.HasSelectionList ? 20 : 0;
				return s; 
			}
		}
	
		public string Prefix
		{
			get {return "text";}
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
