using System;
using System.Runtime.Remoting;
using System.Security.Principal;

namespace Vallevan.Security.RemotingServerHost
{
	/// <summary>
	/// Serves the objects and channel that the system.runtime.remoting section of the configuration
	/// file registers, until a line is read from the input.
	/// </summary>
	class Program
	{
		static void Main()
		{
			// Mono's channels carry no caller identity: calls are answered for the account the host
			// runs as, as under a Windows service account.
			AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
			RemotingConfiguration.Configure(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, false);
			Console.WriteLine("Remoting server ready; press Enter to stop.");
			Console.ReadLine();
		}
	}
}
