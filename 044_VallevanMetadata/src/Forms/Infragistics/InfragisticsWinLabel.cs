namespace Vallevan.Metadata.Forms.Infragistics
{
	/// <summary>
	/// A label for a field row: its caption (caption true), or the field itself shown read-only,
	/// as wide as the field's editor.
	/// </summary>
	public class InfragisticsWinLabel : IControlType
	{
		private FieldRow m_FieldRow;
		private bool m_Caption;

		public InfragisticsWinLabel(FieldRow fieldRow) : this(fieldRow, false)
		{
		}

		public InfragisticsWinLabel(FieldRow fieldRow, bool caption)
		{
			m_FieldRow = fieldRow;
			m_Caption = caption;
		}

		public string ClassName
		{
			get { return "Infragistics.Win.Misc.UltraLabel"; }
		}

		public Size Size
		{
			get
			{
				UISettings uiSettings = m_FieldRow.UISettings;
				if (m_Caption)
				{
					return new Size(uiSettings.GetLabelWidth(m_FieldRow.Label), uiSettings.GetFontHeight(uiSettings.LabelFont.Font));
				}
				return uiSettings.GetControlSize(m_FieldRow.AttributeItem);
			}
		}

		public string Prefix
		{
			get { return m_Caption ? "label" : "labelValue"; }
		}

		public bool ShouldSuspendLayout
		{
			get { return false; }
		}

		public bool ShouldBeginInit
		{
			get { return false; }
		}
	}
}
