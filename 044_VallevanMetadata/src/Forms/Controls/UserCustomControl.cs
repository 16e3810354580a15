/*
 * A placed user control, named and captioned by its constructor. It takes no layout manager and
 * uses group insets. Each read of ControlType asks ControlTypeFactory for a type built from its
 * metadata properties.
 */
namespace Vallevan.Metadata.Forms.Controls
{
	/// <summary>
	/// A user control placed on the layout; its type comes from its metadata.
	/// </summary>
	public class UserCustomControl : HorizontalContainer
	{
		private string m_Name;
		private string m_Description;

		public UserCustomControl(string name, string description, Container container) : base(container)
		{
			m_Name = name;
			m_Description = description;
		}

		public override bool CanHaveLayoutManager
		{
			get { return false; }
		}

		public override Insets Insets
		{
			get { return this.UISettings.GroupInsets; }
		}

		public override string Name
		{
			get { return m_Name; }
		}

		public override IControlType ControlType
		{
			get { return ControlTypeFactory.GetUserCustomControl(MetadataProperties); }
		}

		public string Description
		{
			get { return m_Description; }
		}
	}
}
