/*
 * Contract for a read-only query filtered by roleName and userName together. It fills
 * GetUsersInRoleDataSet whole or paged from startRow for maxRows, and GetRecordCount takes the
 * same pair.
 */
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
	public interface IGetUsersInRoleDataAdapter
	{
		int FillPage(GetUsersInRoleDataSet dataSet, int startRow, int maxRows);
		int Fill(GetUsersInRoleDataSet dataSet);
		int FillPage(DataSet dataSet, int startRow, int maxRows);
		int Fill(DataSet dataSet);
		int GetRecordCount(string roleName, string userName);
		int FillPage(GetUsersInRoleDataSet dataSet, string roleName, string userName, int startRow, int maxRows);
		int Fill(GetUsersInRoleDataSet dataSet, string roleName, string userName);
	}
}
