using System.Configuration;
using Vallevan.Configuration;
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL {
    public class DefaultConfigurationProvider : IConfigurationProvider, Vallevan.Configuration.IConfigurationProvider {
        #region SetConnectionString
        private string m_ConnectionString = null;
        public void SetConnectionString(string sConnStr){
            m_ConnectionString = sConnStr;
        }
        #endregion
        /// <summary>
        /// The lookup order is the "Vallevan.Security" connection string, then the
        /// "Vallevan.Security" app setting, then the value from SetConnectionString. If none of
        /// these is set, it returns the literal "Provider".
        /// </summary>
        public string ConnectionString {
            get {
		    string sConnStrRet = null;
		    if (ConfigurationManager.ConnectionStrings["Vallevan.Security"] !=null)
		    {
  			   	  sConnStrRet =  ConfigurationManager.ConnectionStrings["Vallevan.Security"].ConnectionString;
		    }
		    else
		    {
			    if(ConfigurationManager.AppSettings["Vallevan.Security"] != null) 
			    {
			     sConnStrRet = ConfigurationManager.AppSettings["Vallevan.Security"];
			    } 
		    }

		    if(sConnStrRet == null)
		    {
			    // An empty string passed to SetConnectionString counts as unset.
			    return (m_ConnectionString == null || m_ConnectionString.Length == 0)? "Provider" : m_ConnectionString;
		    }
		    else
		    {
			    return sConnStrRet;
		    }

            }
        }
    }
}
