/*
 * Registers the design-tool commands for the database permission provider node: a command that
 * adds any number of these nodes under a permission provider collection node, plus the standard
 * commands for the node itself.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Configuration.Design;
using Vallevan.EnterpriseLibrary.Security.Configuration.Design;

namespace Vallevan.EnterpriseLibrary.Security.AspNetProviders.Configuration.Design
{
  internal sealed class VallevanDatabasePermissionProviderCommandRegistar : CommandRegistrar
  {
    public VallevanDatabasePermissionProviderCommandRegistar(IServiceProvider serviceProvider)
      : base(serviceProvider)
    { }

    public override void Register()
    {
      // The first type is the node that gets created, and the second is the parent node type it
      // can be added under.
      AddMultipleChildNodeCommand("ValleVan Database Permission Provider",
          "Status",
          typeof(VallevanDatabasePermissionProviderNode),
          typeof(PermissionProviderCollectionNode));

      AddDefaultCommands(typeof(VallevanDatabasePermissionProviderNode));
    }
  }
}
