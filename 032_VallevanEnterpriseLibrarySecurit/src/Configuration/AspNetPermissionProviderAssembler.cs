/*
 * Enterprise Library builder hook that turns permission provider configuration into a
 * VallevanDatabasePermissionProvider. It passes the configuration source along so the provider can
 * set up its data access from it.
 */
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.ObjectBuilder;
using Vallevan.EnterpriseLibrary.Security.AspNetProviders;

namespace Vallevan.EnterpriseLibrary.Security.AspNetProviders.Configuration
{
    public class AspNetPermissionProviderAssembler : IAssembler<IPermissionProvider, Security.Configuration.PermissionProviderData>
    {
        /// <summary>
        /// Creates a new IPermissionProvider object.
        /// </summary>
        public IPermissionProvider Assemble(IBuilderContext context, Vallevan.EnterpriseLibrary.Security.Configuration.PermissionProviderData objectConfiguration, IConfigurationSource configurationSource, ConfigurationReflectionCache reflectionCache)
        {
            // The configuration must be VallevanDatabasePermissionProviderData; any other type
            // throws InvalidCastException.
            VallevanDatabasePermissionProviderData data = (VallevanDatabasePermissionProviderData)objectConfiguration;
            // The constructor initialises the shared data adapter factory and finds the framework
            // context, so a bad factory type fails here rather than at the first query.
            return new VallevanDatabasePermissionProvider(data, configurationSource);
        }
    }
}
