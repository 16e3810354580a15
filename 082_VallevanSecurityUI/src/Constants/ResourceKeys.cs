namespace Vallevan.Security.UI.Constants
{
    /// <summary>
    /// Keys of the messages resource.
    /// </summary>
    public static class ResourceKeys
    {
        public const string captionSaveAndClose = "captionSaveAndClose";
    }
}
