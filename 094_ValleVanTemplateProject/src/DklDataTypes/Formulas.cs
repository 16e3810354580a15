/*
 * Abstract aggregate calls over Attribute values: SUM and COUNT return Numeric, FIND returns
 * Attribute, and MAX/MIN return void, optionally taking a second Attribute.
 */
using System;

namespace ValleVan.TemplateProject.DklDataTypes
{
    public abstract class Formulas
    {
        #region Methods
        
        public abstract Numeric SUM(Attribute attribute);
        public abstract Numeric COUNT(Attribute attribute);
        public abstract Attribute FIND(Attribute attribute);
        public abstract void MAX(Attribute attribute);
        public abstract void MAX(Attribute attribute, Attribute returnAttribute);
        public abstract void MIN(Attribute attribute);
        public abstract void MIN(Attribute attribute, Attribute returnAttribute);        
        #endregion
    }
}
