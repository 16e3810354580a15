/*
 * Contract for a read-only user query filtered by userName. It fills GetUserDataSet whole or
 * paged, counts by the same name and exposes a settable Filter string.
 */
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
	public interface IGetUserDataAdapter
	{
		int FillPage(GetUserDataSet dataSet, int startRow, int maxRows);
		int Fill(GetUserDataSet dataSet);
		int FillPage(DataSet dataSet, int startRow, int maxRows);
		int Fill(DataSet dataSet);
		int GetRecordCount(string userName);
		int FillPage(GetUserDataSet dataSet, string userName, int startRow, int maxRows);
		int Fill(GetUserDataSet dataSet, string userName);
		string Filter { get; set; }
	}
}
