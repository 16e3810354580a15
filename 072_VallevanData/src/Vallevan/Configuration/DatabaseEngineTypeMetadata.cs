/*
 * Public, shared and writable array of seven engine display names, read by position.
 */
namespace Vallevan.Configuration
{
	public class DatabaseEngineTypeMetadata
	{

		public static string[] Description = new string[] 
			{
				"SQL Server", 
                "SQL Server Mobile",
				"Access",
				"Oracle", 
				"DB/2",
				"MySQL",
				"DB2/ for iSeries"
			};

		public DatabaseEngineTypeMetadata()
		{
		}

	}

}
