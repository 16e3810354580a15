using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
	/// <summary>
	/// Contract for version rows: Update, record count, paged and whole fills, plus lookups by
	/// versionNumber, one returning bool and one returning int.
	/// </summary>
	public interface IVersionDataAdapter
	{
		int Update(DataSet dataSet);
		int GetRecordCount();
		int FillPage(VersionDataSet dataSet, int startRow, int maxRows);
		int Fill(DataSet dataSet);
		bool FillByVersionNumber(VersionDataSet dataSet, int versionNumber);
		int Fill(VersionDataSet dataSet);
		int Fill(VersionDataSet dataSet, int versionNumber);
	}
}
