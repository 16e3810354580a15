// Stand-in for the Internet Explorer HTML document interop (Interop.MSHtmMst): the host's handler, asked for the object the page reaches as window.external; only the members this project calls.
namespace Interop.MSHtmMst
{
	public interface IDocHostUIHandler
	{
		void GetExternal(out object ppDispatch);
	}
}
