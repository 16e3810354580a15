// Stand-in for Enterprise Library's Policy Injection block (Microsoft.Practices.EnterpriseLibrary.PolicyInjection):
// only the member this project calls. No policies are configured anywhere in the project, so there
// is no handler to run around the calls: the object is created and handed back through its interface.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.PolicyInjection
{
	public static class PolicyInjection
	{
		public static TInterface Create<TObject, TInterface>(params object[] args)
		{
			return (TInterface)Activator.CreateInstance(typeof(TObject), args);
		}
	}
}
