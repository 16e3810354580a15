/*
 * Contract for a read-only user-role query filtered by an array of user names. It fills
 * UserRolesDataSet whole or paged from startRow for maxRows and counts with the same array.
 */
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
	public interface IGetUserRolesByUserNamesDataAdapter
	{
		int FillPage(UserRolesDataSet dataSet, int startRow, int maxRows);
		int Fill(UserRolesDataSet dataSet);
		int FillPage(DataSet dataSet, int startRow, int maxRows);
		int Fill(DataSet dataSet);
		int GetRecordCount(string[] userName);
		int FillPage(UserRolesDataSet dataSet, string[] userName, int startRow, int maxRows);
		int Fill(UserRolesDataSet dataSet, string[] userName);
	}
}
