/*
 * Contract for a read-only query filtered by userName. It fills InAdministratorRoleDataSet whole
 * or paged from startRow for maxRows, counts by the same name and exposes a settable Filter
 * string.
 */
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
	public interface IInAdministratorRoleDataAdapter
	{
		int FillPage(InAdministratorRoleDataSet dataSet, int startRow, int maxRows);
		int Fill(InAdministratorRoleDataSet dataSet);
		int FillPage(DataSet dataSet, int startRow, int maxRows);
		int Fill(DataSet dataSet);
		int GetRecordCount(string userName);
		int FillPage(InAdministratorRoleDataSet dataSet, string userName, int startRow, int maxRows);
		int Fill(InAdministratorRoleDataSet dataSet, string userName);
		string Filter { get; set; }
	}
}
