/*
 * Typed CollectionBase wrapper for GXForeignKey items. Items are kept in insertion order and cast
 * back on indexed reads.
 */
using System.Collections;
using Jalnora.ReverseEngineering.Core.GX;

namespace Jalnora.ReverseEngineering.Core.GX
{
	public class GXForeignKeyCollection : CollectionBase
	{
		
		
		public void Add(GXForeignKey fk)
		{
			List.Add(fk);
		}
		
		public GXForeignKey this[int index]
		{
			get
			{
				return (GXForeignKey)List[index];
			}
			set
			{
				List[index] = value;
			}

		}
	}
}
