// Replacement for Web Services Enhancements 3.0 (Microsoft.Web.Services3): policies by name. A
// service class under [Policy] takes only requests whose user-name token the application's
// membership provider validates (the policy extension of Microsoft.Web.Services3.Messaging, named in
// the site's web.config, enforces it); a client under a policy sends its token.
using System;

namespace Microsoft.Web.Services3
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class PolicyAttribute : Attribute
	{
		public PolicyAttribute(string policyName)
		{
		}
	}
}

namespace Microsoft.Web.Services3.Design
{
	public class Policy
	{
		public Policy(string name)
		{
		}
	}
}
