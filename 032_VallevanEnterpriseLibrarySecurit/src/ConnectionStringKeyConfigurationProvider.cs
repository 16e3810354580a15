/*
 * Supplies a connection string to the Vallevan configuration by looking up a named entry in the
 * application's connectionStrings section.
 */
using System;
using Vallevan.Configuration;

namespace Vallevan.EnterpriseLibrary.Security.AspNetProviders
{
    public class ConnectionStringKeyConfigurationProvider : IConfigurationProvider
    {
        string m_ConnectionStringKey;

        public ConnectionStringKeyConfigurationProvider(string connectionStringKey)
        {
            m_ConnectionStringKey = connectionStringKey;
        }

        public string ConnectionString
        {
            // The key is checked and looked up on every read, not in the constructor. An empty key
            // or an unknown name therefore throws ArgumentException only when the string is first
            // needed.
            get
            {
                if (string.IsNullOrEmpty(m_ConnectionStringKey))
                {
                    throw new ArgumentException("Connection string value not specfied");
                }
                System.Configuration.ConnectionStringSettings settings =
                    System.Configuration.ConfigurationManager.ConnectionStrings[m_ConnectionStringKey];
                if (settings == null)
                {
                    throw new ArgumentException(string.Format("Connection string {0} not found in configuration file", m_ConnectionStringKey));
                }
                return settings.ConnectionString;
            }
        }
    }
}
