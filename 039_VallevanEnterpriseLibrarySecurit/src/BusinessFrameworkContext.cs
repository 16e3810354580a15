/*
 * Gives the MySQL data adapters their shared context by overriding the base class members to
 * return process-wide singletons: the configuration, the enterprise library configuration context
 * and cache, and the data adapter factory provider. Transactions are the exception, as each
 * request builds a new one.
 */
using Vallevan.Configuration;
using Vallevan.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
	/// <summary>
	/// Summary description for BusinessFrameworkContext.
	/// </summary>
	public class BusinessFrameworkContext : BusinessFrameworkContextBase 
	{
    /// <summary>
    /// Shared instance, created once when the type is initialized.
    /// </summary>
    public static BusinessFrameworkContext Instance = new BusinessFrameworkContext();

    public override IVallevanConfiguration VallevanConfiguration
    {
      get
      {
        return Configuration.Instance;
      }
    }
    public override object EnterpriseLibraryConfigurationSource
    {
      get
      {
        return EnterpriseLibrary.Instance.ConfigurationContext;
      }
    }
    public override object DataAdapterFactory
    {
      get
      {
        return Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory.Provider;
      }
    }
		public override IVallevanTransaction GetVallevanTransaction()
		{

		  // A new transaction object is created on every call; none is reused.
		  return new VallevanTransaction();
		}

		public override IVallevanTransaction GetVallevanTransaction(System.Data.IsolationLevel isolationLevel)
		{

			return new VallevanTransaction(isolationLevel);
		}

    public override object GetCache()
    {
      return EnterpriseLibrary.Instance.GetCache();
    }

    }
}
