/*
 * Permission name constants, of which ManageSecurity holds the readable name "Manage Security".
 */
namespace Vallevan.Security.UI.Constants
{
    public static class PermissionNames
    {
        public const string Permissions = "";
        public const string PermissionType = "";

        public const string Role = "";
        public const string User = "";
        public const string ManageSecurity = "Manage Security";
    }
}
