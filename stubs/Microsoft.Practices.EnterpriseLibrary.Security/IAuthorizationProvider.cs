// Stand-in for Enterprise Library's Security block (Microsoft.Practices.EnterpriseLibrary.Security): the
// authorization provider interface 028 calls.
using System.Security.Principal;

namespace Microsoft.Practices.EnterpriseLibrary.Security
{
	public interface IAuthorizationProvider
	{
		/// <summary>
		/// Whether the principal holds the permission named by context.
		/// </summary>
		bool Authorize(IPrincipal principal, string context);
	}
}
