/*
 * Supplies relations for a key as an ArrayList, and nodes looked up by name.
 */
using System.Collections;

namespace Vallevan.Diagrams.AbstractRepresentation
{
    public interface IDiagramDataProvider
    {
        ArrayList GetRelationsFor(string key);

        object GetNode(string name);

    }
}
