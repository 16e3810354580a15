/*
 * A fixed tree row that names one properties group and cannot be edited or deleted. Update writes
 * the name into column 0 and sets the icon through editor commands. New items are inserted after
 * its last child.
 */
using Jalnora.Common.Controls.Editors;
using Vallevan.AddIns.Definition;


namespace Vsip.CalviZo.StructEditor
{
	public class GroupNode : StructNode
	{
    private string name;
    private PropertiesGroup group;
    /// <summary>
    /// Holds the icon index, not a position in the tree.
    /// </summary>
    private int index;

    public GroupNode(string name, Jalnora.Common.Controls.Editors.StructEditor editor, PropertiesGroup group, int iconIndex) : base(editor)
    {
      this.group = group;
      this.name = name;
      this.index = iconIndex;
    }

    public PropertiesGroup PropertiesGroup
    {
      get
      {
        return group;
      }
    }

    public override StructPosition GetInsertPosition(object type)
    {
      // The type is ignored, so every insert goes after this group's last child.
      return new StructPosition(RefTypeEnum.LAST_CHILD_OF, this);
    }

    public override void Update()
    {
      base.Update();

      // The name always goes into column 0; the icon is set next.
      Editor.ExecuteCommand(new CmdSetText(this, 0, name));

      Editor.ExecuteCommand(new CmdSetIcon(this, index));
    }

    public override bool CanDelete()
    {
      return false;
    }

    public override bool CanEdit()
    {
      return false;
    }

	}
}
