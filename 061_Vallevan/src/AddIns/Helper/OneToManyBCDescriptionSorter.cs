using System.Collections;

namespace Vallevan.AddIns.Helper
{
	/// <summary>
	/// Implementor of the IComparer interface for sorting OneToMany objects by business component description
	/// </summary>
	public class OneToManyBCDescriptionSorter: IComparer
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public OneToManyBCDescriptionSorter()
		{
		}

		#region IComparer Members
		/// <summary>
		/// Compare method
		/// </summary>
		/// <param name="x">OneToMany object to compare</param>
		/// <param name="y">OneToMany object to compare</param>
		/// <returns>Integer</returns>
		public int Compare(object x, object y)
		{
			// Both arguments must be OneToMany objects with a business component; any other type
			// throws InvalidCastException, and a null argument or component throws
			// NullReferenceException.
			string result1 = ((Vallevan.Metadata.OneToMany) x).BusinessComponentObject.ObjectDescription;
			string result2 =  ((Vallevan.Metadata.OneToMany) y).BusinessComponentObject.ObjectDescription;
			// Uses the current thread culture and ignores case, so "Order" and "order" compare
			// equal. Null descriptions sort first.
			return new CaseInsensitiveComparer().Compare(result1, result2);
		}

		#endregion
	}
}
