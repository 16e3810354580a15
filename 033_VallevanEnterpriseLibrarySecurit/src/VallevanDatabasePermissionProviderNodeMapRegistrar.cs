/*
 * Tells the design tool that VallevanDatabasePermissionProviderData entries are edited through
 * VallevanDatabasePermissionProviderNode, and allows several such entries.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Configuration.Design;
using Vallevan.EnterpriseLibrary.Security.Configuration;

namespace Vallevan.EnterpriseLibrary.Security.AspNetProviders.Configuration.Design
{
  internal sealed class VallevanDatabasePermissionProviderNodeMapRegistrar : NodeMapRegistrar
  {
    public VallevanDatabasePermissionProviderNodeMapRegistrar(IServiceProvider serviceProvider)
      : base(serviceProvider)
    { }

    public override void Register()
    {
      // The display name comes first, followed by the node type and then the data type it maps to.
      AddMultipleNodeMap("ValleVan Database Permission Provider",
        typeof(VallevanDatabasePermissionProviderNode),
        typeof(VallevanDatabasePermissionProviderData)
      );
    }
  }
}
