/*
 * Chooses the editor class for a text field from its attribute. Integer or numeric attributes get
 * the numeric editor. A non-Guid attribute with a non-empty Windows input mask custom property
 * gets masked edit. Every other attribute gets the plain text editor. ShouldBeginInit repeats the
 * same checks in the same order.
 */
using System;
using Vallevan.Metadata;

namespace Vallevan.Metadata.Forms.Infragistics
{
	public class InfragisticsWinTextField : IControlType
	{
		Field m_Field;
		
		#region Constructors

		public InfragisticsWinTextField(Field field)
		{ 
			m_Field = field; 
		}	

		#endregion

		#region Properties

		public string ClassName
		{
			get 
			{
				if(m_Field.AttributeItem.IsInteger || m_Field.AttributeItem.IsNumeric)
				{
					return "Infragistics.Win.UltraWinEditors.UltraNumericEditor";
				}
				else if(m_Field.AttributeItem.GetCustomPropertyNotNull("Vallevan.WinInputMask").Length != 0 && m_Field.AttributeItem.DataType != VallevanType.Guid)
				{
					return "Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit";
				}
				return "Infragistics.Win.UltraWinEditors.UltraTextEditor";				
			}
		}

		public Size Size
		{
			get 
			{ 
				System.Drawing.Size s = m_Field.UISettings.GetControlSize(m_Field.AttributeItem);
				// Adds 20 width in two cases: a selection list with component settings shown in
				// the form, or a many-to-one prompt without them.
				if((m_Field.HasSelectionList && m_Field.UISettings.UISettingBCInForm) || (m_Field.AttributeItem.FindManyToOnePromptUnique != null && !(m_Field.UISettings.UISettingBCInForm)))
				{
					s.Width += 20;
				}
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
			get 
			{
				if(m_Field.AttributeItem.IsInteger || m_Field.AttributeItem.IsNumeric)
				{
					return true;
				}
				else if(m_Field.AttributeItem.GetCustomPropertyNotNull("Vallevan.WinInputMask").Length != 0 && m_Field.AttributeItem.DataType != VallevanType.Guid)
				{
					return false;
				}
				return true;
			}
		}
		
		#endregion
	}
}
