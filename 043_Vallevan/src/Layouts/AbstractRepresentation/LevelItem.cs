using System.Collections.Generic;
using System.Xml.Serialization;

namespace Vallevan.Layouts.AbstractRepresentation
{
    /// <summary>
    /// A grid showing a sublevel; its name is the level name and its columns the fields shown.
    /// </summary>
    public class LevelItem : Item
    {
        private List<BoundedItem> columns = new List<BoundedItem>();

        [XmlArrayItem("Field")]
        public List<BoundedItem> Columns
        {
            get { return columns; }
        }
    }
}
