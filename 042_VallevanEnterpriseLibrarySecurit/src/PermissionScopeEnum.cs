/*
 * Defines four permission scopes and maps each to a display string through parallel arrays.
 */
using System;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets{
	public enum PermissionScopeEnum:int
	{
		BusinessComponent = 0, 
		DataProvider = 1, 
		Attribute = 2, 
		Global = 3
	}
	public class PermissionScopeEnumMetaData
	{
		/// <summary>
		/// Must stay in the same order as Values, because the two arrays are matched by position.
		/// </summary>
		public static string[] Descriptions = new string[] {
			"BusinessComponent", 
			"DataProvider", 
			"Attribute", 
			"Global"
		};
		public static PermissionScopeEnum[] Values = new PermissionScopeEnum[] {
			PermissionScopeEnum.BusinessComponent, 
			PermissionScopeEnum.DataProvider, 
			PermissionScopeEnum.Attribute, 
			PermissionScopeEnum.Global
		};
		/// <summary>
		/// Finds the value's index in Values and returns the string at that index, so DataProvider
		/// gives index 1 and "DataProvider". A value not listed in Values gives -1 and throws
		/// IndexOutOfRangeException.
		/// </summary>
		public static string GetDescription(PermissionScopeEnum enumValue)
        {
            return Descriptions[Array.IndexOf(Values, enumValue)];
        }
	}
}
