/*
 * A non-generic comparer, for ArrayList sorting, that orders OneToMany relations by their business
 * component's ObjectDescription, ignoring case.
 */
using System;
using System.Collections;

namespace Vallevan.Metadata.Helper
{
	public class OneToManyBCDescriptionSorter : IComparer  
	{
		public OneToManyBCDescriptionSorter()
		{
		}
        #region"IComparer Members"
        public int Compare( Object x, Object y )  
        {
            // Both arguments must be OneToMany instances with BusinessComponentObject set, or the
            // cast or property read throws.
            string s1= ((OneToMany)x).BusinessComponentObject.ObjectDescription;
            string s2= ((OneToMany)y).BusinessComponentObject.ObjectDescription;
            return new CaseInsensitiveComparer().Compare(s1,s2);
        }
        #endregion
	}
}
