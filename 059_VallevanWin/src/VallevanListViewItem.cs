/*
 * A list view item that carries two arbitrary objects, Tag and TagKey, in private fields alongside
 * the base item's data.
 */
using System.Windows.Forms;

namespace Vallevan.Win
{
    public class VallevanListViewItem : ListViewItem
    {
        #region Atributos
        private object m_Tag;
        private object m_TagKey;
        #endregion
        #region Constructor
        public VallevanListViewItem()
            : base()
        {
        }
        #endregion

        #region Propiedades
        public object Tag
        {
            get { return m_Tag; }
            set { m_Tag = value; }
        }

        /// <summary>
        /// TagKey is stored apart from Tag, so setting one leaves the other unchanged.
        /// </summary>
        public object TagKey
        {
            get { return m_TagKey; }
            set { m_TagKey = value; }
        }
        #endregion
    }
}
