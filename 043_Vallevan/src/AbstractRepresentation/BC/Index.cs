/*
 * Describes a named index with a kind, Duplicate unless set, and an untyped list of attributes
 * that starts empty and is filled through the Attributes getter.
 */
using System.Collections;

namespace Vallevan.AbstractRepresentation.BC
{
    public class Index
    {
        private string name;
        private IndexType type = IndexType.Duplicate;
        private ArrayList attributes = new ArrayList();

        public Index(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get { return name; }
        }

        public IndexType Type
        {
            get { return type; }
            set { type = value; }
        }

        public ArrayList Attributes
        {
            get { return attributes; }
        }
    }
}
