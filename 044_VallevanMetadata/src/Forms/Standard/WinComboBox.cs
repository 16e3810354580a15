/*
 * Describes a WinForms ComboBox bound to a metadata field and sizes it by the text it is likely to
 * show. For low-cardinality foreign keys that is the related description attribute; otherwise it
 * is the field's own attribute. The text is measured through the field's UISettings and then
 * widened for the drop-down.
 */
namespace Vallevan.Metadata.Forms.Standard
{
	public class WinComboBox : IControlType
	{
        Field m_Field = null;
        public WinComboBox(Field field)
        {
            this.m_Field = field;
        }

        #region IControlType Members

        public string ClassName
        {
            get { return "System.Windows.Forms.ComboBox"; }
        }

        public Size Size
        {
            get 
            {
                AttributeItem attribute = m_Field.AttributeItem;
                // Checks run in order and later matches win: the provider combo's lookup
                // description beats the component's foreign-key provider description, which beats
                // the component's own description item. The value-list description chosen first is
                // kept only when none of those three match. This branch needs ManyToOne and its
                // BusinessComponentObject to be set.
                if (m_Field.IsLowCardinalityForeignKey)
                {
                    //Validacions for selecting correctly the text of the Items to fit the comboBox
                    if (attribute.DataProviderForValueList != null && !m_Field.UISettings.UISettingBCInForm && attribute.DataProviderForValueList.DescriptionItem != null)
                    {
                        attribute = attribute.DataProviderForValueList.DescriptionItem;
                    }

                    if (m_Field.IsProviderComboBox && m_Field.ManyToOne.RelatedLookupInfo.DataProviderObject.DescriptionItem != null)
                    { attribute = m_Field.ManyToOne.RelatedLookupInfo.DataProviderObject.DescriptionItem; }
                    else if (m_Field.ManyToOne.BusinessComponentObject.DataProviderForForeignKeys != null &&
                        m_Field.ManyToOne.BusinessComponentObject.DataProviderForForeignKeys.DescriptionItem != null)
                    { attribute = m_Field.ManyToOne.BusinessComponentObject.DataProviderForForeignKeys.DescriptionItem; }
                    else if (m_Field.ManyToOne.BusinessComponentObject.DescriptionItem != null)
                    { attribute = m_Field.ManyToOne.BusinessComponentObject.DescriptionItem; }
                }

                Size size = m_Field.UISettings.GetControlSize(attribute);
                //We add some extra space to accomodate the comboBox
                size.Width = size.Width + 40;
                size.Height = size.Height + 1;
                return size;
            }
        }

        public string Prefix
        {
            get { return "combo"; }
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
