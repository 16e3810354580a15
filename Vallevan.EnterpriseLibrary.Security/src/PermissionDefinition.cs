/*
 * Holds one permission as a plain serializable data class. The parameterless constructor and the
 * public setters let serializers and binders rebuild it field by field. The six-argument
 * constructor fills the same fields in one step.
 */
using System;

namespace Vallevan.EnterpriseLibrary.Security
{
	/// <summary>
	/// One permission. ObjectType holds the scope as the number of PermissionScopeEnum, which
	/// PermissionScope shares.
	/// </summary>
	[Serializable]
	public class PermissionDefinition
	{
		private string m_Name;
		private int m_Id;
		private string m_Description;
		private string m_VallevanObjectName;
		/// <summary>
		/// Refers to a PermissionType.Id. The permission loader uses PermissionHelper's numbers
		/// here, for example 6 for DATA_RETRIEVAL.
		/// </summary>
		private int m_PermissionTypeId;
		private int m_ObjectType;

		/// <summary>
		/// Leaves Name, Description and VallevanObjectName null and the three ints at 0 until they
		/// are set.
		/// </summary>
		public PermissionDefinition()
		{
		}

		/// <summary>
		/// Stores the arguments as given; it does no checking of the ids or the object type.
		/// </summary>
		public PermissionDefinition(string name, int id, string description, string vallevanObjectName, int permissionTypeId, int objectType)
		{
			m_Name = name;
			m_Id = id;
			m_Description = description;
			m_VallevanObjectName = vallevanObjectName;
			m_PermissionTypeId = permissionTypeId;
			m_ObjectType = objectType;
		}

		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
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

		public string VallevanObjectName
		{
			get { return m_VallevanObjectName; }
			set { m_VallevanObjectName = value; }
		}

		public int PermissionTypeId
		{
			get { return m_PermissionTypeId; }
			set { m_PermissionTypeId = value; }
		}

		public int ObjectType
		{
			get { return m_ObjectType; }
			set { m_ObjectType = value; }
		}
	}
}
