using System;
using System.IO;
using System.Xml;
using MySQLDriverCS;
using Vallevan.EnterpriseLibrary.Security;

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
		/// The permission types of 048's seed data, numbered as the file numbers them on the emptied
		/// table.
		/// </summary>
		public static void AddSeedPermissionTypes(IPermissionProvider provider)
		{
			XmlDocument types = new XmlDocument();
			types.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PermissionType.xml"));
			foreach (XmlNode type in types.DocumentElement.ChildNodes)
				provider.AddPermissionType(new PermissionType(0, type["PermissionTypeDescription"].InnerText, (PermissionScope)int.Parse(type["PermissionScope"].InnerText)));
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
