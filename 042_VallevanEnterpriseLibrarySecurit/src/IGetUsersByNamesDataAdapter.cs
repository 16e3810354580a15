/*
 * Contract for a read-only user query filtered by an array of user names. It fills
 * GetUsersByNamesDataSet whole or paged from startRow for maxRows and counts with the same array.
 */
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
	public interface IGetUsersByNamesDataAdapter
	{
		int FillPage(GetUsersByNamesDataSet dataSet, int startRow, int maxRows);
		int Fill(GetUsersByNamesDataSet dataSet);
		int FillPage(DataSet dataSet, int startRow, int maxRows);
		int Fill(DataSet dataSet);
		int GetRecordCount(string[] userName);
		int FillPage(GetUsersByNamesDataSet dataSet, string[] userName, int startRow, int maxRows);
		int Fill(GetUsersByNamesDataSet dataSet, string[] userName);
	}
}
