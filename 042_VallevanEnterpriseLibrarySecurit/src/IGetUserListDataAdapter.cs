/*
 * Contract for a read-only user-list query filtered by userName and userFullName together. It
 * fills GetUserListDataSet whole or paged, counts with the same pair and exposes a Filter string.
 */
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
	public interface IGetUserListDataAdapter
	{
		int FillPage(GetUserListDataSet dataSet, int startRow, int maxRows);
		int Fill(GetUserListDataSet dataSet);
		int FillPage(DataSet dataSet, int startRow, int maxRows);
		int Fill(DataSet dataSet);
		int GetRecordCount(string userName, string userFullName);
		int FillPage(GetUserListDataSet dataSet, string userName, string userFullName, int startRow, int maxRows);
		int Fill(GetUserListDataSet dataSet, string userName, string userFullName);
		string Filter { get; set; }
	}
}
