/*
 * Contract for application rows: Fill overloads for typed and untyped DataSets, FillPage paging by
 * startRow and maxRows, a total record count, and Update to write changes back.
 */
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
	public interface IApplicationDataAdapter
	{
		int Update(DataSet dataSet);
		int GetRecordCount();
		int FillPage(ApplicationDataSet dataSet, int startRow, int maxRows);
		int Fill(DataSet dataSet);
		bool FillByApplicationId(ApplicationDataSet dataSet, string applicationId);
		int Fill(ApplicationDataSet dataSet);
		int Fill(ApplicationDataSet dataSet, string applicationId);
	}
}
