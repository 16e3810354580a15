using System;
using System.Reflection;
using System.Security.Policy;

namespace AppDomainAssemblyLoader
{
	/// <summary>
	/// Manages an application domain and allows loading and reflect over an Assembly into that Application Domain.
	/// </summary>
	public class AssemblyLoader: IDisposable
	{
		private AppDomain _appDomain;

		public AssemblyLoader()
		{
		}

		/// <summary>
		/// The finalizer and Dispose only drop the reference; the domain is not unloaded here, so
		/// the loaded assemblies stay resident.
		/// </summary>
		~AssemblyLoader()
		{
			Dispose();
		}

		/// <summary>
		/// Releases the application domain held by this loader.
		/// </summary>
		public virtual void Dispose ()
		{
			if ( _appDomain != null )
			{
				_appDomain = null;
			}
		}

		/// <summary>
		/// Loads the given Assembly through a separate AppDomain, falling back to the current one on failure.
		/// </summary>
		/// <param name="filename">The full filename of the Assembly to process.</param>
		/// <returns>The loaded Assembly.</returns>
		public System.Reflection.Assembly ProcessAssembly(string filename)
		{
			// The child domain is created once per loader and reused on later calls, so each file
			// loaded through one loader shares the same domain.
			AppDomainSetup appDomainSetup = new AppDomainSetup();
			appDomainSetup.ApplicationName = "VallevanIntellitips";
			try
			{
				if(_appDomain==null)
				{
					_appDomain = AppDomain.CreateDomain("ValleVan Intellitips Domain", null, appDomainSetup);
				}

				// Create a instance of AssemblyProcessor in the child AppDomain and use it
				// to load the assembly.
				AssemblyProcessor ap = (AssemblyProcessor) _appDomain.CreateInstanceAndUnwrap(Assembly.GetExecutingAssembly().FullName, "AppDomainAssemblyLoader.AssemblyProcessor");

				// Load the assembly and process it
				System.Reflection.Assembly a = ap.Load(filename);
				return a;
			}
			catch
			{
				System.Reflection.Assembly a = System.Reflection.Assembly.LoadFrom(filename);
				return a;
			}
		}
	}
}
