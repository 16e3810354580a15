/*
 * Contract for user rows with Update. Reads cover all rows or are narrowed by userEmail or by
 * userName, each narrowing offering a count, a FillPage by startRow and maxRows, and a whole Fill.
 */
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
	public interface IUserDataAdapter
	{
		int Update(DataSet dataSet);
		int GetRecordCount();
		int FillPage(UserDataSet dataSet, int startRow, int maxRows);
		int Fill(DataSet dataSet);
		int GetRecordCountByUserEmail(string userEmail);
		int FillPageByUserEmail(UserDataSet dataSet, string userEmail, int startRow, int maxRows);
		int FillByUserEmail(UserDataSet dataSet, string userEmail);
		int GetRecordCountByUserName(string userName);
		int FillPageByUserName(UserDataSet dataSet, string userName, int startRow, int maxRows);
		int FillByUserName(UserDataSet dataSet, string userName);
		/// <summary>
		/// The userId lookup is the only fill here that returns bool.
		/// </summary>
		bool FillByUserId(UserDataSet dataSet, int userId);
		int Fill(UserDataSet dataSet);
		int Fill(UserDataSet dataSet, int userId);
	}
}
