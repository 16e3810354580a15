using System;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
    /// <summary>
    /// DQL Dml generated enumeration.
    /// </summary>
    [Serializable]
    public enum PermissionScopeEnum
    {
		/// <summary>
		/// BusinessComponent field.
		/// </summary>
		BusinessComponent = 0,

		/// <summary>
		/// DataProvider field.
		/// </summary>
		DataProvider = 1,

		/// <summary>
		/// Attribute field.
		/// </summary>
		Attribute = 2,

		/// <summary>
		/// Global field.
		/// </summary>
		Global = 3,

    }
}
