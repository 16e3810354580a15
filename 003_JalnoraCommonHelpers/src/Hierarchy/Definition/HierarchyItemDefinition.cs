/*
 * Describes one kind of hierarchy node: its Kind name, icon, disabled actions, child definitions,
 * and the definition used by default when inserting. The generic subclass names the kind after
 * DataType and creates nodes carrying a new DataType. Its Kind therefore matches the names that
 * HierarchyItemFactory registers and that FlatHierarchyBuilder assigns.
 */
using System.Collections.ObjectModel;
using System.Drawing;

namespace Jalnora.Common.Helpers.Hierarchy.Definition
{
    public abstract class HierarchyItemDefinitionBase : IHierarchyItemDefinition
    {
        string kind;
        IHierarchyItemDefinition defaultInsertItem;
        protected Icon icon;
        Actions disabledActions;

        Collection<IHierarchyItemDefinition> items 
            = new Collection<IHierarchyItemDefinition>();

        public abstract IHierarchyItem CreateItem();

        public virtual Icon Icon
        {
            get { return icon;}
            set { icon = value;}
        }

        public IHierarchyItemDefinition DefaultInsertItem
        {
            get { return defaultInsertItem; }
            set { defaultInsertItem = value; }
        }

        public HierarchyItemDefinitionBase(string kind, IHierarchyItemDefinition defaultChildItem)
        {
            this.kind = kind;
            defaultInsertItem = defaultChildItem;
            // When no default child is given, the definition inserts items of its own kind, so
            // DefaultInsertItem is non-null right after construction.
            if (defaultInsertItem == null)
            {
                defaultInsertItem = this;
            }
        }

        public HierarchyItemDefinitionBase(string kind)
            : this(kind, null)
        { }
    
        public virtual string Kind
        {
            get { return kind; }
        }

        public Actions DisabledActions
        {
            get { return disabledActions; }
            set { disabledActions = value; }
        }

        public Collection<IHierarchyItemDefinition> Items
        {
            get { return items; }
        }
    }

    public class HierarchyItemDefinition<DataType> : HierarchyItemDefinitionBase
        where DataType:new()
    {
        /// <summary>
        /// Kind is the simple type name without its namespace. For example,
        /// HierarchyItemDefinition&lt;RootElement&gt; gets "RootElement", and a generic DataType
        /// such as List&lt;int&gt; gives "List`1".
        /// </summary>
        public HierarchyItemDefinition(IHierarchyItemDefinition defaultChildItem)
            : base(typeof(DataType).Name, defaultChildItem)
        { }

        public override IHierarchyItem CreateItem()
        {
            string kind = Kind;

            // Each call builds a new DataType through its parameterless constructor, so created
            // nodes never share data.
            return new HierarchyItem(kind, new DataType());
        }
    }
}
