/*
 * Lists four permission scopes and pairs each value with a display name through two parallel
 * arrays kept in the same order.
 */
#pragma	warning	disable 1591
namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets {

public enum PermissionScopeEnum {
 BusinessComponent,
 DataProvider,
 Attribute,
 Global

}

public class PermissionScopeEnumMetaData {
 public static string[] Descriptions = { 
   "BusinessComponent",
   "DataProvider",
   "Attribute",
   "Global" };

 public static PermissionScopeEnum[] Values = { 
   PermissionScopeEnum.BusinessComponent,
   PermissionScopeEnum.DataProvider,
   PermissionScopeEnum.Attribute,
   PermissionScopeEnum.Global };

 public static string GetDescription(PermissionScopeEnum enumValue) {
  // IndexOf returns -1 for a value not in Values, and indexing Descriptions with -1 throws.
  return Descriptions[System.Array.IndexOf(Values, enumValue)];
 }
}
}
