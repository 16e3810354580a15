/*
 * Contract for a read-only query filtered by applicationId. It fills
 * GetUniqueVallevanObjectsDataSet whole or paged from startRow for maxRows, counts by the same id
 * and exposes a settable Filter string.
 */
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
	public interface IGetUniqueVallevanObjectsDataAdapter
	{
		int FillPage(GetUniqueVallevanObjectsDataSet dataSet, int startRow, int maxRows);
		int Fill(GetUniqueVallevanObjectsDataSet dataSet);
		int FillPage(DataSet dataSet, int startRow, int maxRows);
		int Fill(DataSet dataSet);
		int GetRecordCount(string applicationId);
		int FillPage(GetUniqueVallevanObjectsDataSet dataSet, string applicationId, int startRow, int maxRows);
		int Fill(GetUniqueVallevanObjectsDataSet dataSet, string applicationId);
		string Filter { get; set; }
	}
}
