/*
 * Abstract string surface with no implementation. It declares search, replace, trim, pad and case
 * operations, plus ToNumeric and the null/empty state members. It inherits nothing from BaseType,
 * so each member is declared here.
 */
using System;

namespace ValleVan.TemplateProject.DklDataTypes
{
    public abstract class StringType
    {        
        #region Methods
        
        public abstract string SubString(int start,int length);
        public abstract int IndexOf(string substring, int start);
        public abstract int IndexOf(string substring);
        public abstract int LastIndexOf(string substring);
        public abstract int LastIndexOf(string substring, int start);
        public abstract string Replace(string substring, string replacement);
        public abstract int Length();
        public abstract string Trim();
        public abstract string ToUpper();
        public abstract string ToLower();
        /// <summary>
        /// ToNumeric returns System.Decimal, not the Numeric class from this namespace.
        /// </summary>
        public abstract Decimal ToNumeric();
        public abstract string TrimStart();
        public abstract string TrimEnd();        
        public abstract string PadLeft(int length);
        public abstract string PadRight(int length);
        /// <summary>
        /// These overloads take the fill as a string rather than a char.
        /// </summary>
        public abstract string PadLeft(int length, string fill);
        public abstract string PadRight(int length, string fill);
        public abstract override string ToString();
        public abstract bool IsEmpty();
        public abstract bool IsNull();
        public abstract bool IsNullOrEmpty();
        public abstract void OldValue();
        public abstract void SetEmpty();
        public abstract void SetNull();
        #endregion
    }
}
