using System;
using System.IO;

namespace EnterpriseLibrary.Tests
{
	/// <summary>
	/// A configuration file written for one test and deleted after it.
	/// </summary>
	sealed class ConfigFile : IDisposable
	{
		public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "entlib-" + Guid.NewGuid().ToString("N") + ".config");

		public ConfigFile(string configSections, string body)
		{
			File.WriteAllText(Path, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration>\n<configSections>" + configSections + "</configSections>\n" + body + "\n</configuration>\n");
		}

		public void Dispose()
		{
			File.Delete(Path);
		}
	}
}
