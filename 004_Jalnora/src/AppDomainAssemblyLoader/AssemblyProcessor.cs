using System;
using System.Reflection;

namespace AppDomainAssemblyLoader
{
	/// <summary>
	/// Provides service for loading managed assemblies.
	/// </summary>
	public class AssemblyProcessor:MarshalByRefObject
	{
		public AssemblyProcessor()
		{
		}

		/// <summary>
		/// Loads the assembly with the specified parameters.
		/// </summary>
		/// <param name="assemblyName">Specifies the name to use to load the assembly.</param>
		/// <returns>The loaded assembly.</returns>
		public  System.Reflection.Assembly Load (string assemblyName)
		{
			System.Reflection.Assembly a = System.Reflection.Assembly.LoadFrom(assemblyName);
			return a;
		}
	}
}
