/*
 * Assembles the web-service permission provider from a configuration entry. It reads the remote
 * entry's settings, creates a WSE proxy with them, points the proxy at the configured address, and
 * wraps it in the client that implements IPermissionProvider.
 */
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;
using Microsoft.Practices.ObjectBuilder;

using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.Configuration;

namespace Vallevan.Security.RemoteProvidersClient.WSE
{
	/// <summary>
	/// Builds the web service permission provider from its configuration entry.
	/// </summary>
	public class RemotePermissionProviderAssembler : IAssembler<IPermissionProvider, PermissionProviderData>
	{
		public IPermissionProvider Assemble(IBuilderContext context, PermissionProviderData objectConfiguration,
			IConfigurationSource configurationSource, ConfigurationReflectionCache reflectionCache)
		{
			// The cast throws InvalidCastException if the entry is any other
			// PermissionProviderData type.
			RemotePermissionProviderData data = (RemotePermissionProviderData)objectConfiguration;
			RemotePermissionProviderProxyWse proxy = new RemotePermissionProviderProxyWse(data.AuthenticationProviderType, data.WindowsAuthenticationMethod);
			// Url is set before the client is returned, so the first call already goes to BaseUrl.
			proxy.Url = data.BaseUrl;
			return new RemotePermissionProviderClient(proxy);
		}
	}
}
