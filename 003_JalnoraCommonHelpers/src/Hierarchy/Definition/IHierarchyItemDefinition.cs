/*
 * A read-only view of a node-kind definition: its name, children, default insert definition,
 * disabled actions, icon, and a way to create a node.
 */
using System.Collections.ObjectModel;
using System.Drawing;

namespace Jalnora.Common.Helpers.Hierarchy.Definition
{
    public interface IHierarchyItemDefinition
    {
        Collection<IHierarchyItemDefinition> Items { get; }
        IHierarchyItemDefinition DefaultInsertItem { get; }
        string Kind { get; }
        Actions DisabledActions { get; }
        Icon Icon { get; }
        IHierarchyItem CreateItem();
    }
}
