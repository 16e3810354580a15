/*
 * Enterprise Library builder hook that creates a ReorganizationExecutionProvider from its
 * configuration data and the configuration source, with no checks or casts of its own.
 */
using Vallevan.EnterpriseLibrary.Reorganization;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;

namespace Vallevan.EnterpriseLibrary.Security.AspNetProviders
{
    public class ReorganizationProviderAssembler : IAssembler<IReorganizationExecutionProvider, ReorganizationExecutionProviderData>
    {
        /// <summary>
        /// Creates a new ReorganizationExecutionProvider object.
        /// </summary>
        public IReorganizationExecutionProvider Assemble(Microsoft.Practices.ObjectBuilder.IBuilderContext context, ReorganizationExecutionProviderData objectConfiguration, IConfigurationSource configurationSource, ConfigurationReflectionCache reflectionCache)
        {
            return new ReorganizationExecutionProvider(objectConfiguration, configurationSource);
        }
    }

}
