/*
 * Typed CollectionBase wrapper that holds GXIndex items in the order they were added, with a
 * casting indexer for reads and writes.
 */
using System.Collections;
using Jalnora.ReverseEngineering.Core.GX;

namespace Jalnora.ReverseEngineering.Core.GX
{
	public class GXIndexCollection : CollectionBase
	{
		public GXIndexCollection()
		{
		}
		
		public void Add(GXIndex index)
		{
			List.Add(index);
		}

		public GXIndex this[int index]
		{
			get
			{
				return (GXIndex)List[index];
			}
			set
			{
				List[index] = value;
			}
		}
	}
}
