/*
 * Extends Item with a binding to a data source field and two layout settings that are serialized
 * as XML attributes. Alignment defaults to top-left anchoring and label position defaults to Left.
 * DataSourceField starts as a new instance, so it is non-null unless a caller assigns null.
 */
using System.Windows.Forms;
using System.Xml.Serialization;
using Vallevan.AbstractRepresentation.DataSource;

namespace Vallevan.Layouts.AbstractRepresentation
{
    /// <summary>
    /// A field bound to an attribute of the level, named by DataSourceField.Object.Name.
    /// </summary>
    public class BoundedItem : Item
    {
        private DataSourceField dataSourceField = new DataSourceField();
        private AnchorStyles align = AnchorStyles.Top | AnchorStyles.Left;
        private LabelPosition labelPosition = LabelPosition.Left;

        public DataSourceField DataSourceField
        {
            get { return dataSourceField; }
            set { dataSourceField = value; }
        }

        [XmlAttribute]
        public AnchorStyles Align
        {
            get { return align; }
            set { align = value; }
        }

        [XmlAttribute]
        public LabelPosition LabelPosition
        {
            get { return labelPosition; }
            set { labelPosition = value; }
        }
    }
}
