namespace Vallevan.Metadata.Forms
{
	/// <summary>
	/// Groups columns without drawing anything: its children are placed in its parent's table.
	/// </summary>
	public class VirtualGroup : HorizontalContainer
	{
		private string m_Name;

		public VirtualGroup(string name, Container container) : base(container)
		{
			m_Name = name;
		}

		public override bool IsVirtual
		{
			get { return true; }
		}

		public override string Name
		{
			get { return m_Name; }
		}

		public override Insets Insets
		{
			get { return Insets.Empty; }
		}

		public override IControlType ControlType
		{
			get { return ControlTypeFactory.GetPanel(); }
		}
	}
}
