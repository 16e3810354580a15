/*
 * Pairs a description text with a ServiceAccount value from System.ServiceProcess. Both are fixed
 * in the constructor and exposed through getters only.
 */
using System.ServiceProcess;

namespace Vallevan.AddIns.Remoting.Designers
{
	public class ServiceAccountBind
	{
		private string m_Description;
		private ServiceAccount m_ServiceAccount;

		public ServiceAccountBind( string description, ServiceAccount serviceAccount )
		{
			m_Description = description;
			m_ServiceAccount = serviceAccount;
		}

		public string Description
		{
			get
			{
				return m_Description;
			}
		}

		public ServiceAccount ServiceAccount
		{
			get
			{
				return m_ServiceAccount;
			}
		}
	}
}
