/*
 * Models a grid control with a fixed size read from UISettings, whatever it holds, GridInsets as
 * its margin, and a Level exposed unchanged; it reports itself expandable, and ControlTypeFactory
 * chooses its control type from the instance.
 */
namespace Vallevan.Metadata.Forms
{
	/// <summary>
	/// The user control a data provider's form shows its rows in.
	/// </summary>
	public class UserControlGrid : FormControl
	{
		private string m_Name;
		private Level m_Level;

		public UserControlGrid(string name, Level level, Container container) : base(container)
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
			get { return ControlTypeFactory.GetUserControlGrid(this); }
		}

		public override Size Size
		{
			get { return new Size(UISettings.UserControlGridWidth, UISettings.UserControlGridHeight); }
		}
	}
}
