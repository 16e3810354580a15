/*
 * Holds a named, replaceable list of node-kind definitions and looks one up by its Kind.
 */
using System.Collections.ObjectModel;

namespace Jalnora.Common.Helpers.Hierarchy.Definition
{
    public class HierarchyDefinition
    {
        protected Collection<IHierarchyItemDefinition> items = new Collection<IHierarchyItemDefinition>();

        string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// A linear search returns the first definition whose Kind equals type (ordinal,
        /// case-sensitive comparison), or null if none does. If Items has been set to null, the
        /// search throws.
        /// </summary>
        public IHierarchyItemDefinition GetDefinitionFor(string type)
        {
            foreach (IHierarchyItemDefinition it in items)
            {
                if (it.Kind == type)
                {
                    return it;
                }
            }

            return null;
        }

        public Collection<IHierarchyItemDefinition> Items
        {
            get { return items; }
            set { items = value; }
        }
    }
}
