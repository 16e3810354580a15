using System;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{ 
    /// <summary>
    /// Metadata for enum PermissionScopeEnum.
    /// </summary>
    public class PermissionScopeEnumMetaData
    {
        public PermissionScopeEnumMetaData()
        {
        }

        /// <summary>
        /// Enum field descriptions.
        /// </summary>
        public static string[] Descriptions = new string[] 
        {
            "BusinessComponent",
            "DataProvider",
            "Attribute",
            "Global"
        };
        
        /// <summary>
        /// Enum field values.
        /// </summary>
        public static PermissionScopeEnum[] Values = new PermissionScopeEnum[]
        {
            PermissionScopeEnum.BusinessComponent,
            PermissionScopeEnum.DataProvider,
            PermissionScopeEnum.Attribute,
            PermissionScopeEnum.Global
        };

        /// <summary>
        /// Get the description of an enum value based on the enum value.
        /// </summary>
        /// <param name="enumValue">The value of the enum.</param>
        /// <returns>The description of the enum.</returns>
        public static string GetDescription(PermissionScopeEnum enumValue)
        {
            // Values and Descriptions are parallel arrays; the description is found by position,
            // not by the enum's numeric value.
            int index = Array.IndexOf(Values, enumValue);
            // An undefined enum value gives index -1 and this throws IndexOutOfRangeException.
            return Descriptions[index];
        }
    }
}
