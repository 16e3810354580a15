using System;
using System.IO;
using System.Reflection;
using System.Collections;

namespace Vallevan.AddIns.Helper
{
	/// <summary>
	/// A "smart" type loader - tries to load type with the complete name, if it fails, tries to use reflection
	/// to search a type in the assemblies added to the resolution list, then by its namespace as assembly name
	/// </summary>
	public class TypeLoader
	{
		private static Hashtable _Assemblies=new Hashtable();
		private static Hashtable _files = new Hashtable(); 

		/// <summary>
		/// Parses the type, and finds it if it has a comma "," in the name.
		/// </summary>
		public static Type GetType(string type)
		{
			try
			{
				// First, see if this is a fully-qualified name.
				int comma = type.IndexOf( "," ); 
				// A comma means an assembly-qualified name: the part before it is the type and the
				// rest is the assembly.
				if ( comma > 0 ) 
				{
					string typeName = type.Substring( 0, comma ).Trim();
					string assemblyName = type.Substring( comma + 1 ).Trim();
					return GetType( typeName, assemblyName ); 
				}

				//not so simple, try complex type
				Type t=Type.GetType(type);
				if (t==null)
				{
					//try a type loaded via reflection before
					foreach (Assembly a in _Assemblies.Values)
					{
						t=a.GetType(type); 
						if (t!=null) break;
					}
					if (t==null)
					{
						//not so simple, try complex type (NET, really complex!)
						int m=type.LastIndexOf(".");
						// As a last resort, the namespace is treated as the assembly name, so
						// "A.B.C" is looked up in assembly "A.B".
						if (m>0)
						{
							string z=type.Substring(0,m);
							return GetType( type, z);
						}
					}
		
				}
				return t;
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Can not load type: " +type + " " + ex.Message);
			}
            
			// Failures are only traced; callers receive null.
			return null; 
		}


		/// <summary>
		/// Load the assemblies in a specified path into the TypeLoader resolution list
		/// </summary>
		public static void AddAssemblies(string path)
		{
			if (System.IO.Directory.Exists(path)) 
			{
				string[] files = System.IO.Directory.GetFiles(path, "*.dll"); 
				foreach (string file in files) 
				{
					try 
					{
						// Files are remembered by path, so each one is loaded only once even when
						// the folder is scanned again. A file that fails to load is skipped
						// silently and is tried again on the next call.
						if (!_files.ContainsKey(file)) 
						{
							Assembly assembly = Assembly.LoadFrom(file); 
							AddAssembly(assembly);
							_files[file] = true;
						}
					}
					catch 
					{
					}
				}
			}
		}

		/// <summary>
		/// Add an assembly to the TypeLoader resolution list
		/// </summary>
		public static void AddAssembly(Assembly assembly)
		{
			// Keyed by full name, so the first assembly registered with a given identity wins.
			if (!_Assemblies.ContainsKey(assembly.FullName))
				_Assemblies.Add(assembly.FullName,assembly);
		}

		/// <summary>
		/// Load a type using reflection
		/// </summary>
		public static Type GetType( string typeName, string assemblyName ) 
		{
			try
			{
				Assembly assembly = Assembly.LoadWithPartialName( assemblyName ); 
				if ( assembly != null ) 
				{
					// The type is looked up case-insensitively and returns null instead of
					// throwing when it is not found.
					return assembly.GetType( typeName, false, true );
				}
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Can not load type: " +ex.Message);
			}
			return null; 
		}
	}
}
