using System;
using Vallevan.Utilities;

namespace Vallevan.Security.PermissionLoaderConsole {
	/// <summary>
	/// The command-line parser for the PermissionLoaderConsole Utility
	/// </summary>
	class CommandLine : CommandLineParser {
		/// <summary>
		/// Configuration File with information about kind/type of the Permission Storage
		/// </summary>
		[ValueUsage("Enterprise Library Configuration File", Optional=true)]
		public String config;

		/// <summary>
		/// Assembly to be scanned for Security Permission Attributes
		/// </summary>
		[ValueUsage("ValleVan Business Framework Assembly", Optional=false)]
		public String businessFramework = "";
	}
}
