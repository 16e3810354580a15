/*
 * A fixed dialog listing the available add-ins; choosing one fills the description and proposes
 * its name as the project name. Pressing OK creates the add-in instance and packs the name,
 * language and path into an AddInsInfo, which the two read-only properties return after the dialog
 * closes with OK. Cancel closes the dialog without creating anything, so both properties stay
 * null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EnvDTE;
using Jalnora.Template.Helper;
using Language = Jalnora.Template.Helper.Language;
using Vallevan.AddIns.AddInsInterface;
using Vallevan.AddIns.Helper;

namespace Vallevan.AddIns.Executer
{
	/// <summary>
	/// Lets the user pick one of the installed add-ins and the name, folder and language of the
	/// project it generates.
	/// </summary>
	public class AddInNewInformation : Form
	{
		private Project m_DataAdapterProject;
		private AddInsObjects m_AddInsObjects;
		private IAddInsInterface m_SelectedAddIn;
		private AddInsInfo m_SelectedInfo;

		private ListBox addInsList = new ListBox();
		private Label descriptionLabel = new Label();
		private TextBox nameText = new TextBox();
		private TextBox pathText = new TextBox();
		private ComboBox languageCombo = new ComboBox();
		private Button okButton = new Button();
		private Button cancelButton = new Button();

		/// <summary>
		/// The handler is attached before the first item is selected at the end, so that initial
		/// selection already fills the description and the name.
		/// </summary>
		public AddInNewInformation(_DTE dte, Project dataAdapterProject, Project dataSetProject, AddInsObjects addInsObjects)
		{
			m_DataAdapterProject = dataAdapterProject;
			m_AddInsObjects = addInsObjects;

			Text = "ValleVan Addins";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			MaximizeBox = false;
			MinimizeBox = false;
			ClientSize = new Size(460, 330);

			addInsList.SetBounds(10, 10, 440, 140);
			addInsList.DisplayMember = "Name";
			// A null add-in array just leaves the list empty; the OK button then does nothing.
			if (addInsObjects.objects != null)
				addInsList.Items.AddRange(addInsObjects.objects);
			addInsList.SelectedIndexChanged += new EventHandler(addInsList_SelectedIndexChanged);
			descriptionLabel.SetBounds(10, 155, 440, 30);
			AddField("Project name", nameText, 190);
			AddField("Output path", pathText, 220);
			languageCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			languageCombo.DisplayMember = "Description";
			languageCombo.Items.AddRange(Language.GetAvailableLanguages());
			// Index 0 requires GetAvailableLanguages to return at least one language, otherwise
			// setting it throws.
			languageCombo.SelectedIndex = 0;
			AddField("Language", languageCombo, 250);

			okButton.Text = "OK";
			okButton.SetBounds(290, 290, 75, 25);
			okButton.Click += new EventHandler(okButton_Click);
			cancelButton.Text = "Cancel";
			cancelButton.SetBounds(375, 290, 75, 25);
			cancelButton.DialogResult = DialogResult.Cancel;
			// Enter runs okButton_Click, which sets DialogResult itself; the cancel button closes
			// the form through its own DialogResult.
			AcceptButton = okButton;
			CancelButton = cancelButton;
			Controls.AddRange(new Control[] { addInsList, descriptionLabel, okButton, cancelButton });
			if (addInsList.Items.Count > 0)
				addInsList.SelectedIndex = 0;
		}

		/// <summary>
		/// Places the caption 3 pixels lower than its field so the texts line up; for example top
		/// 190 puts the label at y 193 and the field at x 110, 340 wide, ending at x 450.
		/// </summary>
		private void AddField(string caption, Control field, int top)
		{
			Label label = new Label();
			label.Text = caption;
			label.SetBounds(10, top + 3, 100, 20);
			field.SetBounds(110, top, 340, 20);
			Controls.Add(label);
			Controls.Add(field);
		}

		/// <summary>
		/// The add-in chosen, created when OK is pressed.
		/// </summary>
		public IAddInsInterface SelectedAddInsInterfaceObject
		{
			get { return m_SelectedAddIn; }
		}

		public AddInsInfo SelectedInfo
		{
			get { return m_SelectedInfo; }
		}

		private void addInsList_SelectedIndexChanged(object sender, EventArgs e)
		{
			// List items are AddInsObject, so SelectedItem is cast directly; a null selection
			// leaves the fields as they are.
			AddInsObject addIn = (AddInsObject)addInsList.SelectedItem;
			if (addIn == null)
				return;
			descriptionLabel.Text = addIn.Description;
			// Each change of selection overwrites any project name the user has typed.
			nameText.Text = addIn.Name;
		}

		/// <summary>
		/// When no add-in is selected or it yields no instance, DialogResult is not set and the
		/// dialog stays open.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
			AddInsObject addIn = (AddInsObject)addInsList.SelectedItem;
			if (addIn == null)
				return;
			m_SelectedAddIn = addIn.GetAddInsInstance();
			if (m_SelectedAddIn == null)
				return;
			m_SelectedInfo = new AddInsInfo();
			m_SelectedInfo.SelectedProjectName = nameText.Text;
			m_SelectedInfo.SelectedLanguage = (Language)languageCombo.SelectedItem;
			// A path of only spaces counts as empty and is replaced by the default path for the
			// add-in's project types; a path that is not empty is kept as typed, untrimmed.
			m_SelectedInfo.SelectedPath = pathText.Text.Trim().Length > 0 ? pathText.Text : DTEHelper.GetDefaultProjectPath(m_DataAdapterProject, m_SelectedAddIn.AddinConfiguration.ProjectTypes);
			DialogResult = DialogResult.OK;
		}
	}
}
