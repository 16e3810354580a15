/*
 * Lists the objects the add-in configuration selects from the business framework, with business
 * components checked by default. Generate then builds one web service per checked object into the
 * target project. That project is fetched or created first and given references to the source
 * project and, when present, the data set project. Each object's data adapter methods become web
 * methods, and when data classes are chosen their types are generated before the service.
 */
using System;
using System.Collections;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using EnvDTE;
using VSLangProj;
using Vallevan.AddIns.Helper;
using Vallevan.Metadata;
using Vallevan.Metadata.SerializedInfo;

namespace Vallevan.AddIns.WrapperGenerator
{
	/// <summary>
	/// Wraps the chosen business components in web services: in the web project the add-in names
	/// (created when missing, referencing the data adapters and data sets projects), one service
	/// per component offering its data adapter's methods over data sets and, when chosen, over
	/// data classes with their marshalling.
	/// </summary>
	public class BusinessFrameworkWrapperer : System.Windows.Forms.Form
	{
		private _DTE m_Dte;
		private Project m_SourceProject;
		private Project m_SourceProjectDataSet;
		private BusinessFramework m_BusinessFramework;
		private AddInsInfo m_Config;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckedListBox lstObjects;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtNamespace;
		private System.Windows.Forms.CheckBox chkDataSets;
		private System.Windows.Forms.CheckBox chkData;
		private System.Windows.Forms.Button btnGenerate;
		private System.Windows.Forms.Button btnCancel;

		public BusinessFrameworkWrapperer(_DTE dte, Project sourceProject, BusinessFramework businessFramework, AddInsInfo config, Project sourceProjectDataSet)
		{
			m_Dte = dte;
			m_SourceProject = sourceProject;
			m_SourceProjectDataSet = sourceProjectDataSet;
			m_BusinessFramework = businessFramework;
			m_Config = config;
			InitializeComponent();
			txtNamespace.Text = config.SelectedProjectName;
			// Items hold only the object name and are checked when the object is a business
			// component; Generate looks each object up again by that name.
			foreach (FrameworkObject fo in config.GetSelectedObjects(businessFramework))
				lstObjects.Items.Add(fo.ObjectName, fo.ObjectType == ObjectType.BusinessComponent);
		}

		/// <summary>
		/// Generates the services of the checked components.
		/// </summary>
		public void Generate()
		{
			Jalnora.Template.Helper.Language language = m_Config.SelectedLanguage;
			string namespaceName = txtNamespace.Text;
			Project project = DTEHelper.GetOrCreateProjectByName(m_Dte, m_Config.SelectedProjectName, language, ProjectType.Service, m_Config.SelectedPath, false);
			VSProject vsProject = (VSProject)project.Object;
			// The references are skipped when the project exposes no automation object.
			if (vsProject != null)
			{
				vsProject.References.AddProject(m_SourceProject);
				if (m_SourceProjectDataSet != null)
					vsProject.References.AddProject(m_SourceProjectDataSet);
			}
			foreach (string objectName in lstObjects.CheckedItems)
			{
				FrameworkObject fo = m_BusinessFramework.FindFrameworkObjectByName(objectName);
				WebServiceAttribute service = new WebServiceAttribute();
				// Each service gets its own XML namespace, ending in the namespace text and the
				// object name: namespace Sales and object Order end in /Sales/Order.
				service.Namespace = "http://tempuri.org/" + namespaceName + "/" + fo.ObjectName;
				ClassAttribute classAttribute = new ClassAttribute(fo, service, new SoapDocumentServiceAttribute());
				ArrayList methods = new ArrayList();
				foreach (MethodInfoString method in fo.GetIDataAdapterMethods())
					methods.Add(new MethodAttribute(method, new WebMethodAttribute(), new SoapDocumentMethodAttribute()));
				// The types are generated into the project before the service, and both check
				// boxes are passed on to the service generator.
				if (chkData.Checked)
					new TypeGenerator().Generate(project, namespaceName, language, classAttribute);
				new WebServiceGenerator().Generate(project, namespaceName, language, classAttribute, (MethodAttribute[])methods.ToArray(typeof(MethodAttribute)), chkDataSets.Checked, chkData.Checked);
			}
		}

		private void btnGenerate_Click(object sender, EventArgs e)
		{
			Generate();
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.lstObjects = new System.Windows.Forms.CheckedListBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtNamespace = new System.Windows.Forms.TextBox();
			this.chkDataSets = new System.Windows.Forms.CheckBox();
			this.chkData = new System.Windows.Forms.CheckBox();
			this.btnGenerate = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(200, 16);
			this.label1.Text = "Business Components";
			// 
			// lstObjects
			// 
			this.lstObjects.CheckOnClick = true;
			this.lstObjects.Location = new System.Drawing.Point(8, 28);
			this.lstObjects.Name = "lstObjects";
			this.lstObjects.Size = new System.Drawing.Size(376, 184);
			this.lstObjects.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 227);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 16);
			this.label2.Text = "Namespace";
			// 
			// txtNamespace
			// 
			this.txtNamespace.Location = new System.Drawing.Point(96, 224);
			this.txtNamespace.Name = "txtNamespace";
			this.txtNamespace.Size = new System.Drawing.Size(288, 20);
			this.txtNamespace.TabIndex = 1;
			// 
			// chkDataSets
			// 
			this.chkDataSets.Checked = true;
			this.chkDataSets.Location = new System.Drawing.Point(8, 256);
			this.chkDataSets.Name = "chkDataSets";
			this.chkDataSets.Size = new System.Drawing.Size(376, 20);
			this.chkDataSets.TabIndex = 2;
			this.chkDataSets.Text = "Methods with DataSets";
			// 
			// chkData
			// 
			this.chkData.Location = new System.Drawing.Point(8, 280);
			this.chkData.Name = "chkData";
			this.chkData.Size = new System.Drawing.Size(376, 20);
			this.chkData.TabIndex = 3;
			this.chkData.Text = "Methods with data classes";
			// 
			// btnGenerate
			// 
			this.btnGenerate.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnGenerate.Location = new System.Drawing.Point(228, 312);
			this.btnGenerate.Name = "btnGenerate";
			this.btnGenerate.TabIndex = 4;
			this.btnGenerate.Text = "&Generate";
			this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(309, 312);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "&Cancel";
			// 
			// BusinessFrameworkWrapperer
			// 
			this.AcceptButton = this.btnGenerate;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(392, 344);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnGenerate);
			this.Controls.Add(this.chkData);
			this.Controls.Add(this.chkDataSets);
			this.Controls.Add(this.txtNamespace);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lstObjects);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BusinessFrameworkWrapperer";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Web Services Wrapper";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
