using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Vallevan.Utils
{
	/// <summary>
	/// Useful to resolve certain paths.
	/// </summary>
	public class PathResolver
	{

		/// <summary>
		/// Stores the installation path
		/// </summary>
		static string m_Installation = null;
		static int m_Version = 2008;

		public PathResolver()
		{
		}
		
		// Import I need to get the .Net environment directory; the one should contain csc.exe and vbc.exe
		[DllImport("mscoree.dll")]
		internal static extern void GetCORSystemDirectory([MarshalAs(UnmanagedType.LPTStr)] StringBuilder Buffer, int BufferLength, ref int Length);

		/// <summary>
		/// Returns the path to the assemblies that are in use
		/// </summary>
		public static string AssemblyPath
		{
			get
			{
				return new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName;
			}
		}
		
		/// <summary>
		/// Path to the environment
		/// </summary>
		public static string FrameworkPath
		{
			get
			{
				StringBuilder buf = new StringBuilder(1024);
				int i = 0;
				// The buffer capacity is passed as its length; the written length in i is not
				// used.
				PathResolver.GetCORSystemDirectory(buf, buf.Capacity, ref i);
				//this gives you microsoft runtime path c:\windows\microsoft.net\framework\v2.0.50727
				return buf.ToString();
			}
		}
		
		/// <summary>
		/// Path to the visual c# compiler
		/// </summary>
		public static string CSharpCompilerPath
		{
			get
			{
				return Path.Combine(FrameworkPath, "csc.exe");
			}
		}
		
		/// <summary>
		/// Path to the visual basic compiler
		/// </summary>
		public static string VBCompilerPath
		{
			get
			{
				return Path.Combine(FrameworkPath, "vbc.exe");
			}
		}
		

		/// <summary>
		/// Returns the path where Vallevan is installed
		/// </summary>
		/// <returns>Installation path or null if it can't be established</returns>
		public static string VallevanInstallationPath
		{
			get
			{
				if(m_Installation == null)
				{
					// The in-process server's default value is taken as a file path; its folder is
					// the installation path. A missing key or value leaves the cache null, so the
					// registry is read again on the next call.
					RegistryKey rootKey = Registry.ClassesRoot.OpenSubKey("CLSID\\{C566E70E-146F-4832-A7DF-2D5DCB4A5317}\\InprocServer32");
					if(rootKey != null)
					{
						string assPath = (string)rootKey.GetValue("");
						if(assPath != null)
						{
							m_Installation = new FileInfo(assPath).DirectoryName;
						}
					}
				}
				return m_Installation;
			}
		}
		
		/// <summary>
		/// Visual Studio version in use
		/// </summary>
		public static int VisualStudioVersion
		{
			get
			{
				return m_Version;
			}
			set
			{
				m_Version = value;
			}
		}
		
		/// <summary>
		/// Path where Vallevan binaries are stored
		/// </summary>
		public static string VallevanBinPath
		{
			get
			{
				// VallevanInstallationPath may be null, and Path.Combine then throws
				// ArgumentNullException. Example: install folder C:\M with version 2008 gives
				// C:\M\2008\bin.
				return Path.Combine(VallevanInstallationPath, VisualStudioVersion.ToString()+"\\bin");
			}
		}
		
		/// <summary>
		/// Path to Vallevan output used for templates
		/// </summary>
		public static string TemplatesOutputProjectPath
		{
			get
			{
				return Path.Combine(VallevanBinPath, "RP");
			}
		}
		
		/// <summary>
		/// Converts a path from absolute to relative to a base path
		/// </summary>
		/// <param name="basePath">Base path</param>
		/// <param name="absolutePath">Absolute path to inspect</param>
		/// <returns>Relative path</returns>
		public static string AbsoluteToRelativePath(string basePath, string absolutePath)
		{
		  char [] separators = {Path.DirectorySeparatorChar, //This should be used
		  Path.AltDirectorySeparatorChar,
		  Path.VolumeSeparatorChar};
		  // Splitting on the volume separator too makes the drive letter its own element, so paths
		  // on different drives share nothing.
		  string [] basePathElements = basePath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar).Split(separators);
		  string [] absPathElements = absolutePath.Split(separators);
		  
		  //Find the number of elements that the two paths have in common
		  int commonLength = 0;
		  for(int i = 0; i<Math.Min(basePathElements.Length, absPathElements.Length); ++i)
		  {
		  	// Elements are compared case-insensitively, matching Windows file name rules.
		  	if(string.Compare(basePathElements[i], absPathElements[i], true) != 0)
		  	{
		  		break;
		  	}
		  	else
		  	{
		  		++commonLength;
		  	}
		  }
		  
		  //If there are no elements in common return the absolute path
		  if(commonLength == 0)
		  {
		  	// With no common first element the input comes back unchanged, still absolute.
		  	return absolutePath;
		  }
		  
		  //Build the new path: for each element that they don't share, in the basePath add '..'; then append the
		  //new absolute path
		  string newPath = "";
		  // If the whole base path is shared, the result starts with ".\". Otherwise one "..\" is
		  // added per base element past the common part. Example: base C:\a\b against C:\a\c\f.txt
		  // gives ..\c\f.txt.
		  if(commonLength == basePathElements.Length)
		  {
		  	newPath += "."+ System.IO.Path.DirectorySeparatorChar;
		  }
		  else
		  {
			  for(int i = commonLength; i<basePathElements.Length; ++i)
			  {
			  	newPath += ".."+ System.IO.Path.DirectorySeparatorChar;
			  }
		  }
		  
		  // Trailing separators on basePath are removed before splitting, so they add no element.
		  return newPath + string.Join(System.IO.Path.DirectorySeparatorChar.ToString(), absPathElements, commonLength, absPathElements.Length - commonLength);
		}
		
	}
}
