/*
 * A contract for creating a hierarchy item from its kind name.
 */
namespace Jalnora.Common.Helpers.Hierarchy
{
    public interface IHierarchyItemFactory
    {
        IHierarchyItem Create(string kind);
    }
}
