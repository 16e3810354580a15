using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;

using Vallevan.EnterpriseLibrary.Security.Configuration;

namespace Vallevan.Security.RemoteProvidersClient {
	/// <summary>
	/// The permission provider entry of the Remoting client; the server is found through the
	/// remoting configuration, so the entry holds only its name and type.
	/// </summary>
	[Assembler(typeof(RemotePermissionProviderRemotingAssembler))]
	public class RemotePermissionProviderRemotingData : PermissionProviderData {
	}
}
