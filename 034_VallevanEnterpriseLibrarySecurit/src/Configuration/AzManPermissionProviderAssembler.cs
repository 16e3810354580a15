/*
 * Builds the AzMan permission provider from configuration. The object builder passes in the
 * provider's configuration element, which is cast to AzManPermissionProviderData. Its application
 * name and store location become the provider's constructor arguments. Any other configuration
 * type fails the cast.
 */
using Vallevan.EnterpriseLibrary.Security.Configuration;
using Microsoft.Practices.ObjectBuilder; 
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder; 

namespace Vallevan.EnterpriseLibrary.Security.AzMan.Configuration 
{ 
	public class AzManPermissionProviderAssembler : IAssembler<IPermissionProvider, PermissionProviderData> 
	{ 	
		public IPermissionProvider Assemble(IBuilderContext context, PermissionProviderData objectConfiguration, 
			IConfigurationSource configurationSource, ConfigurationReflectionCache reflectionCache) 
		{ 
 			AzManPermissionProviderData config = (AzManPermissionProviderData)objectConfiguration;

			return new AzManPermissionProvider(config.ApplicationName, config.StoreLocation);
		} 
	} 
} 
