namespace Vallevan.Metadata.Forms
{
	/// <summary>
	/// The caption of a field row: the attribute's description followed by the label delimiter.
	/// Columns give all their labels one width through LabelWidth.
	/// </summary>
	public class Label : FormControl
	{
		private AttributeItem m_Attribute;
		private int m_LabelWidth;
		private bool m_Visible = true;

		public Label(AttributeItem attribute, Container parent) : this(attribute, parent, "")
		{
		}

		/// <summary>
		/// kind names the attribute's kind ("Blob"); captions look the same for every kind.
		/// </summary>
		public Label(AttributeItem attribute, Container parent, string kind) : base(parent)
		{
			m_Attribute = attribute;
		}

		public AttributeItem AttributeItem
		{
			get { return m_Attribute; }
		}

		public string Text
		{
			get
			{
				string text = m_Attribute.Description != null && m_Attribute.Description.Length > 0 ? m_Attribute.Description : m_Attribute.Name;
				return text + UISettings.LabelDelimiter;
			}
		}

		public override string ControlText
		{
			get { return Text; }
		}

		public override string Name
		{
			get { return m_Attribute.Name; }
		}

		public override Insets Insets
		{
			get { return UISettings.LabelInsets; }
		}

		public override IControlType ControlType
		{
			get { return ControlTypeFactory.GetLabel2((FieldRow)ParentControl); }
		}

		/// <summary>
		/// 0 until the column sets a common width; then Size uses it.
		/// </summary>
		public int LabelWidth
		{
			get { return m_LabelWidth; }
			set { m_LabelWidth = value; }
		}

		public bool Visible
		{
			get { return m_Visible; }
			set { m_Visible = value; }
		}

		public override Size Size
		{
			get
			{
				Size size = RealSize;
				if (m_LabelWidth > 0)
				{
					size.Width = m_LabelWidth;
				}
				return size;
			}
		}

		/// <summary>
		/// The width the text needs, whatever width the column set.
		/// </summary>
		public override Size RealSize
		{
			get
			{
				return new Size(UISettings.GetLabelWidth(this), UISettings.GetFontHeight(UISettings.LabelFont.Font));
			}
		}

		public override bool NeedsLayoutManager
		{
			get { return true; }
		}
	}
}
