/*
 * Contract for a read-only role-permission query filtered by applicationId. It fills
 * RolePermissionDataSet whole or paged, counts by the same id and exposes a settable Filter
 * string.
 */
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
	public interface IGetRolePermissionsDataAdapter
	{
		int FillPage(RolePermissionDataSet dataSet, int startRow, int maxRows);
		int Fill(RolePermissionDataSet dataSet);
		int FillPage(DataSet dataSet, int startRow, int maxRows);
		int Fill(DataSet dataSet);
		int GetRecordCount(string applicationId);
		int FillPage(RolePermissionDataSet dataSet, string applicationId, int startRow, int maxRows);
		int Fill(RolePermissionDataSet dataSet, string applicationId);
		string Filter { get; set; }
	}
}
