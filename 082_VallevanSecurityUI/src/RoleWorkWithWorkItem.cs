/*
 * Builds the roles work-with screen. The base receives "Role" and a new RoleWorkWith control, and
 * the constructor adds a Tasks command with four actions under it. Running the work item shows the
 * screen in the "main" workspace.
 */
using System.Text;
using Microsoft.Practices.CompositeUI.Collections;
using Vallevan.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using System.Windows.Forms;
using Vallevan.Practices.CompositeUI.Workspaces;
using Microsoft.Practices.CompositeUI.SmartParts;
using Vallevan.Practices.CompositeUI.WorkItems;

namespace Vallevan.Security.UI
{
	public class RoleWorkWithWorkItem : MdiWorkItemBase
	{
		public RoleWorkWithWorkItem()
			: base("Role", new RoleWorkWith())
		{
			// The actions use site Site + ".Tasks", so they nest under Tasks, with the shortcuts
			// Insert, Enter, Delete and F5.
			UICommandDefinitionContainer.Add(
				new UICommandDefinition(Constants.Command.Tasks, ResourceManager.GetString("Tasks"), this.Site, true),
				new UICommandDefinition(Constants.Command.Insert, ResourceManager.GetString("toolInsert"), this.Site + ".Tasks", Constants.Images.Insert, Keys.Insert, ""),
				new UICommandDefinition(Constants.Command.Update, ResourceManager.GetString("toolUpdate"), this.Site + ".Tasks", Constants.Images.Update, Keys.Return, ""),
				new UICommandDefinition(Constants.Command.Delete, ResourceManager.GetString("toolDelete"), this.Site + ".Tasks", Constants.Images.Delete, Keys.Delete, ""),
				new UICommandDefinition(Constants.Command.Refresh, ResourceManager.GetString("toolRefresh"), this.Site + ".Tasks", Constants.Images.Refresh, Keys.F5, "")
			);
		}

		protected override void OnRunStarted()
		{
			base.Show(Workspaces["main"]);
		}
	}
}
