/*
 * Wraps one value of type T as a graph node, with a settable Data property.
 */
using Vallevan.AbstractRepresentation.BC;

namespace Vallevan.Diagrams.AbstractRepresentation
{
    public class GraphNode<T>
    {
        private T data;
        public T Data
        {
            get { return data; }
            set { data = value; }
        }
    }
}
