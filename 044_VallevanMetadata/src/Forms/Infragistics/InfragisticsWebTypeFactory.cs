/*
 * Maps each kind of form control to a web control type: the class name written into the page, a
 * name prefix and a starting size. Sizes are either fixed pixel values or measured through the
 * control's UISettings from the attribute, label text or font. Radio buttons, forms, group columns
 * and user controls get null. ControlTypeFactory puts a Windows type in place of the null user
 * control.
 */
using System.Collections;

namespace Vallevan.Metadata.Forms.Infragistics
{
	/// <summary>
	/// Control types of the generated web forms (ASP.NET and Infragistics web controls).
	/// </summary>
	public class InfragisticsWebTypeFactory : IControlTypeFactory
	{
		private string m_Version;

		public InfragisticsWebTypeFactory(string version)
		{
			m_Version = version;
		}


		public IControlType GetTextField(Field field)
		{
			return new InfragisticsWebControl("Infragistics.WebUI.WebDataInput.WebTextEdit", "text", field.UISettings.GetControlSize(field.AttributeItem));
		}

		public IControlType GetLinkLabelPromptField(Field field)
		{
			return new InfragisticsWebControl("System.Web.UI.WebControls.HyperLink", "linkPrompt", field.UISettings.GetControlSize(field.AttributeItem));
		}

		public IControlType GetLabel(FieldRow fieldRow)
		{
			// The value label takes the attribute's control size; GetLabel2 sizes the caption
			// label to its text instead.
			return new InfragisticsWebControl("System.Web.UI.WebControls.Label", "labelValue", fieldRow.UISettings.GetControlSize(fieldRow.AttributeItem));
		}

		public IControlType GetLabel2(FieldRow fieldRow)
		{
			UISettings uiSettings = fieldRow.UISettings;
			// Width is measured from the label text, and height is the label font's height.
			return new InfragisticsWebControl("System.Web.UI.WebControls.Label", "label", new Size(uiSettings.GetLabelWidth(fieldRow.Label), uiSettings.GetFontHeight(uiSettings.LabelFont.Font)));
		}

		public IControlType GetGroup()
		{
			return new InfragisticsWebControl("Infragistics.WebUI.Misc.WebGroupBox", "group", new Size(0, 0));
		}

		public IControlType GetUserCustomControl(Hashtable metadataInfo)
		{
			return null;
		}

		public IControlType GetUserCustomButton(Hashtable metadataInfo)
		{
			// Custom buttons use a fixed 75 by 24 size and ignore the metadata.
			return new InfragisticsWebControl("System.Web.UI.WebControls.Button", "button", new Size(75, 24));
		}

		public IControlType GetGroupColumn(Column column)
		{
			return null;
		}

		public IControlType GetTab(Tab tab)
		{
			return new InfragisticsWebControl("Infragistics.WebUI.UltraWebTab.UltraWebTab", "tab", new Size(12, 12));
		}

		public IControlType GetTabPage(TabPage tabPage)
		{
			// Tab pages get an empty prefix.
			return new InfragisticsWebControl("Infragistics.WebUI.UltraWebTab.Tab", "", new Size(12, 12));
		}

		public IControlType GetForm(Form form)
		{
			return null;
		}

		public IControlType GetRadioButton(Field radioButton)
		{
			return null;
		}

		public IControlType GetCheckBox(Field field)
		{
			return new InfragisticsWebControl("System.Web.UI.WebControls.CheckBox", "check", new Size(20, 20));
		}

		public IControlType GetViewImage(Field field)
		{
			return new InfragisticsWebControl("System.Web.UI.WebControls.Image", "image", new Size(240, 200));
		}

		public IControlType GetComboBox(Field field)
		{
			return new InfragisticsWebControl("System.Web.UI.WebControls.DropDownList", "combo", field.UISettings.GetControlSize(field.AttributeItem));
		}

		public IControlType GetDatePicker(Field field)
		{
			return new InfragisticsWebControl("Infragistics.WebUI.WebSchedule.WebDateChooser", "date", new Size(121, 21));
		}

		public IControlType GetDateTimePicker(Field field)
		{
			return new InfragisticsWebControl("Infragistics.WebUI.WebDataInput.WebDateTimeEdit", "dateTime", new Size(160, 21));
		}

		public IControlType GetGrid(Grid grid)
		{
			return new InfragisticsWebControl("Infragistics.WebUI.UltraWebGrid.UltraWebGrid", "grid", new Size(600, 200));
		}

		public IControlType GetUserControlGrid(UserControlGrid userControlGrid)
		{
			// The class name is built from the grid's name; for example, a grid named Orders gives
			// OrdersUserDataGrid.
			return new InfragisticsWebControl(userControlGrid.Name + "UserDataGrid", "userControlDataGrid", new Size(600, 350));
		}

		public IControlType GetPanel()
		{
			return new InfragisticsWebControl("System.Web.UI.WebControls.Panel", "panel", new Size(0, 0));
		}

		public IControlType GetLinkLabel(LinkLabel linkLabel)
		{
			UISettings uiSettings = linkLabel.UISettings;
			// Sized to its text: the width of Text in the link font, and the height of that font.
			return new InfragisticsWebControl("System.Web.UI.WebControls.LinkButton", "linkButton", new Size(uiSettings.GetStringWidth(linkLabel.Text, uiSettings.LinkLabelFont.Font), uiSettings.GetFontHeight(uiSettings.LinkLabelFont.Font)));
		}
	}

	/// <summary>
	/// A web control type: the class written into the page, its name prefix and size.
	/// </summary>
	public class InfragisticsWebControl : IControlType
	{
		private string m_ClassName;
		private string m_Prefix;
		private Size m_Size;

		public InfragisticsWebControl(string className, string prefix, Size size)
		{
			m_ClassName = className;
			m_Prefix = prefix;
			m_Size = size;
		}

		public string ClassName
		{
			get { return m_ClassName; }
		}

		public Size Size
		{
			// A new Size is built on each read from the stored width and height.
			get { return new Size(m_Size.Width, m_Size.Height); }
		}

		public string Prefix
		{
			get { return m_Prefix; }
		}

		/// <summary>
		/// Both this and ShouldBeginInit are false for every web control type.
		/// </summary>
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
