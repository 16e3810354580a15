/*
 * Resolves directories from the calling assembly's location or a registry add-in path, falling
 * back to the assembly's own directory.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace Jalnora.Common.Helpers.Assemblies
{
	public class AssemblyHelper
	{
		public static string GetAssemblyDirectory()
		{
			return Path.GetDirectoryName( GetAssemblyFullPath() );
		}

		public static string GetAssemblyFullPath()
		{
			// Reached through GetAssemblyDirectory, the calling assembly is the one that holds
			// this helper.
			return Assembly.GetCallingAssembly().Location;
		}

		public static string GetVallevanAssemblyDirectory()
		{
			RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\JalnoRa\Vallevan\2008");
			
			if (key != null)
			{
				object oValue = key.GetValue("AddinsBinPath");
				if (oValue != null)
				{
					string value = (string)oValue;
					if (value.EndsWith(@"\"))
					{
						return value;
					}
					else
					{
						return value + @"\";
					}
				}
			}

			// This fallback path has no trailing backslash, unlike the registry path returned
			// above.
			return Path.GetDirectoryName(GetAssemblyFullPath());
		}
	}
}
