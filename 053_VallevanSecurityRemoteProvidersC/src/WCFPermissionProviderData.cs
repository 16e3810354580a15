using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;
using Vallevan.EnterpriseLibrary.Security.Configuration;

namespace Vallevan.Security.RemoteProvidersClient.WCF
{
	/// <summary>
	/// The permission provider entry of the WCF client; the service address is the client endpoint
	/// of system.serviceModel, so the entry holds only its name and type.
	/// </summary>
	[Assembler(typeof(WCFPermissionProviderAssembler))]
	public class WCFPermissionProviderData : PermissionProviderData
	{
	}
}
