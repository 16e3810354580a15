/*
 * Resolves the security connection string in order of preference: a "Vallevan.Security" entry in
 * connectionStrings, then the same key in appSettings, then a value stored by SetConnectionString.
 */
using System;
using System.Configuration;
using Vallevan.Configuration;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2 {
	public class DefaultConfigurationProvider : IConfigurationProvider, Vallevan.Configuration.IConfigurationProvider {
		private string m_ConnectionString ;

		public void SetConnectionString(String sConnStr)
		{
		      m_ConnectionString = sConnStr ;

		}

		public string ConnectionString {
			get {
				string ret = null;
				if (ConfigurationManager.ConnectionStrings["Vallevan.Security"] != null) {
					ret = ConfigurationManager.ConnectionStrings["Vallevan.Security"].ConnectionString;
				} else if (ConfigurationManager.AppSettings["Vallevan.Security"] != null) {
					ret = ConfigurationManager.AppSettings["Vallevan.Security"];
				}
				// A stored value is used only when neither configuration entry exists. If it is
				// null or empty too, the literal "Provider" is returned instead of null.
				if( ret == null) {
				   if ( m_ConnectionString == null || m_ConnectionString.Length == 0) {
					ret = "Provider";
				   }else {
					ret = m_ConnectionString;                  
				   }
				}
				return ret;
			}
		}
	}
}
