using System;

namespace Vallevan.EnterpriseLibrary.Security
{
	/// <summary>
	/// An object that permissions are given on, with its scope.
	/// </summary>
	[Serializable]
	public class PermissionTargetDefinition
	{
		private string m_TargetName;
		private PermissionScope m_Scope;

		public string TargetName
		{
			get { return m_TargetName; }
			set { m_TargetName = value; }
		}

		public PermissionScope Scope
		{
			get { return m_Scope; }
			set { m_Scope = value; }
		}
	}
}
