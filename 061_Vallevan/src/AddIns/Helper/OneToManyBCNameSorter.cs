using System.Collections;

namespace Vallevan.AddIns.Helper
{
	/// <summary>
	/// Implementor of the IComparer interface for sorting OneToMany objects by business component name
	/// </summary>
	public class OneToManyBCNameSorter: IComparer
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public OneToManyBCNameSorter()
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
			// Both arguments must be OneToMany objects with a business component; anything else
			// throws during the cast or dereference.
			string result1 = ((Vallevan.Metadata.OneToMany) x).BusinessComponentObject.ObjectName;
			string result2 = ((Vallevan.Metadata.OneToMany) y).BusinessComponentObject.ObjectName;
			// Ignores case under the current culture, so names differing only in case compare
			// equal. Null names sort first.
			return new CaseInsensitiveComparer().Compare(result1, result2);
		}

		#endregion
	}
}
