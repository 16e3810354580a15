/*
 * Sets up shared data-adapter state from configuration, then answers version and reorganization
 * questions against the configured database. The constructor installs a factory as the static
 * DataAdapterFactory.Provider and gives it the connection string and configuration source. Every
 * other member reads that static provider, so the constructor must run first.
 * GetReorganizationProvider uses the detected version to pick an entry and load a provider type
 * from assemblies in the reorganization folder. LoadDataFromXML reads XML data files into
 * generated datasets and writes them through matching adapters.
 */
using System;
using Vallevan.EnterpriseLibrary.Reorganization;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Vallevan.Reorganization;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
using Vallevan.Configuration;
using System.IO;
using System.Reflection;
using System.Xml;
using Vallevan.Data;

namespace Vallevan.EnterpriseLibrary.Security.AspNetProviders
{
  [ConfigurationElementType(typeof(AspNetReorganizationProviderData))]
  public class ReorganizationExecutionProvider : IReorganizationExecutionProvider
  {
    public ReorganizationExecutionProvider(ReorganizationExecutionProviderData data, IConfigurationSource configurationSource)
    {
      m_Data = data;
      // Provider is static, so constructing a second instance replaces the factory for all code
      // that uses DataAdapterFactory.Provider.
      DataAdapterFactory.Provider = new DynamicDataAdapterFactory(data.DataAdapterFactoryType).IDataAdapterFactory;
      ConnectedDataAdapterFactory.IVallevanConfiguration.ConfigurationProvider = new SimpleConfigurationProvider(data.ConnectionString);
      ConnectedDataAdapterFactory.EnterpriseLibraryConfigurationContext = configurationSource;
    }
    #region IReorganizationExecutionProvider Members

    /// <summary>
    /// Casts the static provider on each read; the cast fails if the configured factory type does
    /// not implement IConnectedDataAdapterFactory.
    /// </summary>
    public IConnectedDataAdapterFactory ConnectedDataAdapterFactory
    {
      get
      {
        return (IConnectedDataAdapterFactory)DataAdapterFactory.Provider;
      }
    }

    public int Version
    {
      get
      {
        // Cached after the first read, so later schema changes are not seen here, although
        // GetReorganizationProvider queries again each call.
        if (!m_Version.HasValue)
          m_Version = GetCurrentDatabaseVersion();
        return m_Version.Value;
      }
    }

    /// <summary>
    /// A row in Version gives its value. An existing but empty Version table gives LatestVersion
    /// from configuration. A failed query gives 350 when PERMISSIONTYPE is readable, otherwise 0.
    /// For example, a database with PERMISSIONTYPE and no Version table yields 350.
    /// </summary>
    private int GetCurrentDatabaseVersion()
    {
      int currentVersion = 0;
      if (IsDatabaseVersion35())
        currentVersion = 350;
      using (IDbConnection connection = this.ConnectedDataAdapterFactory.IVallevanConfiguration.GetConnection())
      {
        connection.Open();
        using (IDbCommand command = connection.CreateCommand())
        {
          command.CommandText = "Select VersionNumber From Version";
          try
          {
            using (IDataReader reader = command.ExecuteReader())
            {
              if (reader.Read())
              {
                currentVersion = reader.GetInt32(0);
              }
              else
                return int.Parse(m_Data.LatestVersion);
            }
          }
          catch (DbException)
          {
            return currentVersion;
          }
          return currentVersion;
        }
      }
    }

    private bool IsDatabaseVersion35()
    {
      using (IDbConnection connection = this.ConnectedDataAdapterFactory.IVallevanConfiguration.GetConnection())
      {
        connection.Open();
        using (IDbCommand command = connection.CreateCommand())
        {
          // Any DbException, not only a missing table, is read as "not 3.5".
          command.CommandText = "SELECT * FROM PERMISSIONTYPE";
          try
          {
            using (command.ExecuteReader())
            {
              // this should not execute, because this table does not exist in new model databases
              return true;
            }
          }
          catch (DbException)
          {
            return false;
          }
        }
      }
    }
#endregion

    public Vallevan.Reorganization.IReorganizationProvider GetReorganizationProvider()
    {
      IReorganizationProvider provider = null;
      int current = GetCurrentDatabaseVersion();
      // A database already at LatestVersion is mapped to key "0". For example, LatestVersion "400"
      // with a stored 400 looks up Versions entry "0".
      if (current == int.Parse(m_Data.LatestVersion))
        current = 0;
      DatabaseVersionData data = m_Data.Versions.Get(current.ToString());
      // ReorganizationTypeName is used as a file search pattern. Every matching file is loaded,
      // and every type assignable to IReorganizationProvider is constructed, so the last one found
      // is returned.
      foreach(string file in Directory.GetFiles(m_Data.ReorganizationFolder, data.ReorganizationTypeName))
      {
        Assembly assembly = Assembly.LoadFile(new FileInfo(file).FullName);
        foreach(Type type in assembly.GetTypes())
        {
          if (typeof(IReorganizationProvider).IsAssignableFrom(type))
          {
            provider = (IReorganizationProvider)type.GetConstructor(new Type[0]).Invoke(new object[0]);
          }
        }
      }

      if (provider == null)
        throw new InvalidOperationException("Cannot find reorganization program in " + m_Data.ReorganizationFolder);
      return provider;
    }

    public void LoadDataFromXML()
    {
      // The default string sort on full paths makes file names set the load order.
      string[] files = Directory.GetFiles(Path.Combine(m_Data.ReorganizationFolder, "Data"), "*.xml");
      Array.Sort<string>(files);

      foreach(string file in files)
      {
        FileInfo fi = new FileInfo(file);
        XmlDocument doc = new XmlDocument();
        // With no resolver, external DTDs and entities referenced by a file are not fetched.
        doc.XmlResolver = null;
        doc.Load(file);
        string typeName;
        try
        {
          // Takes the sibling after the document's first child, so the root element must be
          // preceded by a node such as the XML declaration. That element name is the dataset class
          // name.
          typeName = doc.SelectSingleNode("/").FirstChild.NextSibling.Name;
        }
        catch (Vallevan.Exception ex)
        {
          throw new ArgumentException("Cannot find dataset type for file " + file + ":" + ex.Message);
        }
        DataSet dataSet;
        try
        {
          dataSet = (DataSet)typeof(DataAdapterFactory).Assembly.CreateInstance(typeof(DataAdapterFactory).Namespace + "." + typeName);
        }
        catch
        {
          throw new InvalidOperationException("Cannot create type " + typeof(DataAdapterFactory).Namespace + "." + typeName);
        }
        // The adapter class is named by the dataset's DataAdapterName extended property and is
        // looked up in the installed factory's assembly and namespace.
        IDataAdapter adapter = (IDataAdapter)DataAdapterFactory.Provider.GetType().Assembly.CreateInstance(DataAdapterFactory.Provider.GetType().Namespace + "." + dataSet.ExtendedProperties["DataAdapterName"].ToString());
        dataSet.ReadXml(file);
        adapter.Update(dataSet);
      }
    }

    ReorganizationExecutionProviderData m_Data;
    private int? m_Version = null;
  }

  /// <summary>
  /// Returns the connection string passed to its constructor unchanged. The execution provider uses
  /// it to feed the configured connection string into the connected factory.
  /// </summary>
  public class SimpleConfigurationProvider : IConfigurationProvider
  {
    public SimpleConfigurationProvider(string connectionString)
    {
      m_ConnectionString = connectionString;
    }

    #region IConfigurationProvider Members

    public string ConnectionString
    {
      get
      {
        return m_ConnectionString;
      }
    }

    #endregion

    private string m_ConnectionString;
  }
}
