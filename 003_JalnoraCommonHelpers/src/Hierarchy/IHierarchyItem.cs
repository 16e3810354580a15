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
    public interface IHierarchyItem
    {
        /// <summary>
        /// Ritorna il nome dell'elemento.
        /// </summary>
        string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Utilizzata per ottenere il dato associato
        /// all'elemento.
        /// </summary>
        object Data
        {
            get;
            set;
        }

        /// <summary>
        /// Ritorna il content dell'elemento.
        /// </summary>
        string Kind
        {
            // HierarchyDefinition.GetDefinitionFor and HierarchyItemFactory.Create look items up
            // by this exact string.
            get;
            set;
        }

        /// <summary>
        /// Ritorna il parent dell'elemento.
        /// Se il parent non è presente, null.
        /// </summary>
        IHierarchyItem Parent
        {
            get;
            // Parent and Items are independent, so setting one does not change the other. Callers
            // keep both consistent.
            set;
        }

        /// <summary>
        /// Utilizzata per ottenere tutti gli elementi figli.
        /// </summary>
        List<IHierarchyItem> Items
        {
            get;
            set;
        }
    }
}
