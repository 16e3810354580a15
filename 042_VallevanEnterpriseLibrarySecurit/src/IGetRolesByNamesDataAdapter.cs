/*
 * Contract for a read-only role query filtered by an array of role names. It fills
 * GetRolesByNamesDataSet whole or paged from startRow for maxRows and counts with the same array.
 */
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
	public interface IGetRolesByNamesDataAdapter
	{
		int FillPage(GetRolesByNamesDataSet dataSet, int startRow, int maxRows);
		int Fill(GetRolesByNamesDataSet dataSet);
		int FillPage(DataSet dataSet, int startRow, int maxRows);
		int Fill(DataSet dataSet);
		int GetRecordCount(string[] roleName);
		int FillPage(GetRolesByNamesDataSet dataSet, string[] roleName, int startRow, int maxRows);
		int Fill(GetRolesByNamesDataSet dataSet, string[] roleName);
	}
}
