using Microsoft.Practices.EnterpriseLibrary.Configuration.Design;

namespace Vallevan.EnterpriseLibrary.Security.Configuration.Design
{
  /// <summary>
  /// Design-time node of the permission providers of the "vallevanSecurityConfiguration" section;
  /// the provider nodes are its children.
  /// </summary>
  public class PermissionProviderCollectionNode : ConfigurationNode
  {
    public PermissionProviderCollectionNode()
      : base("Permission Providers")
    { }
  }
}
