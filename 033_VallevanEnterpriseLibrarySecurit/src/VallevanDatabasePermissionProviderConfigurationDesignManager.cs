/*
 * Entry point for plugging the database permission provider into the configuration design tool.
 * Register passes the same service provider to the node-map registrar and then to the command
 * registrar, and runs each one.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Configuration.Design;

namespace Vallevan.EnterpriseLibrary.Security.AspNetProviders.Configuration.Design
{
  public class VallevanDatabasePermissionProviderConfigurationDesignManager : ConfigurationDesignManager
  {
    #region Constructors
    public VallevanDatabasePermissionProviderConfigurationDesignManager()
    { }
    #endregion

    #region ConfigurationDesignManager Members

    public override void Register(IServiceProvider serviceProvider)
    {
      // Maps the node type to its data type so configuration entries of that data type are shown
      // as these nodes.
      VallevanDatabasePermissionProviderNodeMapRegistrar nodeMapRegistrar = new VallevanDatabasePermissionProviderNodeMapRegistrar(serviceProvider);
      nodeMapRegistrar.Register();
      VallevanDatabasePermissionProviderCommandRegistar commandRegistrar = new VallevanDatabasePermissionProviderCommandRegistar(serviceProvider);
      commandRegistrar.Register();
    }
    #endregion

  }
}
