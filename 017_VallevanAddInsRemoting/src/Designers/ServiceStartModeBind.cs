/*
 * Pairs a description text with a ServiceStartMode value from System.ServiceProcess. Both are
 * fixed in the constructor and exposed through getters only.
 */
using System.ServiceProcess;

namespace Vallevan.AddIns.Remoting.Designers
{
	public class ServiceStartModeBind
	{
		private string m_Description;
		private ServiceStartMode m_ServiceStartMode;

		public ServiceStartModeBind( string description, ServiceStartMode serviceStartMode )
		{
			m_Description = description;
			m_ServiceStartMode = serviceStartMode;
		}

		public string Description
		{
			get
			{
				return m_Description;
			}
		}

		public ServiceStartMode ServiceStartMode
		{
			get
			{
				return m_ServiceStartMode;
			}
		}
	}
}
