namespace Vallevan.Security.UI.Constants
{
    /// <summary>
    /// Names of the standard commands of the lists and forms.
    /// </summary>
    public static class Command
    {
        public const string Tasks = "Tasks";
        public const string Insert = "Insert";
        public const string Update = "Update";
        public const string Delete = "Delete";
        public const string Refresh = "Refresh";
        public const string Select = "Select";
        public const string Save = "Save";
        public const string SaveAndClose = "SaveAndClose";
        public const string SaveAndNew = "SaveAndNew";
    }
}
