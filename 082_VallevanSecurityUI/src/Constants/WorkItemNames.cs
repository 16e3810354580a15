namespace Vallevan.Security.UI.Constants
{
    public static class WorkItemNames
    {
        /// <summary>
        /// Private copy of the prefix. It must stay in step with CommandNames.VallevanSecurity.
        /// </summary>
        private const string VallevanSecurity = "Vallevan.Security.UI.";

        public const string Users = VallevanSecurity + "Users";
        public const string Roles = VallevanSecurity + "Roles";
        /// <summary>
        /// The value ends in "PermissionEditor", not the field name, so lookups use
        /// "Vallevan.Security.UI.PermissionEditor".
        /// </summary>
        public const string RolePermissionEditor = VallevanSecurity + "PermissionEditor";
        public const string Permission = VallevanSecurity + "Permission";
        public const string PermissionType = VallevanSecurity + "PermissionType";

    }
}
