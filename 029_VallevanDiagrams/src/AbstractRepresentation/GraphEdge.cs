/*
 * An edge carries a V value between two public node fields, which stay null until assigned.
 */
using Vallevan.AbstractRepresentation.BC;

namespace Vallevan.Diagrams.AbstractRepresentation
{
    public class GraphEdge<T, V>
    {
        private V data;
        public V Data
        {
            get { return data; }
            set { data = value; }
        }
        public GraphNode<T> FromNode;
        public GraphNode<T> ToNode;

    }
}
