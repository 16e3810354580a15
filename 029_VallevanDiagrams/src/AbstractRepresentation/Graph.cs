/*
 * Holds a generic graph as two lists, one of nodes and one of edges. Callers change the returned
 * lists directly, and nothing checks that an edge's endpoints are in Nodes.
 */
using System.Collections.Generic;
using Vallevan.AbstractRepresentation.BC;

namespace Vallevan.Diagrams.AbstractRepresentation
{
    public class Graph<T, E> 
    {
        private List<GraphNode<T>> nodes = new List<GraphNode<T>>();
        public List<GraphNode<T>> Nodes
        {
            get { return nodes; }
        }

        private List<GraphEdge<T, E>> edges = new List<GraphEdge<T,E>>();
        public List<GraphEdge<T, E>> Edges
        {
            get { return edges; }
        }
    }
}
