/*
 * Design-time node that shows one database permission provider in the configuration tool and turns
 * its editable properties back into a VallevanDatabasePermissionProviderData. The node copies the
 * name, application name, connection string name and factory type out of the data it is built
 * from. Each read of PermissionProviderData builds a new data object from these. An optional link
 * to a connection string node is kept current through that node's Removed and Renamed events, and
 * Dispose detaches those handlers.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Configuration.Design;
using Vallevan.EnterpriseLibrary.Security.Configuration.Design;
using Vallevan.EnterpriseLibrary.Security.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Data.Configuration.Design;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

namespace Vallevan.EnterpriseLibrary.Security.AspNetProviders.Configuration.Design
{
  public class VallevanDatabasePermissionProviderNode : PermissionProviderNode
  {
    #region Private Members
    /// <summary>
    /// These defaults fill the data object built when the node is created with no data.
    /// </summary>
    private const string defaultName = "ValleVanPermissionProvider";
    private const string defaultApplicationName = "VallevanApplication";
    private const string defaultDataAdapterFactoryTypeName = "Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.SqlServer.SimpleDataAdapterFactory, Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.SqlServer, Version=4.0.0.0, Culture=neutral, PublicKeyToken=387f38cffbc45540";
    private const string defaultConnectionStringName = "Vallevan.Security";
    private string m_ConnectionStringName;
    private string m_ApplicationName;
    private Type m_DataAdapterFactoryTypeName;
    private string m_DataAdapterFactoryTypeString;
    private ConnectionStringSettingsNode m_ConnectionStringSettingsNode;

    EventHandler<ConfigurationNodeChangedEventArgs> onConnectionStringNodeRemoved;
    EventHandler<ConfigurationNodeChangedEventArgs> onConnectionStringNodeRenamed;
    #endregion

    #region Constructors
    public VallevanDatabasePermissionProviderNode()
      : this(new VallevanDatabasePermissionProviderData(defaultName, defaultConnectionStringName, defaultApplicationName, defaultDataAdapterFactoryTypeName))
    { }


    public VallevanDatabasePermissionProviderNode(VallevanDatabasePermissionProviderData data)
    {
      if (data == null) throw new ArgumentNullException("azManAuthorizationProviderData");

      //From ConfigurationNode
      this.Rename(data.Name);

      this.m_ApplicationName = data.ApplicationName;

      this.m_ConnectionStringName = data.ConnectionStringName;
      // Type.GetType returns null when the type cannot be loaded, so the raw string is also kept,
      // and PermissionProviderData falls back to it.
      this.m_DataAdapterFactoryTypeName = Type.GetType(data.DataAdapterFactoryType);
      this.m_DataAdapterFactoryTypeString = data.DataAdapterFactoryType;

      // Each handler is created once and stored so the same delegate instance can be attached
      // through CreateReference and later detached in Dispose.
      onConnectionStringNodeRemoved = new EventHandler<ConfigurationNodeChangedEventArgs>(OnConnectionStringNodeRemoved);
      onConnectionStringNodeRenamed = new EventHandler<ConfigurationNodeChangedEventArgs>(OnConnectionStringNodeRenamed);
    }
    #endregion

    /// <summary>
    /// Unsubscribes from the linked connection string node so that node no longer references this
    /// one or calls into it after disposal.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.m_ConnectionStringSettingsNode != null)
      {
        this.m_ConnectionStringSettingsNode.Removed -= this.onConnectionStringNodeRemoved;
        this.m_ConnectionStringSettingsNode.Renamed -= this.onConnectionStringNodeRenamed;
      }
      base.Dispose(disposing);
    }

    #region Properties
    #region VallevanAuthorizationProvider Members

    [System.ComponentModel.Description("Application Name")]
    [System.ComponentModel.Category("General")]
    [Microsoft.Practices.EnterpriseLibrary.Configuration.Design.Validation.Required]
    public string ApplicationName
    {
      get { return m_ApplicationName; }
      set { m_ApplicationName = value; }
    }

    /// <summary>
    /// Setting this directly does not change DatabaseInstance; the two are brought into step only
    /// when DatabaseInstance is set or the linked node is renamed.
    /// </summary>
    [System.ComponentModel.Category("General")]
    [Microsoft.Practices.EnterpriseLibrary.Configuration.Design.Validation.Required]
    [System.ComponentModel.Description("Name of the connection string entry")]
    public string ConnectionStringName
    {
      get { return m_ConnectionStringName; }
      set { m_ConnectionStringName = value; }
    }

    [ReferenceType(typeof(ConnectionStringSettingsNode))]
    [System.ComponentModel.Description("Database Instance Description")]
    [System.ComponentModel.Editor(typeof(Microsoft.Practices.EnterpriseLibrary.Configuration.Design.ReferenceEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [Microsoft.Practices.EnterpriseLibrary.Configuration.Design.Validation.Required]
    [System.ComponentModel.Category("Category")]
    public ConnectionStringSettingsNode DatabaseInstance
    {
      get { return m_ConnectionStringSettingsNode; }
      set
      {
        // CreateReference moves the Removed and Renamed handlers from the previously linked node
        // to the new one and returns the new node, or null when value is null.
        this.m_ConnectionStringSettingsNode = Microsoft.Practices.EnterpriseLibrary.Configuration.Design.LinkNodeHelper.CreateReference<ConnectionStringSettingsNode>(
            this.m_ConnectionStringSettingsNode,
            value,
            this.onConnectionStringNodeRemoved,
            this.onConnectionStringNodeRenamed);

        // Keeps the stored name in step with the link. For example, linking a node named
        // Vallevan.Security sets ConnectionStringName to Vallevan.Security, and clearing the link
        // sets it to an empty string.
        this.m_ConnectionStringName = (this.m_ConnectionStringSettingsNode == null) ? string.Empty : this.m_ConnectionStringSettingsNode.Name;

      }
    }

    /// <summary>
    /// Drops the link when the referenced node is removed, while ConnectionStringName keeps its
    /// last value.
    /// </summary>
    private void OnConnectionStringNodeRemoved(object sender, ConfigurationNodeChangedEventArgs e)
    {
      m_ConnectionStringSettingsNode = null;
    }

    /// <summary>
    /// Copies the renamed node's new name so the built data refers to its current name.
    /// </summary>
    private void OnConnectionStringNodeRenamed(object sender, ConfigurationNodeChangedEventArgs e)
    {
      m_ConnectionStringName = e.Node.Name;
    }

    /// <summary>
    /// The type editor offers only types deriving from IDataAdapterFactory.
    /// </summary>
    [System.ComponentModel.Description("Name of the assembly containing the DataAdapterFactory")]
    [Microsoft.Practices.EnterpriseLibrary.Configuration.Design.Validation.Required]
    [BaseType(typeof(IDataAdapterFactory))]
    [System.ComponentModel.Editor(typeof(TypeSelectorEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [System.ComponentModel.Category("General")]
    public Type DataAdapterFactoryTypeName
    {
      get { return m_DataAdapterFactoryTypeName; }
      set { m_DataAdapterFactoryTypeName = value; }
    }

    #endregion

    /// <summary>
    /// Hidden from the property grid because it is derived from the other properties.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override PermissionProviderData PermissionProviderData
    {
      get
      {
        // Built fresh on each read from the current property values; a null factory type falls
        // back to the type name originally supplied.
        string factoryTypeName = (this.DataAdapterFactoryTypeName == null) ? this.m_DataAdapterFactoryTypeString : this.DataAdapterFactoryTypeName.AssemblyQualifiedName;
        return new VallevanDatabasePermissionProviderData(this.Name, this.ConnectionStringName, this.ApplicationName, factoryTypeName);
      }
    }
    #endregion
  }
}
