using System.Collections.Generic;

namespace Jalnora.Common.Helpers.Hierarchy
{
    /// <summary>
    /// <para>Classe base per gli elementi da inserire in un albero.</para>
    /// <para>La classe base definisce:
    ///     <list type="bullet">
    ///     <item>
    ///     <description>Il nome dell'elemento stesso.</description>
    ///     </item>
    ///     <item>
    ///     <description>L'elemento 'padre' (se presente).</description>
    ///     </item>
    ///     <item>
    ///     <description>I figli dell'elemento (se presenti).</description>
    ///     </item>
    ///     <item>
    ///     <description>Il content dell'elemento (se presente).</description>
    ///     </item>
    ///     </list>
    /// </para>
    /// </summary>
    public class HierarchyItem: IHierarchyItem
    {
        /// <summary>
        /// Name is null until set, since neither constructor assigns it.
        /// </summary>
        string m_Name;
        object m_Data;
        string m_Kind;
        IHierarchyItem m_Parent;
        /// <summary>
        /// Starts empty and is only null if the setter is given null.
        /// </summary>
        List<IHierarchyItem> m_Items = new System.Collections.Generic.List<IHierarchyItem>();

        public HierarchyItem(object data)
        {
            m_Data = data;
            // data must be non-null here. Kind becomes the simple runtime type name, e.g.
            // "RootElement".
            m_Kind = data.GetType().Name;
        }

        public HierarchyItem(string kind, object data)
        {
            m_Data = data;
            m_Kind = kind;
        }

        /// <summary>
        /// Ritorna il nome dell'elemento.
        /// </summary>
        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        /// <summary>
        /// Utilizzata per ottenere il dato associato
        /// all'elemento.
        /// </summary>
        public object Data
        {
            get
            {
                return m_Data;
            }
            set
            {
                m_Data = value;
            }
        }

        public string Kind
        {
            get
            {
                return m_Kind;
            }
            set
            {
                m_Kind = value;
            }
        }

        /// <summary>
        /// Ritorna il parent dell'elemento.
        /// Se il parent non è presente, null.
        /// </summary>
        public IHierarchyItem Parent
        {
            get
            {
                return m_Parent;
            }
            set
            {
                // Setting Parent does not add this item to the parent's Items, so keep both sides
                // in step.
                m_Parent = value;
            }
        }

        /// <summary>
        /// Utilizzata per ottenere tutti gli elementi figli.
        /// </summary>
        public List<IHierarchyItem> Items
        {
            get
            {
                return m_Items;
            }
            set
            {
                // Replacing the list does not update the children's Parent.
                m_Items = value;
            }
        }
    }
}
