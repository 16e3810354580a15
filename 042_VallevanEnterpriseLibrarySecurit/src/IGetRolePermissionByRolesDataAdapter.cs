/*
 * Contract for a read-only role-permission query filtered by applicationId plus an array of role
 * names. It fills RolePermissionDataSet whole or paged and counts with the same arguments.
 */
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
	public interface IGetRolePermissionByRolesDataAdapter
	{
		int FillPage(RolePermissionDataSet dataSet, int startRow, int maxRows);
		int Fill(RolePermissionDataSet dataSet);
		int FillPage(DataSet dataSet, int startRow, int maxRows);
		int Fill(DataSet dataSet);
		int GetRecordCount(string applicationId, string[] roleName);
		int FillPage(RolePermissionDataSet dataSet, string applicationId, string[] roleName, int startRow, int maxRows);
		int Fill(RolePermissionDataSet dataSet, string applicationId, string[] roleName);
	}
}
