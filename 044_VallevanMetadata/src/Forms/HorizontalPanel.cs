/*
 * A row panel named by its caller or, by default, "panel" plus a process-wide counter.
 */
namespace Vallevan.Metadata.Forms
{
	/// <summary>
	/// A plain panel laying its controls out in a row.
	/// </summary>
	public class HorizontalPanel : HorizontalContainer
	{
		private static int m_LastPanelNumber;
		private string m_Name;

		public HorizontalPanel(string name, Container container) : base(container)
		{
			m_Name = name;
		}

		/// <summary>
		/// The counter is shared by all panels and only grows (panel0, panel1, and so on), so
		/// default names stay distinct within a run.
		/// </summary>
		public HorizontalPanel(Container container) : this("panel" + m_LastPanelNumber++, container)
		{
		}

		public override string Name
		{
			get { return m_Name; }
		}

		public override Insets Insets
		{
			get { return UISettings.PanelInsets; }
		}

		public override IControlType ControlType
		{
			get { return ControlTypeFactory.GetPanel(); }
		}
	}
}
