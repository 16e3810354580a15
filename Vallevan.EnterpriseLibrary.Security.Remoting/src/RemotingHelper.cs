using System;
using System.Runtime.Remoting;

namespace Vallevan.EnterpriseLibrary.Security.Remoting
{
	/// <summary>
	/// Gives the proxy of a server object by the type its client entry names in the
	/// system.runtime.remoting section of the application's configuration file.
	/// </summary>
	public class RemotingHelper
	{
		private static readonly object s_Lock = new object();

		public static object GetObject(Type type)
		{
			lock (s_Lock)
			{
				// The section is read once, unless the application registered its types itself.
				if (RemotingConfiguration.GetRegisteredWellKnownClientTypes().Length == 0)
				{
					RemotingConfiguration.Configure(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, false);
				}
			}
			foreach (WellKnownClientTypeEntry entry in RemotingConfiguration.GetRegisteredWellKnownClientTypes())
			{
				if (entry.ObjectType == type)
				{
					return Activator.GetObject(type, entry.ObjectUrl);
				}
			}
			throw new RemotingException("No well-known client entry for " + type.FullName + " in the configuration.");
		}
	}
}
