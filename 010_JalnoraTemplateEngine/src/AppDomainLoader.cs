/*
 * Runs template assemblies inside a separate application domain so they can be released again.
 * GetRemoteLoader creates the domain and a RemoteLoader proxy inside it on first use.
 * CreateInstance passes the shared reference list to that proxy, asks it for a Template, and
 * records the assembly path. Unload drops the domain and deletes every recorded file, after which
 * the next CreateInstance builds a fresh domain. All state is static, so every caller in this
 * domain shares one child domain.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;

namespace Jalnora.TemplateEngine
{
	/// <summary>
	/// Summary description for AppDomainLoader.
	/// </summary>
	[Serializable]
	public class AppDomainLoader
	{
		/// <summary>
		/// Incremented once per domain created, so names stay distinct across Unload cycles; the
		/// second domain is named "TemplateCompiler Appdomain 2".
		/// </summary>
		static int m_AppDomainCount=0;
		static AppDomain m_AppDomain;
		static Hashtable m_LoadedAssemblyList;
		static RemoteLoader m_RemoteLoader;

		/// <summary>
		/// Filled from the registry, or from the parser fallback, when the type is first
		/// initialized; the setters below only take effect for domains created after they are
		/// called.
		/// </summary>
		static string m_ApplicationBase=PathUtil.AddInsBinDirectory;                 
		static string m_PrivateBinPath=PathUtil.PrivateBinDirectories();

		static ArrayList m_ReferencedAssemblyList;

		private AppDomainLoader()
		{
		}

		public static string ApplicationBase
		{
			set{ m_ApplicationBase=value;}
		}

		public static string PrivateBinPath
		{
			set{ m_PrivateBinPath=value;}
		}

		public static ArrayList ReferencedAssemblyList
		{
			set{m_ReferencedAssemblyList=value;}
		}

		public static void AddReferenceAssembly(string assemblyName)
		{
			// GetRemoteLoader replaces this table with an empty one whenever it builds a new
			// domain, so entries added before that point are not kept.
			if (m_LoadedAssemblyList==null)
			{
				m_LoadedAssemblyList=new Hashtable();
			}
			if (!m_LoadedAssemblyList.ContainsKey(assemblyName))
			{
				m_LoadedAssemblyList.Add(assemblyName,"");
			}
		}

		public static Template CreateInstance(string assemblyName, string className)
		{
			RemoteLoader remoteLoader=GetRemoteLoader();
			// Set before the instance is created so that the child domain's resolve handlers can
			// find dependent assemblies listed here.
			remoteLoader.ReferencedAssemblyList=m_ReferencedAssemblyList;
			Template result=remoteLoader.CreateTemplateInstance(assemblyName , className);
			// The path is recorded so that Unload can delete the file once the domain no longer
			// holds it.
			if (!m_LoadedAssemblyList.ContainsKey(assemblyName))
			{
				m_LoadedAssemblyList.Add(assemblyName,"");
			}
			return result;
		}

		private static RemoteLoader GetRemoteLoader()
		{
			if (m_RemoteLoader==null)
			{
				Assembly assemblyForLocalAppDomain;
				m_AppDomainCount ++;
				m_LoadedAssemblyList=new Hashtable();

				//Crea appdomain
				AppDomainSetup appDomainSetup=new AppDomainSetup();
                appDomainSetup.ApplicationBase= m_ApplicationBase;
                appDomainSetup.PrivateBinPath=m_PrivateBinPath;
				appDomainSetup.ApplicationName="TemplateCompiler "+ m_AppDomainCount;
				appDomainSetup.LoaderOptimization=LoaderOptimization.SingleDomain;
				m_AppDomain=AppDomain.CreateDomain("TemplateCompiler Appdomain " + m_AppDomainCount,null,appDomainSetup);
				
				ResolveEventHandler handler=new ResolveEventHandler(appDomain_AssemblyResolve);
				m_AppDomain.AssemblyResolve+=handler;

				assemblyForLocalAppDomain=Assembly.GetExecutingAssembly();
				m_RemoteLoader=
					(RemoteLoader)m_AppDomain.CreateInstanceAndUnwrap(assemblyForLocalAppDomain.FullName, typeof(RemoteLoader).FullName);
			}
			return m_RemoteLoader;
		}

		public static Assembly appDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			string[] args1 = args.Name.Split(new char[]{','});
			string name=args1[0];
			foreach(object[] arg in m_ReferencedAssemblyList)
			{
				if (File.Exists((string)arg[1]))
				{
					string fName=Path.GetFileNameWithoutExtension((string)arg[1]);
					if (name.ToUpper().Equals(fName.ToUpper()))
					{
						return Assembly.LoadFrom((string)arg[1]);
					}
				}
			}
			return null;
		}

		public static void Unload()
		{
			if (m_RemoteLoader!=null)
			{
				// The domain is unloaded before any deletion, since files loaded into it can stay
				// in use until then; delete failures are ignored.
				AppDomain.Unload(m_AppDomain);
				m_AppDomain=null;
				m_RemoteLoader=null;
                foreach(string dllPath in m_LoadedAssemblyList.Keys)
				{
					try
					{
						FileInfo fi=new FileInfo(dllPath);
						fi.Delete();
					}
					catch{}
				}
			}
		}
	}
}
