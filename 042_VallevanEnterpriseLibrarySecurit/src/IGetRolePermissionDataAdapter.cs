/*
 * Contract for a read-only query filtered by roleName, permissionName and applicationId together.
 * It fills GetRolePermissionDataSet whole or paged from startRow for maxRows, and GetRecordCount
 * takes the same three values.
 */
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
	public interface IGetRolePermissionDataAdapter
	{
		int FillPage(GetRolePermissionDataSet dataSet, int startRow, int maxRows);
		int Fill(GetRolePermissionDataSet dataSet);
		int FillPage(DataSet dataSet, int startRow, int maxRows);
		int Fill(DataSet dataSet);
		int GetRecordCount(string roleName, string permissionName, string applicationId);
		int FillPage(GetRolePermissionDataSet dataSet, string roleName, string permissionName, string applicationId, int startRow, int maxRows);
		int Fill(GetRolePermissionDataSet dataSet, string roleName, string permissionName, string applicationId);
	}
}
