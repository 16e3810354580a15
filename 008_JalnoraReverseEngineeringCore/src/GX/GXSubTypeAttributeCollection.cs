/*
 * Typed CollectionBase list of GXSubTypeAttribute entries, with a casting indexer.
 */
using System;
using System.Collections;
using Jalnora.ReverseEngineering.Core.GX;

namespace Jalnora.ReverseEngineering.Core.GX
{
	public class GXSubTypeAttributeCollection : CollectionBase
	{
		public GXSubTypeAttributeCollection()
		{
		}
		
		public void Add(GXSubTypeAttribute attribute)
		{
			List.Add(attribute);
		}

		/// <summary>
		/// Inserting at List.Count puts the item at the end, the same position Add uses.
		/// </summary>
		public void Append(GXSubTypeAttribute attribute)
		{
			List.Insert(List.Count, attribute);
		}

		public GXSubTypeAttribute this[int index]
		{
			get
			{
				return (GXSubTypeAttribute)List[index];
			}
			set
			{
				List[index] = value;
			}
		}
	}
}
