using System;
using System.Reflection;

namespace Vallevan.Metadata.Loader
{
	/// <summary>
	/// Summary description for RemoteLoader.
	/// </summary>
	public class RemoteLoader : MarshalByRefObject
	{
		public RemoteLoader() : base()
		{
		}

		/// <summary> Load the Assembly for Business Framework Metadata (only .Net (.dll) assemblies) </summary>
		public BusinessFramework LoadAssembly(string frameworkAssemblyPath)
		{
			AssemblyName assemblyName = new AssemblyName();
			assemblyName.CodeBase = frameworkAssemblyPath;
			BusinessFramework businessFrameworkModel = new BusinessFramework(System.Reflection.Assembly.LoadFrom(frameworkAssemblyPath));
			return businessFrameworkModel;
		}

		/// <summary> Load two Assemblies for Business Framework Metadata (only .Net (.dll) assemblies), Base and Extended </summary>
		public BusinessFramework LoadAssembly(string frameworkAssemblyPath, string secondFrameworkAssemblyPath)
		{
			AssemblyName assemblyName = new AssemblyName();
			assemblyName.CodeBase = frameworkAssemblyPath;
			BusinessFramework businessFrameworkModel = new BusinessFramework(System.Reflection.Assembly.LoadFrom(frameworkAssemblyPath), System.Reflection.Assembly.LoadFrom(secondFrameworkAssemblyPath));
			return businessFrameworkModel;
		}

		/// <summary>
		/// Returns the type of the Assembly object itself, not a type defined in the loaded
		/// assembly.
		/// </summary>
		public Type LoadAssemblyType(string frameworkAssemblyPath)
		{
			AssemblyName assemblyName = new AssemblyName();
			assemblyName.CodeBase = frameworkAssemblyPath;
			Type businessFrameworkType = System.Reflection.Assembly.LoadFrom(frameworkAssemblyPath).GetType();
			return businessFrameworkType;
		}
	}
}
