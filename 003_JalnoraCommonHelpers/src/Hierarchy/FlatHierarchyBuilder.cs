/*
 * Builds a two-level tree: a root wrapping a RootElement named name, plus one child per element of
 * data when data is enumerable.
 */
using System.Collections;
using System.Collections.Generic;

namespace Jalnora.Common.Helpers.Hierarchy
{
    public class FlatHierarchyBuilder : IHierarchyBuilder
    {
        public IHierarchyItem Construct(string name, object data)
        {
            HierarchyItem rootItem = new HierarchyItem(typeof(RootElement).Name, new RootElement(name));
            rootItem.Name = name;

            // Null or non-enumerable data gives a childless root. A string counts as enumerable,
            // so "ab" yields two children of kind Char, and a null element throws at GetType.
            if (data is IEnumerable)
            {
                IEnumerable items = data as IEnumerable;

                foreach (object o in items)
                {
                    HierarchyItem item = new HierarchyItem(o.GetType().Name, o);
                    item.Parent = rootItem;
                    rootItem.Items.Add(item);
                }
            }

            return rootItem;
        }
    }
}
