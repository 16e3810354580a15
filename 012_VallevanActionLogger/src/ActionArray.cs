using System;
using System.Collections;

namespace Vallevan.ActionLogger
{
    /// <summary>
    /// The actions of a test, in the order they were recorded.
    /// </summary>
    [Serializable()]
    public class ActionArray : CollectionBase
    {
        public Action this[int index]
        {
            get { return (Action)List[index]; }
            set { List[index] = value; }
        }

        public int Add(Action action)
        {
            return List.Add(action);
        }
    }
}
