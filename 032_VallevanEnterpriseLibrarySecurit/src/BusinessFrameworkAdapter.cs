/*
 * Connects the permission provider to the Vallevan business framework by installing a shared data
 * adapter factory and locating the framework context. Initialize builds a factory from a type name
 * and sets it as the static DataAdapterFactory.Provider. It then gives that factory a connection
 * string key and an Enterprise Library configuration source, and last scans the factory's assembly
 * for a BusinessFrameworkContextBase subclass. The other members rely on that order:
 * InvalidateCache uses the context found there, while LoadDataFromXML,
 * GetConnectedDataAdapterFactory and GetReorganization read the static provider. Types are found
 * by reflection, either by naming convention or by base type.
 */
using System;
using Vallevan.EnterpriseLibrary.Security;
using System.Security.Principal;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Vallevan.EnterpriseLibrary.Security.AspNetProviders.Configuration;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.AspNetProviders
{
    class BusinessFrameworkAdapter
    {
        /// <summary>
        /// Set by GetContextBase during Initialize and null until then, so InvalidateCache must not
        /// run before Initialize.
        /// </summary>
        Vallevan.Configuration.BusinessFrameworkContextBase m_BusinessFrameworkContextBase;

        /// <summary>
        /// Resolves an Enterprise Library configuration source from an optional file name, then
        /// hands off to the overload that takes the source.
        /// </summary>
        public void Initialize(string typeName, string connectionStringName, string entepriseLibraryConfiguration)
        {
            IConfigurationSource provider;
            // With no file name the default source from ConfigurationSourceFactory is used.
            // Otherwise the name is resolved against the folder of the application's configuration
            // file, so site/web.config plus "security.config" reads site/security.config.
            if (String.IsNullOrEmpty(entepriseLibraryConfiguration))
                provider = ConfigurationSourceFactory.Create();
            else
                provider = new FileConfigurationSource(System.IO.Path.Combine(new System.IO.FileInfo(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile).Directory.FullName, entepriseLibraryConfiguration));
            Initialize(typeName, connectionStringName, provider);
        }

        public void Initialize(string typeName, string connectionStringName, IConfigurationSource configurationSource)
        {
            // This assignment must come first: GetConnectedDataAdapterFactory casts this Provider
            // and GetContextBase scans its assembly. Because Provider is static, every adapter
            // shares it and the latest Initialize decides which factory is used.
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory.Provider =
                new Vallevan.EnterpriseLibrary.Security.Database.DataSets.DynamicDataAdapterFactory(typeName).IDataAdapterFactory;

            Vallevan.Configuration.IConnectedDataAdapterFactory connectedDataAdapterFactory = GetConnectedDataAdapterFactory();

            // Only the connection string name is stored; the string itself is looked up in the
            // application's connectionStrings section when it is read.
            connectedDataAdapterFactory.IVallevanConfiguration.ConfigurationProvider =
                new ConnectionStringKeyConfigurationProvider(connectionStringName);

            connectedDataAdapterFactory.EnterpriseLibraryConfigurationContext = configurationSource;

            // Runs last and throws InvalidOperationException if the factory's assembly holds no
            // context type.
            GetContextBase();
        }

        private void GetContextBase()
        {
            // Only the assembly that holds the factory type is searched. The first subclass found
            // wins, and it needs a public parameterless constructor.
            foreach (Type type in Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory.Provider.GetType().Assembly.GetTypes())
            {
                if (type.IsSubclassOf(typeof(Vallevan.Configuration.BusinessFrameworkContextBase)))
                {
                    m_BusinessFrameworkContextBase =
                        (Vallevan.Configuration.BusinessFrameworkContextBase)type.GetConstructor(new Type[0]).Invoke(new object[0]);
                    break;
                }
            }
            if (m_BusinessFrameworkContextBase == null)
            {
                throw new InvalidOperationException("Cannot get BusinessFrameworkContext from VallevanLibrary");
            }
        }

        public void InvalidateCache()
        {
            // GetCache's result is cast directly to Cache, so it must be that type or null; a null
            // cache is skipped without error.
            Caching.Cache cache = (Caching.Cache)m_BusinessFrameworkContextBase.GetCache();
            if (cache != null)
            {
                cache.Flush();
            }
        }

        /// <summary>
        /// Imports every .xml file in the folder by matching its file name to a generated DataSet
        /// and data adapter pair, then writes the rows through the adapter.
        /// </summary>
        public void LoadDataFromXML(string folder)
        {
            foreach (string file in System.IO.Directory.GetFiles(folder, "*.xml"))
            {
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(file);
                // Strips the extension, so "Permission.xml" gives "Permission". That selects
                // PermissionDataSet in the DataSet namespace and PermissionDataAdapter in the
                // provider's namespace.
                string dataSetName = fileInfo.Name.Substring(0, fileInfo.Name.Length - fileInfo.Extension.Length);
                // Assembly.CreateInstance returns null when no type has that name, so each file
                // must match both a DataSet type and an adapter type.
                System.Data.DataSet ds = (System.Data.DataSet)
                    typeof(Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory).Assembly.CreateInstance(
                        typeof(Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory).Namespace + "." +
                        dataSetName + "DataSet");
                System.Data.IDataAdapter da = (System.Data.IDataAdapter)
                    Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory.Provider.GetType().Assembly.CreateInstance(
                        Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory.Provider.GetType().Namespace + "." +
                        dataSetName + "DataAdapter");
                // ReadXml loads the rows as added rows, so the following Update inserts them.
                ds.ReadXml(file);
                da.Update(ds);
            }
        }

        /// <summary>
        /// Exposes the static provider through the connected factory interface; the cast throws
        /// InvalidCastException if the installed factory does not implement it.
        /// </summary>
        public Vallevan.Configuration.IConnectedDataAdapterFactory GetConnectedDataAdapterFactory()
        {
            return (Vallevan.Configuration.IConnectedDataAdapterFactory)Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory.Provider;
        }

        /// <summary>
        /// Maps a database engine to the base name of its executable. DB2ISeries is mapped
        /// explicitly, and every other engine uses its enum name.
        /// </summary>
        private string GetDatabaseExecutableFileName(Vallevan.Configuration.DatabaseEngineType databaseEngineType)
        {
            if (databaseEngineType == Vallevan.Configuration.DatabaseEngineType.DB2ISeries)
            {
                return "DB2ISeries";
            }
            return databaseEngineType.ToString();
        }

        /// <summary>
        /// Loads the reorganization program named after the configured database engine from
        /// baseFolder, then creates the IReorganizationProvider type it contains.
        /// </summary>
        public Vallevan.Reorganization.IReorganizationProvider GetReorganization(string baseFolder)
        {
            Vallevan.Reorganization.IReorganizationProvider ret = null;
            Vallevan.Configuration.DatabaseEngineType databaseType = GetConnectedDataAdapterFactory().IVallevanConfiguration.DatabaseEngineType;
            // The pattern has no wildcard, so an engine named X matches at most the single file
            // X.exe.
            foreach (string dll in System.IO.Directory.GetFiles(baseFolder, GetDatabaseExecutableFileName(databaseType) + ".exe"))
            {
                System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFile(new System.IO.FileInfo(dll).FullName);
                foreach (Type type in assembly.GetTypes())
                {
                    // There is no break, so if several types qualify, the last one created is
                    // returned; each one needs a public parameterless constructor.
                    if (typeof(Vallevan.Reorganization.IReorganizationProvider).IsAssignableFrom(type))
                    {
                        ret = (Vallevan.Reorganization.IReorganizationProvider)type.GetConstructor(new Type[0]).Invoke(new object[0]);
                    }
                }
            }
            // A missing executable and an assembly without a matching type both end here.
            if (ret == null)
            {
                throw new InvalidOperationException("Cannot find reorganization program in " + baseFolder);
            }
            return ret;

        }
    }
}
