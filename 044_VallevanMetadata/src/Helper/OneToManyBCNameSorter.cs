/*
 * A non-generic comparer that orders OneToMany relations by their business component's ObjectName,
 * ignoring case under the current culture.
 */
using System;
using System.Collections;

namespace Vallevan.Metadata.Helper
{
	public class OneToManyBCNameSorter : IComparer  
	{
		public OneToManyBCNameSorter()
		{
		}
		#region"IComparer Members"
		public int Compare( Object x, Object y )  
		{
			// The casts throw for non-OneToMany arguments, and a null name sorts first.
			string s1= ((OneToMany)x).BusinessComponentObject.ObjectName;
			string s2= ((OneToMany)y).BusinessComponentObject.ObjectName;
			return new CaseInsensitiveComparer().Compare(s1,s2);
		}

		#endregion
	}
}
