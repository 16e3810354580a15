/*
 * Typed list of GXTransactionLevel built on CollectionBase, holding the nested levels of
 * transactions and of levels; the indexer casts each stored item back, and an index out of range
 * throws.
 */
using System.Collections;
using Jalnora.ReverseEngineering.Config.Logger;

namespace Jalnora.ReverseEngineering.Core.GX
{
	// Collection of trans levels
	public class GXTransactionLevelCollection : CollectionBase
	{
		public GXTransactionLevelCollection()
		{
		}

		public void Add(GXTransactionLevel level)
		{
			List.Add(level);
		}
    
		public GXTransactionLevel this[int index] 
		{ 
			get { return (GXTransactionLevel)List[index]; }
			set { List[index] = value; }
		}
	}
}
