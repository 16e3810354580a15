/*
 * A generic comparer that orders OneToMany relations by their business component's
 * ObjectDescription, ignoring case.
 */
using System.Collections;
using System.Collections.Generic;

namespace Vallevan.Metadata.Helper
{
	public class OneToManyBCDescriptionGenericSorter : IComparer<OneToMany>  
	{
		public OneToManyBCDescriptionGenericSorter()
		{
		}
		#region"IComparer Members"
		public int Compare( OneToMany x, OneToMany y )  
		{
			string s1= x.BusinessComponentObject.ObjectDescription;
			string s2= y.BusinessComponentObject.ObjectDescription;
			// Each relation needs BusinessComponentObject set, or reading it throws. The comparer
			// uses the current culture, and a null description sorts first.
			return new CaseInsensitiveComparer().Compare(s1,s2);
		}

		#endregion
	}
}
