using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;

using Vallevan.Configuration;
using Vallevan.Data;
using Vallevan.EnterpriseLibrary.Security.Configuration;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters
{
  /// <summary>
  /// Summary description for Util.
  /// </summary>
  public class Util
  {
    public static string AddApplication()
    {
      // This requires three things: the registered provider implements
      // IConnectedDataAdapterFactory, the configuration has a "vallevanSecurityConfiguration"
      // section, and that section has a "PermissionProvider" entry. If any is missing, a cast or
      // null dereference throws before anything is written.
      IConfigurationSource configurationSource = (IConfigurationSource)((IConnectedDataAdapterFactory)Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory.Provider).EnterpriseLibraryConfigurationContext;
      VallevanSecuritySettings vallevanSecuritySettings = (VallevanSecuritySettings)configurationSource.GetSection("vallevanSecurityConfiguration");
      
      PermissionProviderData data = (PermissionProviderData)vallevanSecuritySettings.PermissionProviders.Get("PermissionProvider");
      string appName = ((string)(data.GetPropertyValue("applicationName")));
      
      IApplicationDataAdapter applicationDataAdapter = Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory.GetApplicationDataAdapter();
      ApplicationDataSet applData = new ApplicationDataSet();
      applData.Application.AddApplicationRow(appName,appName);
      // A duplicate key means the application is already registered. The method therefore still
      // returns the name and can be called repeatedly, while any other failure propagates.
      try
      {
        applicationDataAdapter.Update(applData);
      }
      catch (DuplicateKeyException)
      {
      }
      return appName;
    }

  }
}
