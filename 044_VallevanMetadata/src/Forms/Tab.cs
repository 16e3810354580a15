namespace Vallevan.Metadata.Forms
{
	/// <summary>
	/// A tab control: its pages lie one over the other.
	/// </summary>
	public class Tab : VerticalContainer
	{
		private string m_Name;
		private string m_Description;

		public Tab(string name, string description, Container container) : base(container)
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

		public override Orientation Orientation
		{
			get { return Orientation.Superposed; }
		}

		public override Insets Insets
		{
			get { return UISettings.TabInsets; }
		}

		public override IControlType ControlType
		{
			get { return ControlTypeFactory.GetTab(this); }
		}

		/// <summary>
		/// The pages share one place, so the tab is as big as its biggest page.
		/// </summary>
		public override Size Size
		{
			get
			{
				Size size = new Size(0, 0);
				foreach (FormControl page in ChildControlList)
				{
					size.Width = System.Math.Max(size.Width, page.Size.Width + page.Insets.Width);
					size.Height = System.Math.Max(size.Height, page.Size.Height + page.Insets.Height);
				}
				size.Width += Insets.Width + SizeAdjustment.Width;
				size.Height += Insets.Height + SizeAdjustment.Height;
				return size;
			}
		}
	}
}
