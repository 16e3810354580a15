/*
 * Shows PermissionDefinition records in a read-only grid and turns the ImportPermissions, Refresh,
 * Insert, Update and Delete commands into controller calls. Each handler calls the controller
 * first, then Refill asks it to Fill and Rebind reloads the grid from the controller's State; the
 * Load event runs Rebind once on its own. Update and Delete act on the grid's current row and do
 * nothing when there is none.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Vallevan.EnterpriseLibrary.Security;
using Vallevan.Resources;

namespace Vallevan.Security.UI.Permissions
{
    [SmartPart]
    public partial class PermissionWorkWith : UserControl, ISmartPartInfoProvider
    {
        private PermissionWorkWithController m_Controller;

        public PermissionWorkWith()
        {
            InitializeComponent();
        }

        #region Properties

        /// <summary>
        /// ObjectBuilder sets a new instance here when the control is built, and every handler and
        /// Rebind dereference it.
        /// </summary>
        [Microsoft.Practices.ObjectBuilder.CreateNew]
        public PermissionWorkWithController Controller
        {
            get { return m_Controller; }
            set { m_Controller = value; }
        }

        #endregion

        private void PermssionTypeWorkWith2_Load(object sender, EventArgs e)
        {
            Rebind();
        }

        #region Methods
        private void Rebind()
        {
            // Reads the list from the controller's State under WorkWithList; whatever Fill stores
            // there is what the grid shows.
            // The first row is made current before: the grid would move to the old position, past
            // the end of a shorter list.
            bindingSource.Position = 0;
            bindingSource.DataSource = this.m_Controller.State ["WorkWithList"];
        }

        private void Refill()
        {
            m_Controller.Fill();
            Rebind();
        }
        #endregion

        #region Command Handlers
        [CommandHandler("ImportPermissions")]
        public void ImportPermissions(object sender, EventArgs e)
        {
            m_Controller.ImportPermissions();
            Refill();
        }

        [CommandHandler("Refresh")]
        public void Refresh(object sender, EventArgs e)
        {
            Refill();
        }

        [CommandHandler("Insert")]
        public void Insert(object sender, EventArgs e)
        {
            m_Controller.Insert();
            Refill();
        }

        [CommandHandler("Update")]
        public void Update(object sender, EventArgs e)
        {
            // Current is null when the bound list is empty, so in that case nothing is sent to the
            // controller.
            if (CurrentDataRow != null)
            {
                m_Controller.Update(CurrentDataRow);
                Refill();
            }
        }

        [CommandHandler("Delete")]
        public void Delete(object sender, EventArgs e)
        {
            if (CurrentDataRow != null)
            {
                m_Controller.Delete(CurrentDataRow);
                Refill();
            }
        }

        #endregion

        public PermissionDefinition CurrentDataRow
        {
            // The State entry must hold PermissionDefinition items, or this cast throws.
            get { return (PermissionDefinition)this.bindingSource.Current; }
        }

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // Ignores the requested type and builds a new info on each call, using the same
            // localized string for both the title and the description.
            return new SmartPartInfo(ResourcesManager.Instance.GetString("WorkWithPermissions"), ResourcesManager.Instance.GetString("WorkWithPermissions"));
        }

    }
}
