using MySQLDriverCS;

namespace ManagementConsole.Tests
{
	/// <summary>
	/// The security database of the tests (console_tests on 127.0.0.1), made once per run by the
	/// product's MySQL reorganization (the shared SecurityDatabase) and emptied for each test.
	/// </summary>
	static class ConsoleDatabase
	{
		const string Tables = "RolePermission RoleUser Permission PermissionType Role User Application Version";

		public static void Create()
		{
			global::SecurityDatabase.Create("console_tests");
			using (MySQLConnection connection = Open())
			{
				Execute(connection, "SET FOREIGN_KEY_CHECKS = 0");
				foreach (string table in Tables.Split(' '))
					Execute(connection, "TRUNCATE TABLE `" + table + "`");
				Execute(connection, "SET FOREIGN_KEY_CHECKS = 1");
			}
		}

		/// <summary>
		/// Runs a statement on the test database.
		/// </summary>
		public static void Execute(string sql)
		{
			using (MySQLConnection connection = Open())
				Execute(connection, sql);
		}

		static MySQLConnection Open()
		{
			MySQLConnection connection = new MySQLConnection("Server=127.0.0.1;Port=3306;Database=console_tests;Uid=root;Pwd=;");
			connection.Open();
			return connection;
		}

		static void Execute(MySQLConnection connection, string sql)
		{
			using (MySQLCommand command = new MySQLCommand(sql, connection))
				command.ExecuteNonQuery();
		}
	}
}
