using System;

namespace Vallevan.EnterpriseLibrary.Security
{
	/// <summary>
	/// The names of the permissions one role holds.
	/// </summary>
	[Serializable]
	public class RolePermission
	{
		private string m_RoleName;
		private string[] m_Permissions;

		public string RoleName
		{
			get { return m_RoleName; }
			set { m_RoleName = value; }
		}

		public string[] Permissions
		{
			get { return m_Permissions; }
			set { m_Permissions = value; }
		}
	}
}
