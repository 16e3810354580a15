/*
 * Enterprise Library calls Assemble to build the permission provider from its configuration entry.
 * The configuration is cast to RemotePermissionProviderRemotingData, which throws
 * InvalidCastException for any other data type, and a new remoting client is returned.
 */
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder; // IAssembler
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration; // IConfigurationSource
using Microsoft.Practices.ObjectBuilder; // IBuilderContext

using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.Configuration;

namespace Vallevan.Security.RemoteProvidersClient {
	public class RemotePermissionProviderRemotingAssembler : IAssembler<IPermissionProvider, PermissionProviderData> {
		public IPermissionProvider Assemble(
			IBuilderContext context, 
			PermissionProviderData objectConfiguration, 
			IConfigurationSource configurationSource, 
			ConfigurationReflectionCache reflectionCache) {
			RemotePermissionProviderRemotingData data = (RemotePermissionProviderRemotingData) objectConfiguration;
			return new RemotePermissionProviderRemotingClient();
		}
	}
}
