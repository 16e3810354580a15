/*
 * Contract for role-user link rows with Update. Reads cover all rows or are narrowed by userId or
 * by roleId, each with a count, a FillPage and a whole Fill.
 */
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
	public interface IRoleUsersDataAdapter
	{
		int Update(DataSet dataSet);
		int GetRecordCount();
		int FillPage(RoleUsersDataSet dataSet, int startRow, int maxRows);
		int Fill(DataSet dataSet);
		int GetRecordCountByUserId(int userId);
		int FillPageByUserId(RoleUsersDataSet dataSet, int userId, int startRow, int maxRows);
		int FillByUserId(RoleUsersDataSet dataSet, int userId);
		int GetRecordCountByRoleId(int roleId);
		int FillPageByRoleId(RoleUsersDataSet dataSet, int roleId, int startRow, int maxRows);
		int FillByRoleId(RoleUsersDataSet dataSet, int roleId);
		/// <summary>
		/// The exact roleId and userId pair is the only lookup here that returns bool.
		/// </summary>
		bool FillByRoleIdUserId(RoleUsersDataSet dataSet, int roleId, int userId);
		int Fill(RoleUsersDataSet dataSet);
		int Fill(RoleUsersDataSet dataSet, int roleId, int userId);
	}
}
