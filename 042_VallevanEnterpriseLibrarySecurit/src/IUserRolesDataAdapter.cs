/*
 * Contract for user-role rows with Update. Its method set parallels the user adapter but targets
 * UserRolesDataSet: email and name narrowings, each with count, page and fill, plus userId
 * lookups.
 */
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
	public interface IUserRolesDataAdapter
	{
		int Update(DataSet dataSet);
		int GetRecordCount();
		int FillPage(UserRolesDataSet dataSet, int startRow, int maxRows);
		int Fill(DataSet dataSet);
		int GetRecordCountByUserEmail(string userEmail);
		int FillPageByUserEmail(UserRolesDataSet dataSet, string userEmail, int startRow, int maxRows);
		int FillByUserEmail(UserRolesDataSet dataSet, string userEmail);
		int GetRecordCountByUserName(string userName);
		int FillPageByUserName(UserRolesDataSet dataSet, string userName, int startRow, int maxRows);
		int FillByUserName(UserRolesDataSet dataSet, string userName);
		/// <summary>
		/// The userId lookup is the only fill here that returns bool.
		/// </summary>
		bool FillByUserId(UserRolesDataSet dataSet, int userId);
		int Fill(UserRolesDataSet dataSet);
		int Fill(UserRolesDataSet dataSet, int userId);
	}
}
