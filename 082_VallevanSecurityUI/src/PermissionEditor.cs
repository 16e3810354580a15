/*
 * Shows one tab for each qualifying permission target the controller holds, with each tab hosting
 * that target's own UI control. The controller must be assigned before LoadComponent is called,
 * since that method reads the controller's PermissionTarget collection.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Vallevan.Security.UI
{
    /// <summary>
    /// The permissions of the roles, a tab per permission scope; its controller loads and saves them.
    /// </summary>
    [SmartPart]
    public class PermissionEditor : UserControl
    {
        private PermissionEditorController m_PermissionEditorController;
        private TabControl tabControlScopes;

        public PermissionEditor()
        {
            tabControlScopes = new TabControl();
            tabControlScopes.Name = "tabControlScopes";
            tabControlScopes.Dock = DockStyle.Fill;
            Controls.Add(tabControlScopes);
            Size = new System.Drawing.Size(760, 420);
        }

        public PermissionEditorController PermissionEditorController
        {
            get { return m_PermissionEditorController; }
            set { m_PermissionEditorController = value; }
        }

        public TabControl Tabs
        {
            get { return tabControlScopes; }
        }

        /// <summary>
        /// A tab for each scope that has permission types.
        /// </summary>
        public void LoadComponent()
        {
            // Clearing first lets LoadComponent be called again to rebuild the tabs without
            // duplicates.
            tabControlScopes.TabPages.Clear();
            foreach (PermissionTarget permissionTarget in m_PermissionEditorController.PermissionTarget.Values)
            {
                // Targets whose HasAllNoneColumns is false get no tab, and their UI is not loaded.
                if (!permissionTarget.HasAllNoneColumns)
                    continue;
                // The tab title is the scope's ToString text.
                TabPage page = new TabPage(permissionTarget.PermissionScope.ToString());
                permissionTarget.PermissionTargetUI.Dock = DockStyle.Fill;
                page.Controls.Add(permissionTarget.PermissionTargetUI);
                tabControlScopes.TabPages.Add(page);
                // The UI loads only after its page is in the tab control and it is docked to fill
                // the page.
                permissionTarget.PermissionTargetUI.LoadComponent();
            }
        }
    }
}
