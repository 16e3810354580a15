/*
 * Turns a deserialized Actions object into a tree of hierarchy items, and supplies a minimal item
 * definition whose kind is the name it was given. Construct makes a root item that wraps a
 * RootElement and adds one child per Action. Each child is tagged with the kind "Action", so it
 * pairs with a definition built under that same name.
 */
using Jalnora.Common.Helpers.Hierarchy;
using Vallevan.Actions;

namespace ActionEditorControl
{
    public class ActionHierarchyBuilder : IHierarchyBuilder
    {
        #region IHierarchyBuilder Members

        /// <summary>
        /// Data that is not an Actions object, including null, yields a root with no children.
        /// </summary>
        public IHierarchyItem Construct(string name, object data)
        {
            Vallevan.Actions.Actions actions = data as Vallevan.Actions.Actions;
            HierarchyItem root = new HierarchyItem(new RootElement("Actions"));
            if (actions != null && actions.Action != null)
            {
                // Actions.Action is null when the XML held no Action elements, and that
                // gives an empty root.
                foreach (var action in actions.Action)
                {
                    root.Items.Add(new HierarchyItem("Action", action));
                }
            }


            return root;
        }

        #endregion
    }

    public class DefaultHierarchyDefinition : Jalnora.Common.Helpers.Hierarchy.Definition.HierarchyItemDefinitionBase
    {
        private string name;

        public DefaultHierarchyDefinition(string name)
            : base(name)
        {
            this.name = name;
        }

        #region HierarchyItemDefinitionBase Members

        public override IHierarchyItem CreateItem()
        {
            return null;
        }

        public override string Kind
        {
            get { return this.name; }
        }

        #endregion
    }
}
