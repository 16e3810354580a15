/*
 * Names UI extension sites; Security has the same text as CommandNames.Security.
 */
namespace Vallevan.Security.UI.Constants
{
    public static class UIExtensionSiteNames
    {
        public const string Security = "Security";

        
    }
}
