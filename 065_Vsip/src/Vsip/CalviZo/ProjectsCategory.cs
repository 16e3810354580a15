/*
 * The "Output Projects" category, whose sub-categories are built from the add-in definition.
 * Update clears them and adds one ProjectCategory per output project. Each sub-category gets its
 * own EditProjectDialog, which serves as both its editor control and its loader.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Vallevan.AddIns.Definition;

namespace Vsip.CalviZo
{
  public class ProjectsCategory : Category
  {
    private EditorPane pane;
    private AddInDefinition definition;


    public ProjectsCategory(EditorPane pane, AddInDefinition addinDefinition, Control editor, ILoader loader) : base("Output Projects", editor, addinDefinition, loader)
    {
      this.pane = pane;
      definition = addinDefinition as AddInDefinition;
    }

    public override void Update()
    {
      LoadSubCategories();
    }

    public void LoadSubCategories()
    {
      // Clearing first makes each update replace the sub-categories rather than add more.
      Categories.Clear();

      // A missing definition or project list leaves the category with no children.
      if (definition != null && definition.OutputProjects != null)
      {        
        foreach (OutputProject op in definition.OutputProjects)
        {
          EditProjectDialog dialog = new EditProjectDialog();
          dialog.MyPane = pane;
          UIAdapters.Project uiProj = new UIAdapters.Project(op);
          // BasePath is the folder of the definition file; for example, dir\file.addin gives dir.
          uiProj.BasePath = System.IO.Path.GetDirectoryName(definition.CurrentPath);
          ProjectCategory category = new ProjectCategory(op.Id,dialog,uiProj,dialog);
          this.Categories.Add(category);
        }
      }
    }
  }
}
