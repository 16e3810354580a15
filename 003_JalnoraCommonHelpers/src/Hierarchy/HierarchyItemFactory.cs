using System.Collections.Generic;

namespace Jalnora.Common.Helpers.Hierarchy
{
    public class HierarchyItemFactory : IHierarchyItemFactory
    {
        public void AddType<TypeItem>()
            where TypeItem: new()
        {
            if (items.ContainsKey(typeof(TypeItem).Name) == false)
            {
                items.Add(typeof(TypeItem).Name, new HierarchyItem(new TypeItem()));
            }
        }

        public IHierarchyItem Create(string kind)
        {
            HierarchyItem item;
            items.TryGetValue(kind, out item);

            return item ;
        }

        private Dictionary<string, HierarchyItem> items = new Dictionary<string, HierarchyItem>();
    }
}
