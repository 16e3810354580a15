/*
 * Describes the console's command-line values through attributes, marking the business framework
 * assembly required and the configuration file optional; EntryPoint parses arguments into these
 * fields.
 */
using Vallevan.Utilities;
using System.IO;

namespace Vallevan.Security.DeveloperConsole
{
    internal class DeveloperConsoleCommandLine : CommandLineParser
    {
        [CommandLineParser.ValueUsage("Enterprise Library Configuration File", Optional=true)]
        public string config;
        [CommandLineParser.ValueUsage("ValleVan Business Framework Assembly", Optional=false)]
        public string businessFramework = "";        
    }
}
