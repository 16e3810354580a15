/*
 * Abstract numeric surface with no implementation; Round and Truncate take a decimals count and
 * return int. It repeats the null/empty state members itself, without inheriting BaseType.
 */
namespace ValleVan.TemplateProject.DklDataTypes
{
    public abstract class NumericType
    {
        #region Methods

        public abstract int Integer();
        public abstract int Round(int decimals);
        public abstract int Truncate(int decimals);
        public abstract bool IsEmpty();
        public abstract bool IsNull();
        public abstract bool IsNullOrEmpty();
        public abstract void OldValue();
        public abstract void SetEmpty();
        public abstract void SetNull();
        public abstract override string ToString();
        #endregion
    }
}
