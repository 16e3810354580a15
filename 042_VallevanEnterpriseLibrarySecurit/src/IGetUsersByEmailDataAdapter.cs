/*
 * Contract for a read-only user query filtered by useremail. It fills UserDataSet whole or paged,
 * counts by the same address and exposes a settable Filter string.
 */
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
	public interface IGetUsersByEmailDataAdapter
	{
		int FillPage(UserDataSet dataSet, int startRow, int maxRows);
		int Fill(UserDataSet dataSet);
		int FillPage(DataSet dataSet, int startRow, int maxRows);
		int Fill(DataSet dataSet);
		int GetRecordCount(string useremail);
		int FillPage(UserDataSet dataSet, string useremail, int startRow, int maxRows);
		int Fill(UserDataSet dataSet, string useremail);
		string Filter { get; set; }
	}
}
