/*
 * Internal typed list of IKBErrorListener that holds KBErrorHandler's subscribers. Add appends, so
 * enumeration follows registration order.
 */
using System.Collections;

namespace Jalnora.ReverseEngineering.KBase
{
	/// <summary>
	/// Summary description for KBErrorListenerCollection.
	/// </summary>
	internal class KBErrorListenerCollection : CollectionBase
	{
		public KBErrorListenerCollection()
		{
		}

		#region Methods
		public void Add(IKBErrorListener listener)
		{
			this.List.Add(listener);
		}
		public void Remove(IKBErrorListener listener)
		{
			this.List.Remove(listener);
		}
		#endregion

		#region Properties
		/// <summary>
		/// The getter casts the stored object back to IKBErrorListener.
		/// </summary>
		public IKBErrorListener this[int index]
		{
			get { return (IKBErrorListener)this.List[index]; }
			set { this.List[index]=value; }		
		}
		#endregion
	}
}
