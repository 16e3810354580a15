/*
 * Holds state entry names, so code shares one "WorkWithList" key.
 */
namespace Vallevan.Security.UI.Constants
{
    public static class StateEntryNames
    {
        public const string WorkWithList = "WorkWithList";
    }
}
