using System;
using System.Collections.Generic;

namespace Vallevan.AbstractRepresentation.BC
{
    /// <summary>
    /// A level of a business component: its attributes and sublevels in order, and the table it
    /// is stored in.
    /// </summary>
    public class Level : IBusinessComponentItem
    {
        private string name;
        private string description = "";
        private List<IBusinessComponentItem> items = new List<IBusinessComponentItem>();
        private Table associatedTable;

        public Level(string name)
        {
            this.name = name;
        }

        public String Name
        {
            get { return name; }
        }

        public BusinessComponentItemType Type
        {
            get { return BusinessComponentItemType.Level; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// True for the component's root level.
        /// </summary>
        public bool IsRoot { get; set; }

        public List<IBusinessComponentItem> Items
        {
            get { return items; }
        }

        public Table AssociatedTable
        {
            get { return associatedTable; }
            set { associatedTable = value; }
        }

        /// <summary>
        /// How deep the level goes: 1 for a level without sublevels.
        /// </summary>
        public int GetLevelCount()
        {
            int count = 0;
            foreach (IBusinessComponentItem item in items)
            {
                Level level = item as Level;
                if (level != null)
                    count = Math.Max(count, level.GetLevelCount());
            }
            return count + 1;
        }

        /// <summary>
        /// Finds the attribute by name (ignoring case) in this level and then in its sublevels;
        /// level is the one holding it. Returns null when there is none.
        /// </summary>
        public AttributeItem GetAttribute(string attributeName, out Level level)
        {
            foreach (IBusinessComponentItem item in items)
            {
                AttributeItem attribute = item as AttributeItem;
                if (attribute != null && string.Compare(attribute.Name, attributeName, true) == 0)
                {
                    level = this;
                    return attribute;
                }
            }
            foreach (IBusinessComponentItem item in items)
            {
                Level subLevel = item as Level;
                if (subLevel != null)
                {
                    AttributeItem attribute = subLevel.GetAttribute(attributeName, out level);
                    if (attribute != null)
                        return attribute;
                }
            }
            level = null;
            return null;
        }
    }
}
