using System;
using System.Security.Principal;
using System.ServiceModel;
using Vallevan.Security.WCFServerProvider;

namespace Vallevan.Security.WCFServerHost
{
	/// <summary>
	/// Opens the membership, role and permission services at the endpoints of the configuration
	/// file, until a line is read from the input.
	/// </summary>
	class Program
	{
		static void Main()
		{
			// Mono's bindings carry no caller identity: calls are answered for the account the host
			// runs as, as under a Windows service account.
			AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
			ServiceHost[] hosts = {
				new ServiceHost(typeof(WCFServerMembershipProvider)),
				new ServiceHost(typeof(WCFServerRoleProvider)),
				new ServiceHost(typeof(WCFServerPermissionProvider)) };
			foreach (ServiceHost host in hosts)
			{
				host.Open();
			}
			Console.WriteLine("WCF services ready; press Enter to stop.");
			Console.ReadLine();
			foreach (ServiceHost host in hosts)
			{
				host.Close();
			}
		}
	}
}
