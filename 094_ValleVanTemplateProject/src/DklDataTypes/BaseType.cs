namespace ValleVan.TemplateProject.DklDataTypes
{
    //Types in tune with ValleVan types defines in Datatypes.inc include file 
    //They are used to make the compiler not show error about name type does not exist in current context
    public abstract class BaseType
    {                        
        /// <summary>
        /// These declarations exist so template code naming these types compiles; they are never
        /// implemented here.
        /// </summary>
        public abstract bool IsEmpty();
        public abstract bool IsNull();
        public abstract bool IsNullOrEmpty();
        public abstract void OldValue();
        public abstract void SetEmpty();
        public abstract void SetNull();
        public abstract override string ToString();
    }
}
