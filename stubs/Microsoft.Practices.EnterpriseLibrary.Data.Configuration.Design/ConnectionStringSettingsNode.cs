// Plain stand-in for the Data block's configuration console nodes (Microsoft.Practices.EnterpriseLibrary.Data.Configuration.Design):
// the node of a connection string entry, which 033 links its provider node to.
using Microsoft.Practices.EnterpriseLibrary.Configuration.Design;

namespace Microsoft.Practices.EnterpriseLibrary.Data.Configuration.Design
{
	public class ConnectionStringSettingsNode : ConfigurationNode
	{
		public ConnectionStringSettingsNode()
		{
		}

		public ConnectionStringSettingsNode(string name)
			: base(name)
		{
		}
	}
}
