namespace Vallevan.Security.UI.Permissions
{
    using Vallevan.EnterpriseLibrary.Security;

    /// <summary>
    /// A permission scope with the text the lists show for it.
    /// </summary>
    public class PermissionScopeMetaData
    {
        private PermissionScope m_Value;
        private string m_Description;

        public PermissionScopeMetaData(PermissionScope value, string description)
        {
            m_Value = value;
            m_Description = description;
        }

        public PermissionScope Value
        {
            get { return m_Value; }
        }

        public string Description
        {
            get { return m_Description; }
        }

        /// <summary>
        /// Every scope, in the order of their values.
        /// </summary>
        public static PermissionScopeMetaData[] GetData()
        {
            return new PermissionScopeMetaData[] {
                new PermissionScopeMetaData(PermissionScope.Transaction, "Transaction"),
                new PermissionScopeMetaData(PermissionScope.DataSource, "Data Source"),
                new PermissionScopeMetaData(PermissionScope.Process, "Process"),
                new PermissionScopeMetaData(PermissionScope.WebPage, "Web Page") };
        }
    }
}
