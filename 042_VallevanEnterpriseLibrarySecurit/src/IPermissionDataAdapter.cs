/*
 * Contract for reading and saving permission rows, with Update writing a DataSet back. Reads can
 * cover all rows or be narrowed three ways: by permission type id, by application id, or by
 * application id plus permission name.
 */
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
	public interface IPermissionDataAdapter
	{
		int Update(DataSet dataSet);
		int GetRecordCount();
		int FillPage(PermissionDataSet dataSet, int startRow, int maxRows);
		int Fill(DataSet dataSet);
		/// <summary>
		/// Each narrowing comes as a trio: a record count, a FillPage taking startRow and maxRows,
		/// and a whole Fill, all sharing the same filter arguments.
		/// </summary>
		int GetRecordCountByPermissionTypeId(int permissionTypeId);
		int FillPageByPermissionTypeId(PermissionDataSet dataSet, int permissionTypeId, int startRow, int maxRows);
		int FillByPermissionTypeId(PermissionDataSet dataSet, int permissionTypeId);
		int GetRecordCountByApplicationId(string applicationId);
		int FillPageByApplicationId(PermissionDataSet dataSet, string applicationId, int startRow, int maxRows);
		int FillByApplicationId(PermissionDataSet dataSet, string applicationId);
		int GetRecordCountByApplicationIdPermissionName(string applicationId, string permissionName);
		int FillPageByApplicationIdPermissionName(PermissionDataSet dataSet, string applicationId, string permissionName, int startRow, int maxRows);
		int FillByApplicationIdPermissionName(PermissionDataSet dataSet, string applicationId, string permissionName);
		/// <summary>
		/// The single-id lookup returns bool, unlike every other fill here, which returns an int.
		/// </summary>
		bool FillByPermissionId(PermissionDataSet dataSet, int permissionId);
		int Fill(PermissionDataSet dataSet);
		int Fill(PermissionDataSet dataSet, int permissionId);
	}
}
