using System;
using System.IO;
using Microsoft.Win32;

/// <summary>
/// Registers the test's bin folder as the installation (the in-process server key PathResolver reads),
/// in a registry folder of its own (Mono's MONO_REGISTRY_PATH), so the shipped 2008/bin/RP templates are found.
/// </summary>
static class Install
{
	public static readonly string RegistryPath = Path.Combine(Path.GetTempPath(), "kbtests-registry-" + Path.GetRandomFileName());
	static bool registered;

	public static void Register()
	{
		lock (RegistryPath)
		{
			if (registered) return;
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", RegistryPath);
			using (RegistryKey key = Registry.ClassesRoot.CreateSubKey("CLSID\\{C566E70E-146F-4832-A7DF-2D5DCB4A5317}\\InprocServer32"))
			{
				key.SetValue("", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Vallevan.BusinessLogic.dll"));
			}
			registered = true;
		}
	}

	public static string NewFolder(string prefix)
	{
		string dir = Path.Combine(Path.GetTempPath(), prefix + "-" + Path.GetRandomFileName());
		Directory.CreateDirectory(dir);
		return dir;
	}
}
