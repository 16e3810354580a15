using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace TemplateEngine.Tests
{
	/// <summary>
	/// The machine the tests run on: a registry of their own (Mono keeps it in files) naming the
	/// test's output as the add-ins bin folder and its Addins folder as the add-ins data folder,
	/// and Mono's Visual Basic compiler stand-in on the PATH.
	/// </summary>
	public static class TestEnvironment
	{
		private static bool ready;

		public static string BinDirectory
		{
			get { return Path.GetDirectoryName(new Uri(typeof(TestEnvironment).Assembly.CodeBase).LocalPath); }
		}

		public static string Templates
		{
			get { return Path.Combine(BinDirectory, "Templates"); }
		}

		public static string RepositoryDirectory
		{
			get
			{
				string directory = BinDirectory;
				while (!File.Exists(Path.Combine(directory, "stubs/vbnc/vbnc")))
					directory = Path.GetDirectoryName(directory);
				return directory;
			}
		}

		public static void Init()
		{
			lock (typeof(TestEnvironment))
			{
				if (ready)
					return;
				Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "h4-registry-" + Guid.NewGuid().ToString("N")));
				RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\JalnoRa\Vallevan\2008");
				key.SetValue("AddinsBinPath", BinDirectory);
				key.SetValue("AddinsDataPath", Path.Combine(BinDirectory, "Addins"));
				key.Close();
				Environment.SetEnvironmentVariable("PATH", Path.Combine(RepositoryDirectory, "stubs/vbnc") + ":" + Environment.GetEnvironmentVariable("PATH"));
				ready = true;
			}
		}
	}
}
