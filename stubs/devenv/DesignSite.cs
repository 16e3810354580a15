// Stand-in for Visual Studio (devenv.exe): the site the web forms designer gives a component, with
// the type discovery service over the web project's assemblies and the designer host's services.
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;

namespace VisualStudio.StandIn
{
	public class DesignSite : ISite, ITypeDiscoveryService
	{
		private Assembly[] assemblies;

		public DesignSite(params Assembly[] assemblies)
		{
			this.assemblies = assemblies;
		}

		public object GetService(Type serviceType)
		{
			return serviceType == typeof(ITypeDiscoveryService) ? this : Host.GetService(serviceType);
		}

		/// <summary>
		/// The public classes of the project's assemblies that derive from or implement baseType.
		/// </summary>
		public ICollection GetTypes(Type baseType, bool excludeGlobalTypes)
		{
			ArrayList types = new ArrayList();
			foreach (Assembly assembly in assemblies)
			{
				if (excludeGlobalTypes && assembly.GlobalAssemblyCache)
					continue;
				foreach (Type type in assembly.GetExportedTypes())
				{
					if (type.IsClass && !type.IsAbstract && (baseType == null || baseType.IsAssignableFrom(type)))
						types.Add(type);
				}
			}
			return types;
		}

		public DesignerHost Host { get; set; }
		public IComponent Component { get; set; }
		public IContainer Container { get { return null; } }
		public bool DesignMode { get { return true; } }
		public string Name { get; set; }
	}
}
