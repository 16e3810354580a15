/*
 * String constants for command names. The ImportPermissions value matches the command name that
 * PermissionWorkWithWorkItem registers.
 */
using Vallevan.Security.UI.Permissions;

namespace Vallevan.Security.UI.ImportPermissions.Constants
{
    public static class CommandNames
    {
        public const string WorkWithPermissions = "Vallevan.Security.UI.WorkWithPermissions";
        public const string WorkWithPermissionTypes = "Vallevan.Security.UI.WorkWithPermissionsTypes";
        public const string ImportPermissions = "ImportPermissions";
    }
}
