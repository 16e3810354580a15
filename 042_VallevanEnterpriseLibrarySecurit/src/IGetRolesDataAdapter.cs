/*
 * Contract for a read-only role query filtered by userName. It fills GetRolesDataSet whole or
 * paged, counts by the same name and exposes a settable Filter string.
 */
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
	public interface IGetRolesDataAdapter
	{
		int FillPage(GetRolesDataSet dataSet, int startRow, int maxRows);
		int Fill(GetRolesDataSet dataSet);
		int FillPage(DataSet dataSet, int startRow, int maxRows);
		int Fill(DataSet dataSet);
		int GetRecordCount(string userName);
		int FillPage(GetRolesDataSet dataSet, string userName, int startRow, int maxRows);
		int Fill(GetRolesDataSet dataSet, string userName);
		string Filter { get; set; }
	}
}
