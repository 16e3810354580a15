using System.Windows.Forms;

namespace Vallevan.ActionLogger
{
	/// <summary>
	/// The unit test configuration: the same choices as when generating, without the tests and
	/// the class name, written back to the settings on OK.
	/// </summary>
	public class ActionLoggerSettings : UnitTestSettings
	{
		private TestSettings m_TestSettings;

		public ActionLoggerSettings(TestSettings testSettings)
			: base(new TestDefinitionArray(), testSettings, "")
		{
			m_TestSettings = testSettings;
			listTests.Enabled = false;
			txtClassName.Enabled = false;
			this.Text = "Unit Test Configuration";
		}

		protected override void OnClosed(System.EventArgs e)
		{
			if (this.DialogResult == DialogResult.OK)
			{
				m_TestSettings.WhereToSave = WhereToSave;
				m_TestSettings.FolderName = FolderName;
				m_TestSettings.ProjectName = ProjectName;
				m_TestSettings.NUnitPath = NUnitPath;
				m_TestSettings.OpenVSProject = OpenProject;
			}
			base.OnClosed(e);
		}
	}
}
