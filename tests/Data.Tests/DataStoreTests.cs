/*
 * Tests the data layer on MariaDB with both the driver handler and the connector handler, each on
 * its own table so the two runs of a theory never touch each other's rows. Each test also keeps to
 * its own range of ItemId values (1–2, 10–19, 20, 30 and up). Insert does what a generated adapter
 * does: a parameterised insert through a ReadWriteCommand. Names does the other half, reading
 * committed names over a new store. The cases cover typed reads and nulls, culture-free constants,
 * reader positioning, commit and rollback, duplicate keys through the error mask, and a
 * transaction shared on the thread through a named data slot.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;
using Vallevan.Data;
using Xunit;

namespace Data.Tests
{
	/// <summary>
	/// The data layer on MariaDB (127.0.0.1:3306, root) through the MySQLDriverCS handler (070)
	/// and the MySql.Data handler (069), used the way the generated adapters use it.
	/// </summary>
	public class DataStoreTests
	{
		const string Server = "Server=127.0.0.1;Port=3306;Uid=root;";
		const string Database = "data_tests";
		static readonly string ConnectionString = Server + "Database=" + Database + ";";

		/// <summary>
		/// Runs once before the first test: the database is recreated empty, then Item_driver and
		/// Item_connector are created with the same five columns, one table per handler.
		/// </summary>
		static DataStoreTests()
		{
			TestServer.Recreate(Database);
			using (MySqlConnection connection = new MySqlConnection(ConnectionString))
			{
				connection.Open();
				foreach (string handler in new string[] { "driver", "connector" })
					new MySqlCommand("CREATE TABLE `Item_" + handler + "` (`ItemId` int NOT NULL, `ItemName` varchar(50), `ItemDate` datetime, " +
						"`ItemActive` bool, `ItemData` blob, PRIMARY KEY(`ItemId`)) ENGINE=InnoDB", connection).ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Any name other than "driver" gives the connector handler. The last argument is the named
		/// thread slot that InsertInThreadTransaction reads the shared transaction from.
		/// </summary>
		static DataStore NewDataStore(string handler)
		{
			if (handler == "driver")
				return new DataStore(new MySQLDriverHandler(), "MySQLDriverCS", ConnectionString, VallevanTransaction.TransactionSlotName);
			return new DataStore(new MySQLConnectorHandler(), "MySql.Data.MySqlClient", ConnectionString, VallevanTransaction.TransactionSlotName);
		}

		static int Insert(DataStore ds, string handler, int id, object name, object date, object active, object data, ErrorMask mask)
		{
			ReadWriteCommand cm = ds.GetReadWriteConnection(null).GetCommand("INSERT INTO `Item_" + handler +
				"` (`ItemId`, `ItemName`, `ItemDate`, `ItemActive`, `ItemData`) VALUES (@ItemId, @ItemName, @ItemDate, @ItemActive, @ItemData)", false);
			// Parameters are added only when the command has none yet, in the statement's order,
			// since the values are then set by position 0 to 4.
			if (cm.IDbCommand.Parameters.Count == 0)
			{
				cm.IDbCommand.Parameters.Add(ds.GetDbParameter("@ItemId", DbType.Int32));
				cm.IDbCommand.Parameters.Add(ds.GetDbParameter("@ItemName", DbType.AnsiString, 50));
				cm.IDbCommand.Parameters.Add(ds.GetDbParameter("@ItemDate", DbType.DateTime));
				cm.IDbCommand.Parameters.Add(ds.GetDbParameter("@ItemActive", DbType.Boolean));
				cm.IDbCommand.Parameters.Add(ds.GetDbParameter("@ItemData", DbType.Binary));
			}
			// The mask is OR'd onto the command's existing mask, so this call can add masked
			// errors but never clear any.
			cm.ErrorMask |= mask;
			cm.SetParameter(0, id);
			cm.SetParameterString(1, name);
			cm.SetParameterDateTimeObject(2, date);
			cm.SetParameter(3, active);
			cm.SetParameter(4, data);
			int rows = cm.ExecuteStmt();
			// -2 marks a masked duplicate key, apart from the row count returned otherwise: a
			// second insert of ItemId 20 under ErrorMask.DupKey returns -2.
			return cm.DupKey ? -2 : rows;
		}

		/// <summary>
		/// Reads over a store and connection of its own, outside any transaction of the caller, so
		/// it shows only committed rows. Names are joined with ";" in ItemId order, e.g. "TEN;",
		/// and no rows give "".
		/// </summary>
		static string Names(string handler, string where)
		{
			DataStore ds = NewDataStore(handler);
			try
			{
				ReadWriteCommand cm = ds.GetReadWriteConnection(null).GetCommand("SELECT `ItemName` FROM `Item_" + handler + "` WHERE " + where + " ORDER BY `ItemId`", false);
				// FetchData leaves the reader on the first row, with HasMoreRows telling whether
				// there is one; the loop then advances by storing reader.Read() back into
				// HasMoreRows.
				IDataReader reader = cm.FetchData();
				string names = "";
				while (cm.HasMoreRows)
				{
					names += ds.Db.GetStringNE(reader, 0) + ";";
					cm.HasMoreRows = reader.Read();
				}
				reader.Close();
				return names;
			}
			finally
			{
				ds.Dispose();
			}
		}

		[Theory]
		[InlineData("driver")]
		[InlineData("connector")]
		public void QueryReadsTypedValuesAndNulls(string handler)
		{
			DataStore ds = NewDataStore(handler);
			try
			{
				ReadWriteConnection conn = ds.GetReadWriteConnection(null);
				conn.BeginTransaction();
				// A name with an apostrophe and a backslash must come back unchanged both as a
				// parameter value and as a constant in ValueList's inline IN list.
				Insert(ds, handler, 1, "O'Brien\\x", new DateTime(2021, 3, 5, 14, 7, 9), true, new byte[] { 1, 2, 3 }, ErrorMask.NoMask);
				// Row 2 is found only through IS NULL, since "none" does not match an empty name,
				// so the empty string must reach the table as NULL; the reads below confirm it.
				Insert(ds, handler, 2, "", DBNull.Value, DBNull.Value, DBNull.Value, ErrorMask.NoMask);
				conn.Commit();

				ReadWriteCommand cm = conn.GetCommand("SELECT `ItemId`, `ItemName`, `ItemDate`, `ItemActive`, `ItemData` FROM `Item_" + handler +
					"` WHERE " + ds.ValueList(new string[] { "O'Brien\\x", "none" }, "`ItemName` IN (", ")") + " OR `ItemName` IS NULL ORDER BY `ItemId`", false);
				IDataReader reader = cm.FetchData();
				Assert.True(cm.HasMoreRows);
				// Starts true so the next assertion proves GetInt32 clears the flag for a non-null
				// value.
				bool isNull = true;
				Assert.Equal(1, ds.Db.GetInt32(reader, 0, ref isNull));
				Assert.False(isNull);
				Assert.Equal("O'Brien\\x", ds.Db.GetString(reader, 1, out isNull));
				Assert.Equal(new DateTime(2021, 3, 5, 14, 7, 9), ds.Db.GetDateTime(reader, 2, ref isNull));
				Assert.True(ds.Db.GetBoolean(reader, 3, ref isNull));
				Assert.Equal(new byte[] { 1, 2, 3 }, ds.Db.GetBinary(reader, 4, ref isNull));

				Assert.True(reader.Read());
				Assert.Equal("", ds.Db.GetString(reader, 1, ref isNull));
				Assert.True(isNull);
				// Without a flag argument, a null date is returned as DBNull.Value.
				Assert.Equal(DBNull.Value, ds.Db.GetDateTime(reader, 2));
				ds.Db.GetBoolean(reader, 3, out isNull);
				Assert.True(isNull);
				// A null blob reads as an empty array, with the flag set.
				Assert.Empty(ds.Db.GetBinary(reader, 4, ref isNull));
				Assert.True(isNull);
				Assert.False(reader.Read());
				reader.Close();

				// An empty value list selects nothing instead of failing.
				cm = conn.GetCommand("SELECT COUNT(*) FROM `Item_" + handler + "` WHERE (" + ds.ValueList(new string[0], "`ItemName` IN (", ")") + ")", false);
				reader = cm.FetchData();
				Assert.Equal(0, ds.Db.GetInt32(reader, 0, ref isNull));
				reader.Close();
			}
			finally
			{
				ds.Dispose();
			}
		}

		[Fact]
		public void ConstantsDoNotFollowTheThreadCulture()
		{
			System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
			try
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("it-IT");
				// Under it-IT the decimal separator is a comma, and under th-TH the default
				// calendar is the Thai Buddhist one, which would print 2021 as 2564. The constants
				// must keep the dot and the Gregorian year.
				Assert.Equal("1.5", new MySQLDriverHandler().ToDbmsConstant(1.5m));
				System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("th-TH");
				Assert.Equal("'2021-03-05 14:07:09'", new MySQLDriverHandler().ToDbmsConstant(new DateTime(2021, 3, 5, 14, 7, 9)));
				Assert.Equal("'2021-03-05 14:07:09'", new MySQLConnectorHandler().ToDbmsConstant(new DateTime(2021, 3, 5, 14, 7, 9)));
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void ConnectorReaderIndexerReadsTheBufferedRow()
		{
			DataStore ds = NewDataStore("connector");
			try
			{
				IDataReader reader = ds.GetReadWriteConnection(null).GetCommand("SELECT 7, 'seven'", false).FetchData();
				// No Read is called: the indexer must return the value of the row FetchData has
				// already positioned on.
				Assert.Equal("seven", reader[1]);
				reader.Close();
			}
			finally
			{
				ds.Dispose();
			}
		}

		[Fact]
		public void AutocommitCommandsOpenReaders()
		{
			DataStore ds = NewDataStore("connector");
			try
			{
				// With AutoCommit on, both ExecuteReader overloads run without BeginTransaction;
				// their readers start before the first row, hence the Read.
				ds.AutoCommit = true;
				ReadWriteConnection conn = ds.GetReadWriteConnection(null);
				IDataReader reader = conn.GetCommand("SELECT 7", false).ExecuteReader();
				Assert.True(reader.Read());
				reader.Close();
				reader = conn.GetCommand("SELECT 8", false).ExecuteReader(CommandBehavior.Default);
				Assert.True(reader.Read());
				reader.Close();
			}
			finally
			{
				ds.Dispose();
			}
		}

		[Theory]
		[InlineData("driver")]
		[InlineData("connector")]
		public void ChangesInATransactionAreCommittedOrRolledBack(string handler)
		{
			DataStore ds = NewDataStore(handler);
			try
			{
				ReadWriteConnection conn = ds.GetReadWriteConnection(null);
				conn.BeginTransaction();
				Insert(ds, handler, 10, "ten", DateTime.MinValue, false, DBNull.Value, ErrorMask.NoMask);
				Insert(ds, handler, 11, "eleven", DBNull.Value, true, DBNull.Value, ErrorMask.NoMask);
				ReadWriteCommand update = conn.GetCommand("UPDATE `Item_" + handler + "` SET `ItemName` = @ItemName WHERE `ItemId` = @ItemId", false);
				update.IDbCommand.Parameters.Add(ds.GetDbParameter("@ItemName", DbType.AnsiString));
				update.IDbCommand.Parameters.Add(ds.GetDbParameter("@ItemId", DbType.Int32));
				update.SetParameter(0, "TEN");
				update.SetParameter(1, 10);
				Assert.Equal(1, update.ExecuteStmt());
				ReadWriteCommand delete = conn.GetCommand("DELETE FROM `Item_" + handler + "` WHERE `ItemId` = @ItemId", false);
				delete.IDbCommand.Parameters.Add(ds.GetDbParameter("@ItemId", DbType.Int32));
				delete.SetParameter(0, 11);
				Assert.Equal(1, delete.ExecuteStmt());
				// Another connection does not see the changes before the commit.
				Assert.Equal("", Names(handler, "`ItemId` BETWEEN 10 AND 19"));
				conn.Commit();
			}
			finally
			{
				ds.Dispose();
			}
			// After the commit, row 10 is renamed and row 11 deleted, so only "TEN;" is left.
			Assert.Equal("TEN;", Names(handler, "`ItemId` BETWEEN 10 AND 19"));

			ds = NewDataStore(handler);
			try
			{
				ReadWriteConnection conn = ds.GetReadWriteConnection(null);
				conn.BeginTransaction();
				Insert(ds, handler, 12, "twelve", DBNull.Value, true, DBNull.Value, ErrorMask.NoMask);
				ReadWriteCommand delete = conn.GetCommand("DELETE FROM `Item_" + handler + "` WHERE `ItemId` = 10", false);
				delete.ExecuteStmt();
				// Rolling back undoes both the insert of 12 and the delete of 10, so the result
				// stays "TEN;".
				conn.Rollback();
			}
			finally
			{
				ds.Dispose();
			}
			Assert.Equal("TEN;", Names(handler, "`ItemId` BETWEEN 10 AND 19"));
		}

		[Theory]
		[InlineData("driver")]
		[InlineData("connector")]
		public void DuplicateKeyIsReportedThroughTheErrorMask(string handler)
		{
			DataStore ds = NewDataStore(handler);
			try
			{
				Assert.Equal(1, Insert(ds, handler, 20, "twenty", DBNull.Value, true, DBNull.Value, ErrorMask.NoMask));
				// With the duplicate key masked the handler's ProcessError classifies it and the
				// command reports it through DupKey.
				Assert.Equal(-2, Insert(ds, handler, 20, "again", DBNull.Value, true, DBNull.Value, ErrorMask.DupKey));
				// Masked for another error only, it is thrown as the provider's exception.
				System.Exception e = Assert.ThrowsAny<System.Exception>(() => Insert(ds, handler, 20, "again", DBNull.Value, true, DBNull.Value, ErrorMask.ForeignKeyError));
				// Each handler throws its own provider's exception type, both carrying the
				// server's error number.
				Assert.Equal(1062, handler == "driver" ? ((MySQLDriverCS.MySQLException)e).Number : ((MySqlException)e).Number);
			}
			finally
			{
				ds.Dispose();
			}
			Assert.Equal("twenty;", Names(handler, "`ItemId` = 20"));
		}

		[Fact]
		public void DataStoresOnOneThreadShareAVallevanTransaction()
		{
			// The new transaction is what InsertInThreadTransaction finds in the thread's named
			// slot, so both inserts, with their own Begin and Commit, join it.
			using (IVallevanTransaction transaction = new VallevanTransaction())
			{
				InsertInThreadTransaction(30, "thirty");
				InsertInThreadTransaction(31, "thirty-one");
				// A reader adapter in the same transaction sees the rows not yet committed.
				DataStore ds = NewDataStore("driver");
				IDataReader reader = ds.GetReadWriteConnection((IDbTransaction)transaction).GetCommand(
					"SELECT COUNT(*) FROM `Item_driver` WHERE `ItemId` >= 30", false).ExecuteReader(CommandBehavior.Default);
				Assert.True(reader.Read());
				Assert.Equal(2, reader.GetInt32(0));
				reader.Close();
				ds.Dispose();
				transaction.Commit();
			}
			using (IVallevanTransaction transaction = new VallevanTransaction(IsolationLevel.ReadCommitted))
			{
				InsertInThreadTransaction(32, "thirty-two");
				// Disposed without Commit: rolled back.
			}
			// Row 32 is missing although its insert called Commit on its connection: that commit
			// stays inside the thread transaction, which was disposed without committing.
			Assert.Equal("thirty;thirty-one;", Names("driver", "`ItemId` >= 30"));
			// Disposing the transaction also empties the thread slot.
			Assert.Null(System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName)));
		}

		/// <summary>
		/// As an adapter's Update does it: a new store, the transaction from the thread's slot,
		/// begin and commit on its own connection.
		/// </summary>
		static void InsertInThreadTransaction(int id, string name)
		{
			// GetData returns null when no transaction is on the thread; the store then works on
			// its own connection, as it does in Names.
			IDbTransaction transaction = (IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			DataStore ds = NewDataStore("driver");
			try
			{
				ReadWriteConnection conn = ds.GetReadWriteConnection(transaction);
				conn.BeginTransaction();
				Insert(ds, "driver", id, name, DBNull.Value, true, DBNull.Value, ErrorMask.NoMask);
				conn.Commit();
			}
			finally
			{
				ds.Dispose();
			}
		}
	}
}
