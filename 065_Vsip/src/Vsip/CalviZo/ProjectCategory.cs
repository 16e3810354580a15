/*
 * A category for one project that keeps its owner tree node's text equal to the project's Id.
 * Every PropertyChanged event from the project runs Update again.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


using Vsip.CalviZo.UIAdapters;

namespace Vsip.CalviZo
{
  public class ProjectCategory : Category
  {
    private Project project;

    public ProjectCategory(string name, Control editor, Project project, ILoader loader) : base(name, editor, project,loader)
    {
      this.project = project;
      this.SupportBrowsing = true;
      this.project.PropertyChanged +=new EventHandler(project_PropertyChanged);
    }

    private void project_PropertyChanged(object sender, EventArgs e)
    {
      this.Update();
    }

    public override void Update()
    {
      // Nothing is renamed until the category has an owner.
      if (Owner != null)
      {
        TreeNode node = Owner as TreeNode;
        node.Text = project.Id;
      }
    }
  }
}
