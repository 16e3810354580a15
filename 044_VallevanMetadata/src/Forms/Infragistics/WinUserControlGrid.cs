/*
 * Describes a per-name user-control data grid to the form generator through IControlType. The
 * class name is the given name plus a fixed suffix, and the name prefix is constant. Neither
 * layout suspension nor BeginInit is requested.
 */
using System;

namespace Vallevan.Metadata.Forms.Infragistics
{
    /// <summary>
    /// A useful implementation of IControlType to produce the Usercontrol names/definitions of the 
    /// UserContol Grids
    /// </summary>
    public class WinUserControlGrid : IControlType
    {
        private string m_Name;
        #region Constructor
        public WinUserControlGrid(String name)
        {
            this.m_Name = name;
        }
        #endregion

        #region Public Methods

        public string ClassName
        {
            // For a name of "Orders" this yields "OrdersUserDataGrid"; a null name gives just the
            // suffix.
            get { return m_Name + "UserDataGrid"; }
        }

        public Size Size
        {
            get { throw new InvalidOperationException("Cannot get the Grid size using the IControlType");}
        }

        public string Prefix
        {
            get { return "userControlDataGrid"; }
        }

        public bool ShouldSuspendLayout
        {
            get { return false; }
        }

        public bool ShouldBeginInit 
        {
            get { return false; }
        }
        #endregion
    }
}
