// Stand-in for the Composite UI Application Block (Microsoft.Practices.CompositeUI): modules, listed
// in a catalog file and loaded into the root work item.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Microsoft.Practices.CompositeUI
{
	/// <summary>
	/// The entry class of a module: built in the root work item, then AddServices and Load run.
	/// </summary>
	public class ModuleInit
	{
		public virtual void AddServices()
		{
		}

		public virtual void Load()
		{
		}
	}
}

namespace Microsoft.Practices.CompositeUI.Services
{
	public interface IModuleInfo
	{
		string AssemblyFile { get; }
	}

	public class ModuleInfo : IModuleInfo
	{
		private string m_AssemblyFile;

		public ModuleInfo(string assemblyFile)
		{
			m_AssemblyFile = assemblyFile;
		}

		public string AssemblyFile
		{
			get { return m_AssemblyFile; }
		}
	}

	public interface IModuleEnumerator
	{
		IModuleInfo[] EnumerateModules();
	}

	/// <summary>
	/// Reads the ModuleInfo elements (AssemblyFile attribute) of the catalog file, by default
	/// ProfileCatalog.xml in the application folder; no file, no modules.
	/// </summary>
	public class FileCatalogModuleEnumerator : IModuleEnumerator
	{
		private string m_CatalogFilePath = "ProfileCatalog.xml";

		public IModuleInfo[] EnumerateModules()
		{
			string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, m_CatalogFilePath);
			List<IModuleInfo> modules = new List<IModuleInfo>();
			if (File.Exists(path))
			{
				XmlDocument catalog = new XmlDocument();
				catalog.Load(path);
				foreach (XmlElement module in catalog.GetElementsByTagName("ModuleInfo"))
					modules.Add(new ModuleInfo(module.GetAttribute("AssemblyFile")));
			}
			return modules.ToArray();
		}
	}

	public interface IModuleLoaderService
	{
		void Load(WorkItem workItem, params IModuleInfo[] modules);
	}

	/// <summary>
	/// Loads each module's assembly from the application folder and runs its ModuleInit classes.
	/// </summary>
	public class ModuleLoaderService : IModuleLoaderService
	{
		public void Load(WorkItem workItem, params IModuleInfo[] modules)
		{
			foreach (IModuleInfo module in modules)
			{
				string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, module.AssemblyFile);
				Assembly assembly = Assembly.LoadFrom(path);
				foreach (Type type in assembly.GetExportedTypes())
				{
					if (typeof(ModuleInit).IsAssignableFrom(type) && !type.IsAbstract)
					{
						ModuleInit init = (ModuleInit)workItem.Items.AddNew(type, null);
						init.AddServices();
						init.Load();
					}
				}
			}
		}
	}
}
