/*
 * Defines four permission scopes numbered 0 to 3. PermissionScopeEnumMetaData pairs each value
 * with its name through two parallel static arrays.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
    using System;
    using Vallevan.Resources;

    /// <summary> PermissionScopeEnum</summary>
    public enum PermissionScopeEnum
    {
        /// <summary>BusinessComponent</summary>
        BusinessComponent = 0,
        /// <summary>DataProvider</summary>
        DataProvider = 1,
        /// <summary>Attribute</summary>
        Attribute = 2,
        /// <summary>Global</summary>
        Global = 3
    }

    /// <summary>PermissionScopeEnumMetaData meta data class</summary>
    public class PermissionScopeEnumMetaData
    {
        public static PermissionScopeEnum[] Values = new PermissionScopeEnum[] {
            PermissionScopeEnum.BusinessComponent,
            PermissionScopeEnum.DataProvider,
            PermissionScopeEnum.Attribute,
            PermissionScopeEnum.Global
        };

        public static string[] Descriptions = new string[] {
            "BusinessComponent",
            "DataProvider",
            "Attribute",
            "Global"
        };

        /// <summary>
        /// Looks up the value's position in Values and returns the same position in Descriptions,
        /// so the two arrays must stay in the same order. An undefined value such as
        /// (PermissionScopeEnum)7 gives -1 and throws IndexOutOfRangeException.
        /// </summary>
        public static string GetDescription(PermissionScopeEnum enumValue) { return Descriptions[Array.IndexOf(Values, enumValue)]; }
   }
}
