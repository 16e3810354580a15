/*
 * Contract for a read-only query filtered by roleName and userName together. It fills
 * IsUserInRoleDataSet whole or paged from startRow for maxRows, counts with the same pair and
 * exposes a Filter string.
 */
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
	public interface IIsUserInRoleDataAdapter
	{
		int FillPage(IsUserInRoleDataSet dataSet, int startRow, int maxRows);
		int Fill(IsUserInRoleDataSet dataSet);
		int FillPage(DataSet dataSet, int startRow, int maxRows);
		int Fill(DataSet dataSet);
		int GetRecordCount(string roleName, string userName);
		int FillPage(IsUserInRoleDataSet dataSet, string roleName, string userName, int startRow, int maxRows);
		int Fill(IsUserInRoleDataSet dataSet, string roleName, string userName);
		string Filter { get; set; }
	}
}
