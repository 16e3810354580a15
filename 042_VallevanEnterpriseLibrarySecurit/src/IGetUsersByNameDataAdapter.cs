/*
 * Contract for a read-only user query filtered by userName. It fills UserDataSet whole or paged,
 * counts by the same name and exposes a settable Filter string.
 */
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
	public interface IGetUsersByNameDataAdapter
	{
		int FillPage(UserDataSet dataSet, int startRow, int maxRows);
		int Fill(UserDataSet dataSet);
		int FillPage(DataSet dataSet, int startRow, int maxRows);
		int Fill(DataSet dataSet);
		int GetRecordCount(string userName);
		int FillPage(UserDataSet dataSet, string userName, int startRow, int maxRows);
		int Fill(UserDataSet dataSet, string userName);
		string Filter { get; set; }
	}
}
