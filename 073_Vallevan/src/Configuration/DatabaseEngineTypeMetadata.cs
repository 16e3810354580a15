/*
 * Holds a static array of database engine display names, where a name's position in the array is
 * its index; the constructor does nothing.
 */
namespace Vallevan.Configuration
{
	/// <summary>
	/// Summary description for DatabaseEngineTypeMetadata.
	/// </summary>
	public class DatabaseEngineTypeMetadata
	{
		public DatabaseEngineTypeMetadata()
		{
		}		public static string[] Description = new string[]{"SQL Server", "SQL Server Mobile", "Access", "Oracle", "DB/2", "MySQL", "DB2/ for iSeries"};
	}
}
