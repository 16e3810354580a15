/*
 * String constants for command names. The qualified ones share the VallevanSecurity prefix, while
 * Unlock, ResetPassword, Security, ImportPermissions and Roles are bare names.
 */
namespace Vallevan.Security.UI.Constants
{
    public static class CommandNames
    {
        /// <summary>
        /// Prefix for the fully qualified command names. For example, WorkWithUsers is
        /// "Vallevan.Security.UI.WorkWithUsers".
        /// </summary>
        public const string VallevanSecurity = "Vallevan.Security.UI.";

        public const string WorkWithUsers = VallevanSecurity + "WorkWithUsers";
        public const string ChangePassword = VallevanSecurity + "ChangePassword";
        public const string PasswordRecovery = VallevanSecurity + "PasswordRecovery";
        public const string EditUserInformation = VallevanSecurity + "EditUserInformation";

        public const string ManageRolePermissions = VallevanSecurity + "ManageRolePermissions";

        public const string WorkWithRoles = VallevanSecurity + "WorkWithRoles";
        
        /// <summary>
        /// Unlock, ResetPassword and Roles carry no prefix, so they match the bare command names
        /// "Unlock", "ResetPassword" and "Roles" that UsersWorkWithWorkItem registers.
        /// </summary>
        public const string Unlock = "Unlock";

        public const string ResetPassword = "ResetPassword";

        public const string Security = "Security";
        public const string ImportPermissions = "ImportPermissions";
        public const string Roles = "Roles";

       
    }
}
