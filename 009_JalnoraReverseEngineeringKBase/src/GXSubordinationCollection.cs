/*
 * Keeps GXSubordination items in a typed list over CollectionBase's inner IList. Items can be
 * added, read or replaced by index, and removed one at a time, or another collection's items can
 * be appended.
 */
using System.Collections.Generic;

namespace Jalnora.ReverseEngineering.KBase
{
	public class GXSubordinationCollection : System.Collections.CollectionBase
	{
		public GXSubordination this[int index]
		{
			get { return (GXSubordination)List[index]; }
			set { List[index] = value; }
		}

		public void Add(GXSubordination subordination)
		{   
			List.Add(subordination); 
		}

		public void AddRange(GXSubordinationCollection subordinations)
		{   
			// Copies the references in the other collection's order, keeping any duplicates; a
			// null argument fails when it is enumerated.
			foreach (GXSubordination s in subordinations)
			{
				List.Add(s); 
			}
		}

		public void Remove(GXSubordination subordination)
		{
			List.Remove(subordination);
		}

	}

}
