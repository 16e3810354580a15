/*
 * Resolves types by name and keeps a static registry of assemblies, added one by one or by
 * scanning a folder for DLLs. GetType(name, assembly) loads the assembly by name and looks up the
 * type ignoring case. On a load failure it writes a trace line and returns null. The one-argument
 * GetType tries, in order, a "type, assembly" split, Type.GetType, each registered assembly, and
 * finally the namespace part of the name used as an assembly name.
 */
using System;
using System.IO;
using System.Collections;
using System.Reflection;
using System.Diagnostics;

namespace Jalnora.Common.Properties
{
	public class TypeLoader
	{
		static Hashtable _Assemblies = new Hashtable();
		/// <summary>
		/// Holds the DLL paths already loaded, so a repeated scan of a folder skips them.
		/// </summary>
		static Hashtable _files = new Hashtable();

		/// <summary>
		/// Get "type" from assembly
		/// </summary>
		/// <param name="typeName">type</param>
		/// <param name="assemblyName">assemblyName</param>
		public static Type GetType(string typeName, string assemblyName)
		{
			try
			{
				Assembly ass = Assembly.Load(assemblyName);
				if (ass != null)
					return ass.GetType(typeName, false, true);
			}
			catch (Exception e)
			{
				System.Diagnostics.Trace.WriteLine("Can not load type: " + e.Message);
			}

			return null;
		}

		public static Type GetType(string type)
		{
			// "somenamespace.sometype, someassembly"
			int i = type.IndexOf(",");
			// A leading comma (index 0) is not treated as a separator.
			if (i > 0)
			{

				string typeName = type.Substring(0, i).Trim();
				string assemblyName = type.Substring(i + 1).Trim();
				return GetType(typeName, assemblyName);
			}

			Type t = Type.GetType(type);
			if (t != null)
			{
				return t;
			}
			foreach (Assembly ass in _Assemblies.Values)
			{
				t = ass.GetType(type);
				if (t != null)
					break;
			}

			if (t == null)
			{
				// For example, "A.B.C" loads the assembly "A.B" and looks for the type "A.B.C" in
				// it.
				int lst = type.LastIndexOf(".");
				if (lst > 0)
				{
					string assemblyName = type.Substring(0, lst);
					return GetType(type, assemblyName);
				}
			}

			return t;
		}

		/// <summary>
		/// Załaduj i dodaj wszystkie zasmbleasowe znajdujące się wskazanym katalogu
		/// </summary>
		public static void AddAssemblies(string path)
		{
			if (System.IO.Directory.Exists(path))
			{
				string[] fns = System.IO.Directory.GetFiles(path, "*.dll");
				foreach (string fn in fns)
				{
					// A DLL that fails to load is not recorded, so a later scan tries it again.
					try
					{
						if (!_files.ContainsKey(fn))
						{
							Assembly ass = Assembly.LoadFrom(fn);
							AddAssembly(ass);
							_files[fn] = true;
						}
					}
					catch
					{
					}
				}
			}
		}

		/// <summary>
		/// Dodaj zasmblasów do listy wykorzystywanych przez wyszukiwarkę typów 
		/// </summary>
		public static void AddAssembly(System.Reflection.Assembly ass)
		{
			// Keyed by full name, so adding the same assembly twice has no effect.
			if (!_Assemblies.ContainsKey(ass.FullName))
			{
				_Assemblies.Add(ass.FullName, ass);
			}
		}
	}
}
