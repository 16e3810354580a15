using System.Xml.Serialization;
using Vallevan.Patterns;

namespace Vallevan.Layouts.AbstractRepresentation
{
    /// <summary>
    /// An element of a saved layout: its name, caption and the add-in metadata (an
    /// ObjectMetadata XML string) set on it.
    /// </summary>
    public abstract class Item : IVisitable
    {
        private string name = "";
        private string description = "";
        private string metadata = "";

        [XmlAttribute]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [XmlAttribute]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string Metadata
        {
            get { return metadata; }
            set { metadata = value; }
        }

        /// <summary>
        /// Containers bracket their children with EnterVisitor and LeaveVisitor.
        /// </summary>
        public virtual void Accept(IVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
