/*
 * Typed list of GXIndex objects on CollectionBase, filled only through Add, in call order.
 */
using System.Collections;

namespace Jalnora.ReverseEngineering.KBase
{
	/// <summary>
	/// Summary description for GXIndexCollection.
	/// </summary>
	public class GXIndexCollection : CollectionBase
	{
		public GXIndexCollection()
		{
		}

		#region Methods
		public void Add(GXIndex index)
		{
			this.List.Add(index);
		}
		#endregion
	}
}
