/*
 * Contract for a read-only query over online users filtered by a last-activity DateTime. It fills
 * whole or by page, counts with the same filter and exposes a settable Filter string.
 */
using System;
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
	public interface IGetOnlineUsersDataAdapter
	{
		int FillPage(GetOnlineUsersDataSet dataSet, int startRow, int maxRows);
		int Fill(GetOnlineUsersDataSet dataSet);
		int FillPage(DataSet dataSet, int startRow, int maxRows);
		int Fill(DataSet dataSet);
		int GetRecordCount(DateTime userLastActivityDate);
		int FillPage(GetOnlineUsersDataSet dataSet, DateTime userLastActivityDate, int startRow, int maxRows);
		int Fill(GetOnlineUsersDataSet dataSet, DateTime userLastActivityDate);
		string Filter { get; set; }
	}
}
