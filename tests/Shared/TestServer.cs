using System;
using MySql.Data.MySqlClient;

/// <summary>
/// The tests' MariaDB on 127.0.0.1:3306 (root, no password), started by .ci/mariadb.
/// </summary>
static class TestServer
{
	public const string ConnectionString = "Server=127.0.0.1;Port=3306;User ID=root;Password=";

	/// <summary>
	/// An empty database of that name. MySql.Data 6.9 fails on the warning MariaDB gives for
	/// DROP DATABASE IF EXISTS, so the database is looked up first.
	/// </summary>
	public static void Recreate(string name)
	{
		using (MySqlConnection connection = new MySqlConnection(ConnectionString))
		{
			connection.Open();
			MySqlCommand exists = new MySqlCommand("SELECT COUNT(*) FROM information_schema.SCHEMATA WHERE SCHEMA_NAME = @name", connection);
			exists.Parameters.AddWithValue("@name", name);
			if (Convert.ToInt32(exists.ExecuteScalar()) > 0)
				new MySqlCommand("DROP DATABASE " + name, connection).ExecuteNonQuery();
			new MySqlCommand("CREATE DATABASE " + name, connection).ExecuteNonQuery();
		}
	}
}
