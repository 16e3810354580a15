/*
 * Contract for permission type rows: Update, record count, paged and whole fills, plus lookups by
 * permissionTypeId, one returning bool and one returning int.
 */
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
	public interface IPermissionTypeDataAdapter
	{
		int Update(DataSet dataSet);
		int GetRecordCount();
		int FillPage(PermissionTypeDataSet dataSet, int startRow, int maxRows);
		int Fill(DataSet dataSet);
		bool FillByPermissionTypeId(PermissionTypeDataSet dataSet, int permissionTypeId);
		int Fill(PermissionTypeDataSet dataSet);
		int Fill(PermissionTypeDataSet dataSet, int permissionTypeId);
	}
}
