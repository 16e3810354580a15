using System;

namespace Jalnora.Common.Helpers.Hierarchy.Definition
{
    /// <summary>
    /// Actions on a hierarchy item; combined as flags in DisabledActions.
    /// </summary>
    [Flags]
    public enum Actions
    {
        Add = 1,
        Edit = 2
    }
}
