using System;
using System.Collections.Generic;

namespace Vallevan.Metadata
{
    /// <summary>
    /// Links a formula attribute to the attributes it is computed from.
    /// </summary>
    [Serializable()]
    public class FormulaDependency
    {
        #region Members
        private AttributeItem m_formulaAttribute;
        private List<AttributeItem> m_formulaDependencyAttributes = new List<AttributeItem>();
        #endregion

        #region Properties

        public AttributeItem FormulaAttribute
        {
            get { return m_formulaAttribute; }
            set { m_formulaAttribute = value; }
        }

        public List<AttributeItem> FormulaDependencyAttributes
        {
            get { return m_formulaDependencyAttributes; }
            set { m_formulaDependencyAttributes = value; }
        }

        /// <summary>
        /// This property check that all the dependencies of the main Attribute are contained in the Attribute's level
        /// </summary>
        public bool AllDependenciesInLevel
        {
            get
            {
                foreach (AttributeItem item in this.FormulaDependencyAttributes)
                {
                    if (this.FormulaAttribute.Level.FindAttributeByName(item.Name) == null)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Return the last AttributeItem of the Rule. It is quite useful to identify the last attribute's Grid
        /// </summary>
        public AttributeItem LastDependency
        {
            get
            {
                AttributeItem lastAttribute = null;
                foreach (AttributeItem item in this.FormulaDependencyAttributes)
                {
                    lastAttribute = item;
                }

                return lastAttribute;
            }
        }

        #endregion
    }
}
