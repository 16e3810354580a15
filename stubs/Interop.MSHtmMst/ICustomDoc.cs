// Stand-in for the Internet Explorer HTML document interop (Interop.MSHtmMst): the document that takes a host UI handler; only the members this project calls.
namespace Interop.MSHtmMst
{
	public interface ICustomDoc
	{
		void SetUIHandler(IDocHostUIHandler pUIHandler);
	}
}
