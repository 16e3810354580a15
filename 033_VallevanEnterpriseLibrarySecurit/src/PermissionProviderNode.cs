using System.ComponentModel;
using Microsoft.Practices.EnterpriseLibrary.Configuration.Design;

namespace Vallevan.EnterpriseLibrary.Security.Configuration.Design
{
  /// <summary>
  /// Design-time node of one permission provider entry; the console saves the data it gives.
  /// </summary>
  public abstract class PermissionProviderNode : ConfigurationNode
  {
    [Browsable(false)]
    public abstract PermissionProviderData PermissionProviderData { get; }
  }
}
