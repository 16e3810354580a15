using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;

namespace Vallevan.Web.DataSource.Design
{
    /// <summary>
    /// Implementation of UITypeEditor for TypeSelection.
    /// </summary>
    public class DataAdapterTypeEditor : BaseTypeEditor {

        /// <summary>
        /// This methos is only an implementation of an Abstract class method
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override IList<object> GetValueList(ITypeDescriptorContext context) {
            // the list to return with the DataAdapter's list
            IList<object> list = new List<object>();

            // safety
            if (context != null) {
                // Service that provides us with a list of "proposed" types
                ITypeDiscoveryService typeService =
                    (ITypeDiscoveryService)context.GetService(typeof(ITypeDiscoveryService));


                // we now use the service to get a list of DataAdapters to fill the listbox
                if (typeService != null) {
                    // we pass the searched base type and the startup parameter
                    // "true" just to exclude deleted types
                    // hardcoded "IDataAdapter" base class
                    foreach (Type type in typeService.GetTypes(typeof(IDataAdapter), true)) {
                        // Full names are listed, and the VallevanComponent setter resolves these
                        // strings back into types.
                        list.Add(type.FullName);
                    }
                }
            }

            // An empty list is returned when no context or type discovery service is available.
            return list;
        }
    }
}
