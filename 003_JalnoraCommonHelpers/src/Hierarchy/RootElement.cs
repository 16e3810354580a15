namespace Jalnora.Common.Helpers.Hierarchy
{
    /// <summary>
    /// Un oggetto utilizzato per rappresentare la root di
    /// un albero.
    /// </summary>
    public class RootElement
    {
        private string name;
        /// <summary>
        /// Ritorna il nome della root.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public RootElement(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Leaves Name null. It lets the type satisfy new() constraints such as
        /// HierarchyItemFactory.AddType.
        /// </summary>
        public RootElement()
        { }
    }
}
