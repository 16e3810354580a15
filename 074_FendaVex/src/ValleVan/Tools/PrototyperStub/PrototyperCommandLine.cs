/*
 * Declares three optional string values, an application config file, an Enterprise Library config
 * file and a business framework file, described to the CommandLineParser base through ValueUsage
 * attributes.
 */
using Vallevan.Utilities;

namespace ValleVan.Tools.PrototyperStub
{
    class PrototyperCommandLine : CommandLineParser
    {
        [ValueUsage("Application Configuration File", Optional = true)]
        public string appConfig;

        [ValueUsage("Enterprise Library Configuration File", Optional = true)]
        public string config;

        [ValueUsage("Business Framework File", Optional = true)]
        public string businessFramework;
    }
}
