/*
 * Contract for role rows: Update, overall count and paged fills, a count, page and fill trio
 * narrowed by roleName, and lookups by roleId.
 */
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
	public interface IRoleDataAdapter
	{
		int Update(DataSet dataSet);
		int GetRecordCount();
		int FillPage(RoleDataSet dataSet, int startRow, int maxRows);
		int Fill(DataSet dataSet);
		int GetRecordCountByRoleName(string roleName);
		int FillPageByRoleName(RoleDataSet dataSet, string roleName, int startRow, int maxRows);
		int FillByRoleName(RoleDataSet dataSet, string roleName);
		/// <summary>
		/// The roleId lookup is the only fill here that returns bool.
		/// </summary>
		bool FillByRoleId(RoleDataSet dataSet, int roleId);
		int Fill(RoleDataSet dataSet);
		int Fill(RoleDataSet dataSet, int roleId);
	}
}
