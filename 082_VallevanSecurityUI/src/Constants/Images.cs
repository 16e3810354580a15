using Vallevan.Practices.CompositeUI.UIElements;

namespace Vallevan.Security.UI.Constants
{
    /// <summary>
    /// The places of the standard commands' entries, as the work-with actions give them.
    /// </summary>
    public static class Images
    {
        public const int Insert = (int)EditorWorkWithActions.Insert;
        public const int Update = (int)EditorWorkWithActions.Update;
        public const int Delete = (int)EditorWorkWithActions.Delete;
        public const int Refresh = (int)EditorWorkWithActions.Refresh;
        public const int SaveAndClose = (int)EditorWorkWithActions.SaveAndClose;
    }
}
