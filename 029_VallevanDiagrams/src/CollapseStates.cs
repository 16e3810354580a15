using Vallevan.Diagrams.Shapes;
using System;

namespace Vallevan.Diagrams
{
    /// <summary>
    /// Bits are combined and tested one by one; Main = 4 is the only flag for the whole shape.
    /// </summary>
    [Flags]
    public enum CollapseStates
    {

        Properties = 2,
        Methods = 1,
        Main = 4

    }
    
}
