/*
 * One row of a layout table: its cells in order, saved as Cell elements, plus column and row
 * numbers kept only in memory.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Vallevan.Layouts.AbstractRepresentation
{
    public class RowItem
    {
        private List<CellItem> cells = new List<CellItem>();
        private int columnNumber;
        private int rowNumber;

        [XmlArrayItem("Cell")]
        public List<CellItem> Cells
        {
            get { return cells; }
        }

        /// <summary>
        /// Set while a form is built from the layout; not saved.
        /// </summary>
        [XmlIgnore]
        public int ColumnNumber
        {
            get { return columnNumber; }
            set { columnNumber = value; }
        }

        /// <summary>
        /// Like ColumnNumber, this is neither written to nor read from the XML.
        /// </summary>
        [XmlIgnore]
        public int RowNumber
        {
            get { return rowNumber; }
            set { rowNumber = value; }
        }
    }
}
