using System.Collections.Generic;
using Vallevan.Metadata.Forms.Controls;

namespace Vallevan.Metadata.Forms
{
	/// <summary>
	/// The grid of a sublevel, with the names of the attributes it shows as columns and, when the
	/// level is not edited in the grid, its bar of buttons.
	/// </summary>
	public class Grid : FormControl
	{
		private string m_Name;
		private Level m_Level;
		private List<string> m_Columns = new List<string>();
		private GridButtons m_Buttons;

		public Grid(string name, Level level, Container container) : base(container)
		{
			m_Name = name;
			m_Level = level;
		}

		public override string Name
		{
			get { return m_Name; }
		}

		public Level Level
		{
			get { return m_Level; }
		}

		public List<string> Columns
		{
			get { return m_Columns; }
			set { m_Columns = value; }
		}

		public GridButtons Buttons
		{
			get { return m_Buttons; }
			set { m_Buttons = value; }
		}

		public override bool IsExpandableControl
		{
			get { return true; }
		}

		public override Insets Insets
		{
			get { return UISettings.GridInsets; }
		}

		public override IControlType ControlType
		{
			get { return ControlTypeFactory.GetGrid(this); }
		}

		public override Size Size
		{
			get { return new Size(UISettings.MaximumGridWidth, UISettings.GridHeight); }
		}
	}
}
