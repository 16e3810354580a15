/*
 * Holds the permission-type list view and the work item that hosts it. The view shows
 * PermissionType rows in a read-only grid whose scope column displays scope descriptions. Its
 * Insert, Update, Delete and Refresh handlers call the controller and then refill the grid from
 * the controller's WorkWithList. The work item registers those four commands under a Tasks entry,
 * each with a shortcut key, and on start adds and fills a controller and shows the view in the
 * main workspace.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Vallevan.EnterpriseLibrary.Security;
using Vallevan.Practices.CompositeUI;
using Vallevan.Practices.CompositeUI.WorkItems;

namespace Vallevan.Security.UI.Permissions
{
    [SmartPart]
    public partial class PermissionTypeWorkWith : UserControl, ISmartPartInfoProvider
    {
        private PermissionTypeWorkWithController m_Controller;

        public PermissionTypeWorkWith()
        {
            InitializeComponent();
            // Each cell holds the Scope value and shows the matching entry's Description, and a
            // Scope that matches no entry's Value makes the grid raise its DataError event.
            scopeColumn.DataSource = PermissionScopeMetaData.GetData();
            scopeColumn.ValueMember = "Value";
            scopeColumn.DisplayMember = "Description";
        }

        #region Properties

        [CreateNew]
        public PermissionTypeWorkWithController Controller
        {
            get { return m_Controller; }
            set { m_Controller = value; }
        }

        #endregion

        #region Methods

        private void Rebind()
        {
            // The first row is made current before: the grid would move to the old position, past
            // the end of a shorter list.
            permissionTypeBindingSource.Position = 0;
            permissionTypeBindingSource.DataSource = m_Controller.WorkWithList;
        }

        private void Refill()
        {
            m_Controller.Fill();
            Rebind();
        }

        private void PermssionTypeWorkWith2_Load(object sender, EventArgs e)
        {
            Rebind();
        }

        #endregion

        #region Command Handlers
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
            // With an empty list there is no current row, so the command does nothing.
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

        public PermissionType CurrentDataRow
        {
            get { return (PermissionType)this.permissionTypeBindingSource.Current; }
        }

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // The title and description here are fixed English strings, not resource lookups, and
            // the requested type is ignored.
            return new SmartPartInfo("Work With Permission Type", "Permission Type");
        }
    }

    public class PermissionTypeWorkWithWorkItem : MdiWorkItemBase
    {
        public PermissionTypeWorkWithWorkItem()
            : base("PermissionType", new PermissionTypeWorkWith())
        {
            // The names Insert, Update, Delete and Refresh match the CommandHandler names on
            // PermissionTypeWorkWith, which is how the commands reach the view. Each of the four
            // gets the parent path Site + ".Tasks", under the Tasks entry whose parent is Site,
            // along with a key: Insert, Enter, Delete and F5 in turn.
            UICommandDefinitionContainer.Add(new UICommandDefinition[] {
                new UICommandDefinition("Tasks", ResourceManager.GetString("Tasks"), Site, true),
                new UICommandDefinition(
                    "Insert",
                    ResourceManager.GetString("toolInsert"),
                    Site + ".Tasks", 0, Keys.Insert, ""),
                new UICommandDefinition(
                    "Update",
                    ResourceManager.GetString("toolUpdate"),
                    Site + ".Tasks", 1, Keys.Enter, ""),
                new UICommandDefinition(
                    "Delete", ResourceManager.GetString("toolDelete"),
                    Site + ".Tasks", 2, Keys.Delete, ""),
                new UICommandDefinition(
                     "Refresh", ResourceManager.GetString("toolRefresh"),
                    Site + ".Tasks", 3, Keys.F5, "") });
            }

        protected override void OnRunStarted()
        {
            base.OnRunStarted ();
            // The base start logic runs first, then the controller created here is filled once,
            // before the view is shown in the workspace named main.
            this.Items.AddNew<PermissionTypeWorkWithController>().Fill ();
            this.Show (this.Workspaces["main"]);
        }
    }

}
