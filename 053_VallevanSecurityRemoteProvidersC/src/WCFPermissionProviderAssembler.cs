/*
 * Builds a WCFPermissionProvider when Enterprise Library assembles a permission provider from its
 * configuration data.
 */
using Vallevan.EnterpriseLibrary.Security.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;
using Microsoft.Practices.ObjectBuilder;
using Vallevan.EnterpriseLibrary.Security;

namespace Vallevan.Security.RemoteProvidersClient.WCF
{
	public class
		WCFPermissionProviderAssembler : IAssembler<IPermissionProvider, PermissionProviderData>
    {
        public IPermissionProvider Assemble(IBuilderContext context,
            PermissionProviderData objectConfiguration, 
            IConfigurationSource configurationSource,
            ConfigurationReflectionCache reflectionCache)
        {
            // The cast throws InvalidCastException if the data is any other PermissionProviderData
            // type.
            WCFPermissionProviderData wcfPermissionProviderData
                = (WCFPermissionProviderData)objectConfiguration;

			// Returns a new provider on each call, and no setting from the data reaches it.
			return new WCFPermissionProvider();
        }
    }
}
