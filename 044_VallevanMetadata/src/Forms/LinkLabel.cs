namespace Vallevan.Metadata.Forms
{
	/// <summary>
	/// A link that runs an action (Add, Update, Delete) on the rows of a sublevel's grid.
	/// </summary>
	public class LinkLabel : FormControl
	{
		private string m_Name;
		private string m_Text;
		private string m_Action;
		private Level m_Level;

		public LinkLabel(Container parent, string name, string text, string action, Level level) : base(parent)
		{
			m_Name = name;
			m_Text = text;
			m_Action = action;
			m_Level = level;
		}

		public override string Name
		{
			get { return m_Name; }
		}

		public string Text
		{
			get { return m_Text; }
		}

		public override string ControlText
		{
			get { return m_Text; }
		}

		public string Action
		{
			get { return m_Action; }
		}

		public Level Level
		{
			get { return m_Level; }
		}

		public override Insets Insets
		{
			get { return UISettings.LinkLabelInsets; }
		}

		public override IControlType ControlType
		{
			get { return ControlTypeFactory.GetLinkLabel(this); }
		}
	}

	/// <summary>
	/// The link that shows or hides the sublevel's grid.
	/// </summary>
	public class LinkLabelExpandable : LinkLabel
	{
		public LinkLabelExpandable(Container parent, string name, string text, string action, Level level)
			: base(parent, name + "Expand", text, action, level)
		{
		}

		public override bool IsExpandableControl
		{
			get { return true; }
		}
	}
}
