/*
 * Resolves the add-ins data directory, preferring a path stored in a local-machine registry value
 * and otherwise falling back to an Addins folder two levels above this assembly's directory.
 */
using System;

using Microsoft.Win32;

using System.IO;

namespace Vallevan.Metadata
{
	public class FileUtilAddins
	{
		public FileUtilAddins()
		{
		}

		public string AddInsDataDirectory
		{
			get
			{
				RegistryKey key = Registry.LocalMachine.OpenSubKey("Software\\JalnoRa\\Vallevan\\2008");
				if( key != null )
				{
					object obj = key.GetValue("AddinsDataPath");
					if( obj != null )
					{
						string path = (string)obj;
						if( path.EndsWith("\\"))
							return path;
						else
							return path + "\\";
					}
				}
				// Used when the key or value is missing; the ".." segments stay in the returned
				// string unresolved.
				return GetMetadataDirectory() + "..\\..\\Addins\\";
			}
		}

		private string GetMetadataDirectory()
		{
			string path = Path.GetDirectoryName(this.GetType().Assembly.CodeBase) + "\\";
			// CodeBase is a file URI, and whichever of these two prefixes remains is cut off so a
			// plain directory path ending in a backslash is returned.
			if( path.StartsWith("file:\\"))
				path = path.Substring(6);
			if( path.StartsWith("file:///"))
				path = path.Substring(8); 
			return path;
		}
	}
}
