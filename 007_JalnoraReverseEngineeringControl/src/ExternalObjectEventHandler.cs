using Interop.MSHtmMst;

namespace Jalnora.ReverseEngineering.Controls
{
	/// <summary>
	/// Host UI handler of the report browser: gives the page the external object.
	/// </summary>
	public class ExternalObjectEventHandler : IDocHostUIHandler
	{
		private ExternalObjectInt external;

		public ExternalObjectEventHandler(ExternalObjectInt external)
		{
			this.external = external;
		}

		public void GetExternal(out object ppDispatch)
		{
			ppDispatch = external;
		}
	}
}
