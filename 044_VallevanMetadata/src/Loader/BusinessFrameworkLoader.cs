/*
 * Creates a separate application domain rooted at the metadata directory, with the business
 * framework directory as its private probing path. It starts a RemoteLoader inside that domain and
 * forwards each load call to it. Unload tears the domain down.
 */
using System;
using Vallevan.Metadata.SerializedInfo;

namespace Vallevan.Metadata.Loader
{
	/// <summary>
	/// Summary description for BusinessFrameworkLoader.
	/// </summary>
	public class BusinessFrameworkLoader
	{
		private System.AppDomain appDomain;
		private RemoteLoader remoteLoader;
		/// <summary> Constructor </summary>
		public BusinessFrameworkLoader(string businessFrameworkDirectory)
		{
			System.AppDomainSetup setup = new System.AppDomainSetup();
			MetadataFileInfo vallevanFileInfo = new MetadataFileInfo();
			string metadataDirectory = vallevanFileInfo.GetMetadataDirectory();
			setup.ApplicationBase = metadataDirectory;
			setup.PrivateBinPath = businessFrameworkDirectory;
			setup.ApplicationName = "Metadata";
			// SingleDomain tells the loader that assemblies are not shared with other domains.
			setup.LoaderOptimization = System.LoaderOptimization.SingleDomain;
			appDomain = System.AppDomain.CreateDomain("Metadata", null, setup);

			// Returns a proxy, so every LoadAssembly call runs inside the new domain.
			remoteLoader = (RemoteLoader) appDomain.CreateInstanceAndUnwrap("Vallevan.Metadata",
				"Vallevan.Metadata.Loader.RemoteLoader");
		}

		/// <summary> Loading the Business Framework Metadata </summary>
		public BusinessFramework LoadAssembly(string filename)
		{
			return remoteLoader.LoadAssembly(filename);
		}

		public BusinessFramework LoadAssembly(string filename, string secondFileName)
		{
			return remoteLoader.LoadAssembly(filename, secondFileName);
		}

		public Type LoadAssemblyType(string filename)
		{
			return remoteLoader.LoadAssemblyType(filename);
		}

		/// <summary> Unloading the Business Framewwork Metadata </summary>
		public void Unload()
		{
			if (appDomain != null)
			{
				System.AppDomain.Unload(this.appDomain);
				// Clearing the field makes any later Unload call do nothing.
				this.appDomain = null;
			}
		}
	}
}
