/*
 * A contract for turning arbitrary data into a named tree of hierarchy items.
 */
namespace Jalnora.Common.Helpers.Hierarchy
{
    public interface IHierarchyBuilder
    {
        IHierarchyItem Construct(string name, object data);
    }
}
