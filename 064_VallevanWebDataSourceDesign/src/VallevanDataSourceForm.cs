/*
 * Edits a VallevanDataSource's adapter type, fill method and updatable flag in a dialog.
 * Initialize must run before it is shown: it copies the current settings, lists IDataAdapter types
 * from the designer's type discovery service, and fills the fill-method list for the chosen type.
 * Changing the type refills that list, and OK writes the choices back.
 */
using System;
using System.ComponentModel.Design;
using System.Data;
using System.Reflection;
using System.Windows.Forms;

namespace Vallevan.Web.DataSource.Design
{
	public partial class VallevanDataSourceForm : Form
	{
		VallevanDataSource m_DataSource;
		Type m_DataAdapterType;
		FillMethod m_FillMethod;
		Boolean m_Updateable;

		public void Initialize(IServiceProvider serviceProvider, VallevanDataSource dataSource)
		{
			this.m_DataAdapterType = dataSource.DataAdapterType;
			this.m_DataSource = dataSource;
			this.m_FillMethod = dataSource.FillMethod;
			this.m_Updateable = dataSource.Updatable;

			ITypeDiscoveryService typeDiscovery = (ITypeDiscoveryService)serviceProvider.GetService(typeof(ITypeDiscoveryService));
			if (typeDiscovery != null)
			{
				comboBoxComponent.DisplayMember = "FullName";
				comboBoxComponent.DataSource = typeDiscovery.GetTypes(typeof(IDataAdapter), true);

				if (this.m_DataAdapterType != null)
				{
					comboBoxComponent.SelectedItem = this.m_DataAdapterType;
					comboFillMethod.SelectedItem = this.m_FillMethod;
				}
				else
				{
					// With no type yet, whatever type the bound list selects becomes the current
					// one, so RefreshMethods has something to list.
					this.m_DataAdapterType = (Type)comboBoxComponent.SelectedItem;
				}
			}

			checkUpdatable.Checked = this.m_Updateable;

			RefreshMethods();

			// Hooked last, so selections made during setup don't trigger a second refresh.
			this.comboBoxComponent.SelectedIndexChanged += new EventHandler(comboBoxComponent_SelectedIndexChanged);
		}

		private void RefreshMethods()
		{
			if (this.m_DataAdapterType != null)
			{
				comboFillMethod.DisplayMember = "Name";

				comboFillMethod.DataSource = FillMethod.CreateFillMethods(this.m_DataAdapterType, this.m_DataSource.DataSet);

				// The source's current fill method is selected again after each rebind.
				if (this.m_FillMethod != null)
				{
					comboFillMethod.SelectedItem = this.m_FillMethod;
				}
			}
		}

		public VallevanDataSourceForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// OK handler: writes the selections back to the data source and merges parameters only
		/// when requested; Cancel leaves the source untouched.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			this.m_DataSource.SetDataAdapterType((Type)comboBoxComponent.SelectedItem);
			this.m_DataSource.FillMethodName = ((FillMethod)comboFillMethod.SelectedItem).Name;
			this.m_DataSource.Updatable = checkUpdatable.Checked;

			// if requested, merge parameters
			if (this.checkParameters.Checked)
			{
				this.m_DataSource.MergeParameters();
			}
		}

		private void comboBoxComponent_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.m_DataAdapterType = (Type)comboBoxComponent.SelectedItem;
			this.RefreshMethods();
		}
	}
}
