/*
 * A typed list of BrowseableEdit controls built on CollectionBase; Add and the indexer cast to and
 * from its untyped inner list in insertion order.
 */
using System.Collections;

namespace Jalnora.ReverseEngineering.Controls
{
	/// <summary>
	/// Summary description for BrowseableEditCollection.
	/// </summary>
	public class BrowseableEditCollection : System.Collections.CollectionBase
	{
		public void Add(BrowseableEdit control)
		{
			this.List.Add(control);
		}
		public BrowseableEdit this[int index] 
		{
			get 
			{
				return((BrowseableEdit)List[index]);
			}
			set 
			{
				List[index] = value;
			}
		}
	}
}
