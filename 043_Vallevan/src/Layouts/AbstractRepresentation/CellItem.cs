/*
 * Holds one table cell of a saved layout as XML: its placed items and its column and row spans.
 * Each item is written under an element named for its kind.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Vallevan.Layouts.AbstractRepresentation
{
    /// <summary>
    /// One cell of a layout table, with the items placed in it and how many columns and rows it
    /// spans.
    /// </summary>
    public class CellItem
    {
        private List<Item> controls = new List<Item>();
        private int columnSpan = 1;
        private int rowSpan = 1;

        /// <summary>
        /// Each element name maps to one concrete Item type, so deserializing rebuilds the right
        /// subclass. An Item subclass not listed here cannot be written by the XML serializer.
        /// </summary>
        [XmlArrayItem("Field", typeof(BoundedItem))]
        [XmlArrayItem("Table", typeof(TableItem))]
        [XmlArrayItem("Tab", typeof(TabItem))]
        [XmlArrayItem("Group", typeof(GroupItem))]
        [XmlArrayItem("Grid", typeof(LevelItem))]
        [XmlArrayItem("Button", typeof(ButtonItem))]
        [XmlArrayItem("User", typeof(UserItem))]
        public List<Item> Controls
        {
            get { return controls; }
        }

        /// <summary>
        /// With DefaultValue(1), a span of 1 is left out of the XML and reads back as 1 from the
        /// field's initial value.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(1)]
        public int ColumnSpan
        {
            get { return columnSpan; }
            set { columnSpan = value; }
        }

        [XmlAttribute]
        [DefaultValue(1)]
        public int RowSpan
        {
            get { return rowSpan; }
            set { rowSpan = value; }
        }
    }
}
