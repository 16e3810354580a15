/*
 * Builds a catalog of an assembly and, recursively, of each assembly it references. Public
 * concrete or static classes and structs are grouped into DKLNamespace entries by namespace name
 * and wrapped in DKLType entries by full name. Load gets the assembly through AssemblyLoader, then
 * LoadAssembly walks its types and follows its references, using _loadedAssemblies so that each
 * assembly full name is visited once. The lookup methods only read the two tables, so they return
 * results only after a successful Load or LoadAssembly call, and the tables keep growing across
 * calls.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using AppDomainAssemblyLoader;

namespace Jalnora.Common.Intellitips
{
	/// <summary>
	/// Summary description for DKLAssembly.
	/// </summary>
	[GuidAttribute("0E67360C-CA0F-44f0-AEF3-B1DB41E86490")]
	public class DKLAssembly: IDKLAssembly
	{
		public DKLAssembly()
		{
			_namespaces = new Hashtable();
			_types			= new Hashtable();
		}

		/// <summary>
		/// Gets the total count of namespaces
		/// </summary>
        public int Count
		{
			get 
			{ 
				return _namespaces.Count;
			}
		}
		
		public bool Load(string file)
		{
			// The loader is created on the first call and reused, so every file loaded through
			// this instance goes through the same AssemblyLoader.
			if (_loader == null)
			{
				_loader = new AssemblyLoader();
			}
            System.Reflection.Assembly assembly = _loader.ProcessAssembly(file);
			if(assembly!=null)
			{
				LoadAssembly(assembly);
				return true;
			}
			else
				return false;
		}

		private void LoadNamespaces()
		{
			LoadAssembly(_assembly);
		}

		public void LoadAssembly(System.Reflection.Assembly ass)
		{
			// Checking the full name first stops repeated work and stops endless recursion when
			// two assemblies reference each other. The name is recorded after the type walk but
			// before the references are followed.
			if(_loadedAssemblies[ass.FullName] == null)
			{
				Type[] tps = ass.GetTypes();
				foreach( Type typ in tps)
				{
					if(typ.Namespace != null )
					{
						DKLNamespace dklNs = _namespaces[typ.Namespace] as DKLNamespace;
						if(dklNs == null)
						{
							dklNs = new DKLNamespace();
							dklNs.Name = typ.Namespace;
							// A namespace is only registered by a type that is a public class or
							// struct that is concrete or static. A namespace first seen through
							// another type stays unregistered, while a later qualifying type starts
							// a fresh DKLNamespace.
							if( (typ.IsClass || typ.IsValueType) && !typ.IsInterface && (!typ.IsAbstract || typ.IsSealed) && typ.IsPublic)
								_namespaces.Add(typ.Namespace, dklNs);									
						}
						if((typ.IsClass || typ.IsValueType) && !typ.IsCOMObject && !typ.IsInterface)
							if(!typ.IsAbstract || (typ.IsAbstract && typ.IsSealed))
								if(typ.IsPublic)
								{
									dklNs.Add(typ);
									string strkey = typ.FullName;
								
									// The first DKLType stored under a full name is kept. If the
									// same full name turns up later, for example from another
									// assembly, it reuses the earlier entry.
									DKLType dklType = _types[strkey] as DKLType;
									if(dklType == null)
									{
										dklType = new DKLType();
										dklType.Init(typ);
										_types.Add(strkey, dklType);
									}
								}
            		}
				}
				_loadedAssemblies.Add(ass.FullName, ass.FullName);
				foreach(AssemblyName aa in ass.GetReferencedAssemblies())
				{					
					// References are resolved by name in the current domain. One that cannot be
					// found is skipped.
					System.Reflection.Assembly assem;
					try
					{
						assem = System.Reflection.Assembly.Load(aa);
					}
					catch(System.IO.FileNotFoundException)
					{
						continue;
					}
					catch(System.IO.FileLoadException)
					{
						continue;
					}
					catch(BadImageFormatException)
					{
						continue;
					}
					LoadAssembly(assem);
				}
			}
		}

		/// <summary>
		/// Return List of namespaces given filter
		/// </summary>
        public System.Collections.IEnumerable GetNamespacesBy(string name) {
            // Values are yielded lazily, so the table is read while the caller enumerates. The
            // match is a plain prefix test, so the filter "System.Co" matches both
            // "System.Collections" and "System.ComponentModel".
            foreach (IDKLNamespace ns in _namespaces.Values) {
                if (ns.Name.StartsWith(name)) {
                    yield return ns;
                }
            }
        }

        /// <summary>
        /// Uses the same prefix match as GetNamespacesBy, but copies the results into a
        /// CComArrayList, the list form the COM-facing interface returns. The order follows the
        /// Hashtable and is not sorted.
        /// </summary>
        public IComList GetNamespaces(string sFilter)
        {
            System.Collections.IDictionaryEnumerator enumer = _namespaces.GetEnumerator();
            CComArrayList lstList = new CComArrayList();
            while (enumer.MoveNext())
            {
                DKLNamespace ns = enumer.Value as DKLNamespace;
                if (ns != null && ns.Name.StartsWith(sFilter))
                {
                    lstList.Add(ns);
                }
            }
            return lstList;
        }


        /// <summary>
        /// Exact lookup by namespace name. An unknown name gives null.
        /// </summary>
        public IDKLNamespace GetNamespace(string sName)
		{
            return _namespaces[sName] as IDKLNamespace;
		}

		public IDKLType GetDKLType(string sType)
		{
			return _types[sType] as IDKLType;
		}

		#region public Members
		public Hashtable Namespaces
		{
			get 
			{ 
				return _namespaces;
			}
		}
		#endregion
		#region private Members
		private AssemblyLoader _loader;
		private Hashtable _namespaces;
		private Hashtable _types;
		private Assembly _assembly;
		private Hashtable _loadedAssemblies = new Hashtable();
		#endregion
	}
}
