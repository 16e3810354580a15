/*
 * A fixed container row that shows a name in column 0 and an icon. It refuses edits, deletions and
 * child inserts through its Can methods, yet GetInsertPosition still names the place after its
 * last child.
 */
using Jalnora.Common.Controls.Editors;
using Jalnora.Common;

namespace Vsip.CalviZo.StructEditor
{
	public class GroupsHolderNode : StructNode
	{
    private string name;
    /// <summary>
    /// Holds the icon index that Update applies.
    /// </summary>
    private int index;

    public GroupsHolderNode(Jalnora.Common.Controls.Editors.StructEditor editor, string name, int iconIndex) : base(editor)
    {
      this.name = name;
      this.index = iconIndex;
    }

    public override StructPosition GetInsertPosition(object type)
    {
      return new StructPosition(RefTypeEnum.LAST_CHILD_OF, this);
    }

    public override void Update()
    {
      base.Update();

      // Text and icon are set through editor commands, in that order, each time Update runs.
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

    /// <summary>
    /// Inserting children is refused here, even though GetInsertPosition names this node.
    /// </summary>
    public override bool CanInsertChildren()
    {
      return false;
    }

	}
}
