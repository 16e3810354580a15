/*
 * Registers node types by their simple type name, and for a kind creates a HierarchyItem wrapping
 * a new instance of the registered type.
 */
using System.Collections.Generic;

namespace Jalnora.Common.Helpers.Hierarchy
{
    public class HierarchyItemFactory : IHierarchyItemFactory
    {
        public void AddType<TypeItem>()
            where TypeItem: new()
        {
            // Repeated or same-named registrations are ignored, so the first type registered under
            // a name wins.
            if (items.ContainsKey(typeof(TypeItem).Name) == false)
            {
                items.Add(typeof(TypeItem).Name, () => new HierarchyItem(new TypeItem()));
            }
        }

        public IHierarchyItem Create(string kind)
        {
            System.Func<HierarchyItem> factory;
            HierarchyItem item = null;
            // An unknown kind returns null instead of throwing.
            if (items.TryGetValue(kind, out factory))
            {
                item = factory();
            }

            return item ;
        }

        private Dictionary<string, System.Func<HierarchyItem>> items = new Dictionary<string, System.Func<HierarchyItem>>();
    }
}
