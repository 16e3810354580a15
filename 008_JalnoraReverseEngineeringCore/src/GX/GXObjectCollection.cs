/*
 * Typed CollectionBase list of GXObject items. AddRange appends every item of another collection
 * to the end, keeping that collection's order.
 */
using System.Collections;
using Jalnora.ReverseEngineering.Core.GX;

namespace Jalnora.ReverseEngineering.Core.GX
{
	public class GXObjectCollection : CollectionBase
	{
		public GXObjectCollection()
		{
		}
		
		public void Add(GXObject gxObject) 
		{
			List.Add(gxObject);
		}

		/// <summary>
		/// Only references are copied, so both collections then hold the same GXObject instances.
		/// </summary>
		public void AddRange(GXObjectCollection objs) 
		{
			foreach (GXObject obj in objs)
			{
				List.Add(obj);
			}
		}
		
		public GXObject this[int index]
		{
			get
			{
				return (GXObject)List[index];
			}
			set
			{
				List[index] = value;
			}
		}
	}
}
