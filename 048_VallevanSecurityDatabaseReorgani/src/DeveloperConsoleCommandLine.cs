/*
 * Declares the options parsed by a CommandLineParser subclass: an optional configuration file path
 * and an optional assembly path.
 */
namespace Vallevan.Security.Database.Reorganization
{
	using System.IO;
	using Vallevan.Utilities;
	using Vallevan.EnterpriseLibrary.Security;
	using Vallevan.EnterpriseLibrary.Security.Database;
	using Vallevan.EnterpriseLibrary.Security.Database.DataSets;


	class DeveloperConsoleCommandLine : CommandLineParser
	{
		#region private members
        [ValueUsage("Enterprise Library Configuration File", Optional=true)]
        public string                   config;

		/// <summary>
		/// Starts as an empty string, while config starts as null when it is not given.
		/// </summary>
		[ValueUsage("ValleVan Business Framework Assembly", Optional=true)]
		public string					businessFramework 			= "";
		#endregion

	}
}
