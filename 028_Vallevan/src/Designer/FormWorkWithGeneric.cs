/*
 * Fills a fresh data set through the component's data adapter when the form opens and on Refresh,
 * binds it to the grid, and sends the grid's changes back through the adapter on Save. The two
 * column flags decide whether the grid allows editing and whether the Save task is offered at all.
 * When either flag is set, only Refresh and Close appear.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Vallevan.ActionLogger;
using Vallevan.Metadata;
using Vallevan.WinHelper;

namespace Vallevan.Designer
{
	/// <summary>
	/// Works with the instances of a business component: its data adapter fills the grid, and
	/// the changes made there are saved through the same adapter. While recording, the save is
	/// logged, and the fill too unless the test settings exclude it.
	/// </summary>
	public class FormWorkWithGeneric : System.Windows.Forms.Form, IFormTasks
	{
		public FrameworkObject frameworkObject;
		private bool m_ColumnsNoEdit;
		private bool m_ColumnsDisabled;
		private TestSettings m_TestSettings;
		private DataSet m_DataSet;
		private IDataAdapter m_DataAdapter;
		private UltraGrid grid;

		public FormWorkWithGeneric(FrameworkObject fo, bool columnsNoEdit, bool columnsDisabled, TestSettings testSettings)
		{
			frameworkObject = fo;
			m_ColumnsNoEdit = columnsNoEdit;
			m_ColumnsDisabled = columnsDisabled;
			m_TestSettings = testSettings;
			InitializeComponent();
			this.Text = fo.ObjectDescription.Length == 0 ? fo.ObjectName : fo.ObjectDescription;
			m_DataAdapter = fo.GetDataAdapter();
			FillData();
		}

		/// <summary>
		/// Reloads every instance from the data adapter.
		/// </summary>
		public void FillData()
		{
			// Refresh replaces the data set rather than refilling it, so unsaved changes in the
			// grid are dropped.
			m_DataSet = frameworkObject.GetDataSet();
			try
			{
				m_DataAdapter.Fill(m_DataSet);
				if (Helper.Recording && !m_TestSettings.ExcludeFillFromWorkWith)
					Logger.Instance.Log(new FillInformation(m_DataAdapter.GetType().FullName, "Fill", new string[0], new object[0], m_DataSet.Copy()));
			}
			catch (Exception e)
			{
				ShowMessageBox.ShowMessageBoxInfo(e.Message, this.Text);
				if (Helper.Recording && !m_TestSettings.ExcludeFillFromWorkWith)
					Logger.Instance.Log(new FillInformation(m_DataAdapter.GetType().FullName, "Fill", new string[0], new object[0], m_DataSet.Copy(), e.GetType().FullName));
			}
			// The grid is bound even after a failed fill and then styled; the last argument to
			// SetUltraDataGridProperties is true only when both flags are false, the same test
			// that offers Save.
			grid.DataSource = m_DataSet;
			Level rootLevel = frameworkObject.RootLevel;
			UltraGridStyle.SetUltraDataGridProperties(grid, rootLevel, m_ColumnsNoEdit, m_ColumnsDisabled, !m_ColumnsNoEdit && !m_ColumnsDisabled);
			UltraGridStyle.SetUltraDataGridStyle(grid, frameworkObject, rootLevel, true, false, false, rootLevel, true);
		}

		private void SaveData()
		{
			// Focus goes to the grid before DataInterchange.DataUpdate is given the adapter, the
			// data set and the form title.
			grid.Focus();
			DataInterchange.DataUpdate(m_DataAdapter, m_DataSet, this.Text);
		}

		#region IFormTasks

		public void SetTasks(UltraExplorerBar explorerBar)
		{
			UltraExplorerBarGroup group = explorerBar.Groups.Add("Tasks", this.Text);
			group.Items.Add("Refresh", "Refresh");
			if (!m_ColumnsNoEdit && !m_ColumnsDisabled)
				group.Items.Add("Save", "Save");
			group.Items.Add("Close", "Close");
		}

		public void ultraExplorerBar1_ItemClick(object sender, ItemEventArgs e)
		{
			switch (e.Item.Key)
			{
				case "Refresh":
					FillData();
					break;
				case "Save":
					SaveData();
					break;
				case "Close":
					this.Close();
					break;
			}
		}

		public void ultraExplorerBar1_KeyDown(object sender, KeyEventArgs e)
		{
		}

		public void ultraExplorerBar1_MouseDown(object sender, MouseEventArgs e)
		{
		}

		#endregion

		private void InitializeComponent()
		{
			this.grid = new Infragistics.Win.UltraWinGrid.UltraGrid();
			((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
			this.SuspendLayout();
			// 
			// grid
			// 
			this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grid.Name = "grid";
			this.grid.TabIndex = 0;
			// 
			// FormWorkWithGeneric
			// 
			this.ClientSize = new System.Drawing.Size(640, 400);
			this.Controls.Add(this.grid);
			this.Name = "FormWorkWithGeneric";
			((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
