/*
 * Contract for role-permission link rows with Update. Reads cover all rows or are narrowed by
 * permissionId or by roleId, each narrowing having a count, a FillPage and a whole Fill.
 */
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
	public interface IRolePermissionDataAdapter
	{
		int Update(DataSet dataSet);
		int GetRecordCount();
		int FillPage(RolePermissionDataSet dataSet, int startRow, int maxRows);
		int Fill(DataSet dataSet);
		int GetRecordCountByPermissionId(int permissionId);
		int FillPageByPermissionId(RolePermissionDataSet dataSet, int permissionId, int startRow, int maxRows);
		int FillByPermissionId(RolePermissionDataSet dataSet, int permissionId);
		int GetRecordCountByRoleId(int roleId);
		int FillPageByRoleId(RolePermissionDataSet dataSet, int roleId, int startRow, int maxRows);
		int FillByRoleId(RolePermissionDataSet dataSet, int roleId);
		/// <summary>
		/// The exact roleId and permissionId pair is the only lookup here that returns bool. The
		/// int overload below takes the same pair.
		/// </summary>
		bool FillByRoleIdPermissionId(RolePermissionDataSet dataSet, int roleId, int permissionId);
		int Fill(RolePermissionDataSet dataSet);
		int Fill(RolePermissionDataSet dataSet, int roleId, int permissionId);
	}
}
