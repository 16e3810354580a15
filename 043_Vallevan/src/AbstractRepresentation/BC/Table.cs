/*
 * A named table with two untyped lists, attributes and indexes. Both start empty and callers fill
 * them through the getters. The name is fixed at construction and has no setter.
 */
using System.Collections;

namespace Vallevan.AbstractRepresentation.BC
{
    /// <summary>
    /// A table with its attributes (AttributeItem) and indexes (Index).
    /// </summary>
    public class Table
    {
        private string name;
        private ArrayList attributes = new ArrayList();
        private ArrayList indexes = new ArrayList();

        public Table(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get { return name; }
        }

        public ArrayList Attributes
        {
            get { return attributes; }
        }

        public ArrayList Indexes
        {
            get { return indexes; }
        }
    }
}
