/*
 * Names where an item is placed relative to a reference item: root, first or last child, after or
 * before.
 */
namespace Jalnora.Common.Controls.Editors
{
    public enum RefTypeEnum
    {
        ROOT         = 0,
        FIRST_CHILD_OF  = 1,
        LAST_CHILD_OF  = 2,
        AFTER        = 3,
        BEFORE       = 4
    }
}
