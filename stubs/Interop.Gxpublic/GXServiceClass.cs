// Stand-in for the knowledge-base program's COM service (Interop.Gxpublic.GXServiceClass): only the members
// this project calls. The real service calls the registered listener back (DispId 1 NotifyMessage,
// DispId 2 NotifyMessageEx) while the program runs a command; the program is not here, so nothing calls back.
namespace Interop.Gxpublic
{
	public class GXServiceClass
	{
		private object m_Listener;

		public void RegisterListener(object listener)
		{
			m_Listener = listener;
		}

		public void UnRegisterListener()
		{
			m_Listener = null;
		}
	}
}
