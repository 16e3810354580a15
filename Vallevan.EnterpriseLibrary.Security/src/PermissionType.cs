/*
 * Describes a permission type: its id, a description and the scope it applies to. It also carries
 * integer constants for the object types a PermissionDefinition can name.
 */
using System;

namespace Vallevan.EnterpriseLibrary.Security
{
	[Serializable]
	public class PermissionType
	{
		/// <summary>
		/// Object types of a PermissionDefinition, by the numbers of PermissionScopeEnum.
		/// </summary>
		public const int ClassSecurity = 0;
		public const int ItemSecurity = 1;
		public const int AttributeSecurity = 2;
		public const int ClassAndItemSecurity = 3;

		/// <summary>
		/// This is the number that PermissionDefinition.PermissionTypeId and
		/// DeletePermissionType(int) refer to.
		/// </summary>
		private int m_Id;
		private string m_Description;
		/// <summary>
		/// Left at its default of 0, which is PermissionScope.Transaction, when the parameterless
		/// constructor is used and Scope is never set.
		/// </summary>
		private PermissionScope m_Scope;

		public PermissionType()
		{
		}

		public PermissionType(int id, string description, PermissionScope scope)
		{
			m_Id = id;
			m_Description = description;
			m_Scope = scope;
		}

		public int Id
		{
			get { return m_Id; }
			set { m_Id = value; }
		}

		public string Description
		{
			get { return m_Description; }
			set { m_Description = value; }
		}

		public PermissionScope Scope
		{
			get { return m_Scope; }
			set { m_Scope = value; }
		}
	}
}
