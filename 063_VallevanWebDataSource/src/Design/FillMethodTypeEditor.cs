/*
 * Supplies the designer's list of allowed values for a fill method property: it takes the data
 * source being edited from the descriptor context and offers the name of each fill method that
 * data source reports.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using Vallevan.Web.DataSource;

namespace Vallevan.Web.DataSource.Design
{
    public class FillMethodTypeEditor : BaseTypeEditor
    {
        public override IList<object> GetValueList(ITypeDescriptorContext context)
        {
            IList<object> values = new List<object>();
            // A null context or a null data source returns an empty list, not null, so the caller
            // always gets a list to show.
            if (context != null)
            {
                VallevanDataSource dataSource = GetDataSource(context);
                if (dataSource != null)
                {
                    FillMethod[] fillMethods = dataSource.GetFillMethods();
                    foreach (FillMethod fillMethod in dataSource.GetFillMethods())
                    {
                        // Only names are listed; the chosen value is a string, not the FillMethod
                        // object.
                        values.Add(fillMethod.Name);
                    }
                }
            }
            return values;
        }

        private static VallevanDataSource GetDataSource(ITypeDescriptorContext context)
        {
            if (context == null) return null;
            // A non-VallevanDataSource instance makes this cast throw. A null instance gives null.
            return (VallevanDataSource)context.Instance;
        }
    }

}
