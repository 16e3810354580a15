/*
 * XML wrapper for a list of framework objects: the root element is "Objects", and each child
 * "Object" element becomes one array entry.
 */
using System;
using System.Xml.Serialization;

namespace Vallevan.Metadata
{
    [XmlRoot(ElementName = "Objects")]
    [Serializable()]
    public class FrameworkObjectCollection
    {
        #region Members
        private FrameworkObject[] objectsCollection ;
        #endregion

        #region Properties
        [XmlElement(ElementName="Object")]
        public FrameworkObject[] ObjectsCollection
        {
            get { return objectsCollection; }
            set { objectsCollection = value; }
        }
        #endregion
    }
}
