/*
 * Holds IRuntimeListener instances in the order they were added, with typed indexing over
 * CollectionBase.
 */
using System.Collections.Generic;
using log4net;

namespace Jalnora.ReverseEngineering.KBase
{
	public class RuntimeListenerCollection : System.Collections.CollectionBase
	{
		public IRuntimeListener this[int index]
		{
			// The cast turns the inner list's untyped entry back into a listener.
			get { return (IRuntimeListener)List[index]; }
			set { List[index] = value; }
		}

		public void Add(IRuntimeListener listener)
		{
			List.Add(listener);
		}
	}	
}
