/*
 * Typed list of GXDVAttribute objects built on CollectionBase, so Count, Clear, RemoveAt and
 * enumeration come from the base class.
 */
using System.Collections;

namespace Jalnora.ReverseEngineering.KBase
{
	/// <summary>
	/// Summary description for GXDVAttributeCollection.
	/// </summary>
	public class GXDVAttributeCollection : CollectionBase
	{
		#region Constructors
		public GXDVAttributeCollection()
		{
		}
		#endregion

		#region Methods

		/// <summary>
		/// Appends to the end of the underlying list.
		/// </summary>
		public void Add(GXDVAttribute attribute)
		{
			this.List.Add(attribute);
		}
		#endregion
	}
}
