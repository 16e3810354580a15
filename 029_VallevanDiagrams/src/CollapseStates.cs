using Vallevan.Diagrams.Shapes;
using System;

namespace Vallevan.Diagrams
{
    /// <summary>
    /// Bits are combined and tested one by one; Main = 4 is the only flag for the whole shape.
    /// Normal is the shape with its parts shown and the whole collapsed; Marked, Selected and
    /// Inactive mark a shape added for a relation and do not change how it is drawn.
    /// </summary>
    [Flags]
    public enum CollapseStates
    {

        Properties = 2,
        Methods = 1,
        Main = 4,
        Normal = Properties | Methods,
        Marked = 8,
        Selected = 16,
        Inactive = 32

    }
    
}
