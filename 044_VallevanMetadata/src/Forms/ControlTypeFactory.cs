/*
 * A static front for the control-type factory used while a form is built. Callers set Factory
 * first, and every Get method then forwards to it. Group, panel, combo box, link label, user
 * control and user button fall back to a standard Windows Forms type when the factory returns
 * null. The other methods pass the factory's result, null included, straight through.
 */
using System.Collections;
using Vallevan.Metadata.Forms.Standard;

namespace Vallevan.Metadata.Forms
{
	/// <summary>
	/// The control types the form being built uses, from the factory set for it (Win or Web).
	/// Where that factory has no group, combo box or user control type of its own (it returns
	/// null), the standard Windows Forms one is used.
	/// </summary>
	public sealed class ControlTypeFactory
	{
		/// <summary>
		/// Shared by all callers in the process. Every Get method throws NullReferenceException
		/// while it is unset.
		/// </summary>
		private static IControlTypeFactory m_Factory;
		/// <summary>
		/// Only stored here; no method of this class reads it.
		/// </summary>
		private static string m_InfragisticsVersion;

		private ControlTypeFactory()
		{
		}

		public static IControlTypeFactory Factory
		{
			get { return m_Factory; }
			set { m_Factory = value; }
		}

		public static string InfragisticsVersion
		{
			get { return m_InfragisticsVersion; }
			set { m_InfragisticsVersion = value; }
		}

		public static IControlType GetTextField(Field field)
		{
			return m_Factory.GetTextField(field);
		}

		public static IControlType GetLinkLabelPromptField(Field field)
		{
			return m_Factory.GetLinkLabelPromptField(field);
		}

		public static IControlType GetLabel(FieldRow fieldRow)
		{
			return m_Factory.GetLabel(fieldRow);
		}

		public static IControlType GetLabel2(FieldRow fieldRow)
		{
			return m_Factory.GetLabel2(fieldRow);
		}

		public static IControlType GetGroup()
		{
			IControlType controlType = m_Factory.GetGroup();
			// For example, the web factory's GetGroup returns a web group box, so no fallback is
			// used; a factory returning null gets a new WinGroup.
			return controlType != null ? controlType : new WinGroup();
		}

		public static IControlType GetUserCustomControl(Hashtable metadataInfo)
		{
			IControlType controlType = m_Factory.GetUserCustomControl(metadataInfo);
			// The web factory returns null here, so web forms also get a WinUserControl built from
			// the same metadata.
			return controlType != null ? controlType : new WinUserControl(metadataInfo);
		}

		public static IControlType GetUserCustomButton(Hashtable metadataInfo)
		{
			IControlType controlType = m_Factory.GetUserCustomButton(metadataInfo);
			return controlType != null ? controlType : new WinUserButton(metadataInfo);
		}

		public static IControlType GetTab(Tab tab)
		{
			return m_Factory.GetTab(tab);
		}

		public static IControlType GetTabPage(TabPage tabPage)
		{
			return m_Factory.GetTabPage(tabPage);
		}

		public static IControlType GetCheckBox(Field field)
		{
			return m_Factory.GetCheckBox(field);
		}

		public static IControlType GetViewImage(Field field)
		{
			return m_Factory.GetViewImage(field);
		}

		public static IControlType GetComboBox(Field field)
		{
			IControlType controlType = m_Factory.GetComboBox(field);
			// The fallback is built from the same field.
			return controlType != null ? controlType : new WinComboBox(field);
		}

		public static IControlType GetDatePicker(Field field)
		{
			return m_Factory.GetDatePicker(field);
		}

		public static IControlType GetDateTimePicker(Field field)
		{
			return m_Factory.GetDateTimePicker(field);
		}

		public static IControlType GetGrid(Grid grid)
		{
			return m_Factory.GetGrid(grid);
		}

		public static IControlType GetUserControlGrid(UserControlGrid userControlGrid)
		{
			return m_Factory.GetUserControlGrid(userControlGrid);
		}

		public static IControlType GetPanel()
		{
			IControlType controlType = m_Factory.GetPanel();
			return controlType != null ? controlType : new WinPanel();
		}

		public static IControlType GetLinkLabel(LinkLabel linkLabel)
		{
			IControlType controlType = m_Factory.GetLinkLabel(linkLabel);
			return controlType != null ? controlType : new WinLinkLabel(linkLabel);
		}
	}
}
