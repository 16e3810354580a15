namespace Vallevan.Metadata.Forms.Controls
{
	/// <summary>
	/// The Add, Update and Delete links under a grid whose level is not edited in the grid; it
	/// sits one row below the grid.
	/// </summary>
	public class GridButtons : GridHorizontalPanel
	{
		private Grid m_Grid;

		public GridButtons(Grid grid, Level level, Container container) : base("actions" + level.Name, container)
		{
			m_Grid = grid;
			grid.Buttons = this;
			AddChild(new LinkLabel(this, level.Name + "Add", " Add " + level.Description + "  ", "Add", level));
			AddChild(new LinkLabel(this, level.Name + "Update", " Update " + level.Description + "  ", "Update", level));
			AddChild(new LinkLabel(this, level.Name + "Delete", " Delete " + level.Description + "  ", "Delete", level));
		}

		public Grid Grid
		{
			get { return m_Grid; }
		}
	}
}
