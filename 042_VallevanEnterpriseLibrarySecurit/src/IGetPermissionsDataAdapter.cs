/*
 * Contract for a read-only query over permissions filtered by userId and applicationId. It fills
 * whole or paged from startRow for maxRows, counts by the same pair and exposes a Filter string.
 */
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
	public interface IGetPermissionsDataAdapter
	{
		int FillPage(GetPermissionsDataSet dataSet, int startRow, int maxRows);
		int Fill(GetPermissionsDataSet dataSet);
		int FillPage(DataSet dataSet, int startRow, int maxRows);
		int Fill(DataSet dataSet);
		int GetRecordCount(int userId, string applicationId);
		int FillPage(GetPermissionsDataSet dataSet, int userId, string applicationId, int startRow, int maxRows);
		int Fill(GetPermissionsDataSet dataSet, int userId, string applicationId);
		string Filter { get; set; }
	}
}
