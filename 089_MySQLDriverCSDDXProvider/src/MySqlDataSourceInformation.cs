/*
 * Supplies properties for a Visual Studio data connection and adds DefaultSchema, which
 * RetrieveValue fetches with a query when the provider object is a SqlConnection. The other
 * overrides only call the base class.
 */
using System;
using System.Data.SqlClient;
using Microsoft.VisualStudio.Data;

using OLEDB = System.Runtime.InteropServices.ComTypes;
using HRESULT = System.Int32;


namespace MySQLDriverCS.DDXProvider
{
    class MySqlDataSourceInformation : DataSourceInformation
    {
        public MySqlDataSourceInformation()
        {
            // Declares DefaultSchema so the name is known here; RetrieveValue supplies its value.
            AddProperty("DefaultSchema");
        }

        public override object this[string propertyName]
        {
            get
            {
                return base[propertyName];
            }
        }

        public override Boolean Contains(string propertyName)
        {
            return base.Contains(propertyName);
        }

        /// <summary>
        /// Called when the site (owning object) is attached or detached.
        /// </summary>
        protected override void OnSiteChanged(EventArgs e)
        {
            base.OnSiteChanged(e);
        }

        public override string ToString()
        {
            return base.ToString();
        }

        protected override object RetrieveValue(string propertyName)
        {
            // The match ignores case, so "defaultschema" takes this branch too.
            if (propertyName.Equals("DefaultSchema", StringComparison.InvariantCultureIgnoreCase))
            {
                // The query needs an open connection, which stays open afterwards.
                if (Connection.State != DataConnectionState.Open)
                {
                    Connection.Open();
                }

                // Any other provider type casts to null and skips the query.
                System.Data.SqlClient.SqlConnection dbConnection = (ConnectionSupport.ProviderObject as System.Data.SqlClient.SqlConnection);
                if (null != dbConnection)
                {
                    System.Data.SqlClient.SqlCommand cmd = dbConnection.CreateCommand();
                    // A SqlException is swallowed and control falls through to the base lookup.
                    try
                    {
                        cmd.CommandText = "SELECT SCHEMA_NAME()";
                        // A non-string result such as DBNull returns null here rather than falling
                        // back.
                        return (cmd.ExecuteScalar() as string);
                    }
                    catch (SqlException)
                    { }
                }
            }
            return base.RetrieveValue(propertyName);
        }
    }
}
