/*
 * Holds the name of a data source object, written as an XML attribute and empty by default.
 */
using System.Xml.Serialization;

namespace Vallevan.AbstractRepresentation.DataSource
{
    public class DataSourceObject
    {
        private string name = "";

        [XmlAttribute]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
