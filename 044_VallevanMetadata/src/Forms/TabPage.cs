/*
 * Models a tab page that stacks its children vertically; the constructor only accepts a Tab as
 * parent, and the page uses relative location, the same TabInsets as its tab, and a factory-made
 * control type.
 */
namespace Vallevan.Metadata.Forms
{
	public class TabPage : VerticalContainer
	{
		private string m_Name;
		private string m_Description;

		public TabPage(string name, string description, Tab tab) : base(tab)
		{
			m_Name = name;
			m_Description = description;
		}

		public override string Name
		{
			get { return m_Name; }
		}

		public string Description
		{
			get { return m_Description; }
		}

		public override bool UseRelativeLocation
		{
			get { return true; }
		}

		public override Insets Insets
		{
			get { return UISettings.TabInsets; }
		}

		public override IControlType ControlType
		{
			get { return ControlTypeFactory.GetTabPage(this); }
		}
	}
}
