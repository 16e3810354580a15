/*
 * Opens the permission editor as a modal, centred window when the work item starts running.
 * OnRunStarted builds a toolbar command set for the "Main" site and fills window smart part info
 * with it, a localized title and the security icon. It then creates and loads a controller. If the
 * controller allows assignment, the editor is shown in the "window" workspace; otherwise a message
 * box is shown instead. In either case the work item terminates itself and reactivates the work
 * item that was active before.
 */
using System.Text;
using Vallevan.Practices.CompositeUI;
using System.Windows.Forms;
using System.Resources;
using Vallevan.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Vallevan.Practices.CompositeUI.Workspaces;
using Vallevan.Security.UI.Properties;
using Microsoft.Practices.CompositeUI.WinForms;

namespace Vallevan.Security.UI
{
	public class PermissionEditorWorkItem : Microsoft.Practices.CompositeUI.WorkItem
	{
		PermissionEditor editor;
		ResourceManager m_ResourceManager = Vallevan.Resources.ResourcesManager.Instance;

		public PermissionEditorWorkItem()
			: base()
		{
		}

		protected override void OnRunStarted()
		{
			base.OnRunStarted();

			IUICommandDefinitionAdapterService toolbarAdapter = Services.Get<IUICommandDefinitionToolbarAdapterService>();
			
			UICommandDefinitionContainer commands = new UICommandDefinitionContainer(this);
			commands.Add(Vallevan.Practices.CompositeUI.Constants.StandardCommandDefinitions.GetBasicFormCommands("Main"));

			ExtendedWindowSmartPartInfo wsmartPartInfo = new ExtendedWindowSmartPartInfo();
			wsmartPartInfo.WorkItem = this;
			wsmartPartInfo.UICommandDefinitions = commands;
			wsmartPartInfo.UICommandsSite = "Main";
			wsmartPartInfo.UICommandDefinitionAdapterService = toolbarAdapter;
			wsmartPartInfo.StartPosition = FormStartPosition.CenterParent;
			wsmartPartInfo.Title = m_ResourceManager.GetString("GrantPermissions");
			wsmartPartInfo.Description = m_ResourceManager.GetString("GrantPermissions");

			wsmartPartInfo.Icon = Properties.Resources.security;

			wsmartPartInfo.Modal = true;

			wsmartPartInfo.View = Services.Get<IModalViewService>().GetModalFormView(this);
			// The active work item is captured before the editor opens, so it can be reactivated
			// after this one terminates.
			Microsoft.Practices.CompositeUI.WorkItem aw = WinFormUtil.GetActiveWorkItem(RootWorkItem);
			editor = new PermissionEditor();
			// The controller is created through Items.AddNew, so it belongs to this work item, and
			// it is loaded before CanAssignPermissions is asked.
			editor.PermissionEditorController = this.Items.AddNew<PermissionEditorController>();
			editor.PermissionEditorController.Load();

			if (editor.PermissionEditorController.CanAssignPermissions())
			{
				editor.LoadComponent();
				Items.Add(editor);
				Workspaces["window"].Show(editor, wsmartPartInfo);
			}
			else MessageBox.Show("You need to define roles and permissions before granting permissions");

			this.Terminate();
			if (aw != null) aw.Activate();
		}
	}
}
