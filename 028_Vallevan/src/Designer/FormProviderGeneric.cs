/*
 * Builds a label and a text box for each parameter without a fixed value into a two-column panel,
 * and fills at once when there are none. FillData uses reflection to find the adapter's Fill
 * overload that takes one more argument than the framework object has parameters. It passes a
 * fresh data set first, then each parameter converted from its fixed value or its box, and binds
 * the data set to the grid. The explorer bar's Browse task calls FillData again.
 */
using System;
using System.Collections;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Vallevan.ActionLogger;
using Vallevan.Metadata;
using Vallevan.WinHelper;

namespace Vallevan.Designer
{
	/// <summary>
	/// Browses a data provider: its parameters are typed in (those with a fixed value take it),
	/// and Browse calls the provider's Fill with them and shows the rows. While recording, each
	/// fill is logged with its arguments.
	/// </summary>
	public class FormProviderGeneric : System.Windows.Forms.Form, IFormTasks
	{
		public FrameworkObject frameworkObject;
		private TestSettings m_TestSettings;
		private IDataAdapter m_DataAdapter;
		/// <summary>
		/// Text boxes keyed by parameter name; only parameters without a fixed value have one, so
		/// FillData reads a box only when the fixed value is empty.
		/// </summary>
		private Hashtable m_ParameterBoxes = new Hashtable();
		private TableLayoutPanel panelParameters;
		private UltraGrid grid;

		public FormProviderGeneric(FrameworkObject fo, TestSettings testSettings)
		{
			frameworkObject = fo;
			m_TestSettings = testSettings;
			InitializeComponent();
			this.Text = fo.ObjectDescription.Length == 0 ? fo.ObjectName : fo.ObjectDescription;
			m_DataAdapter = fo.GetDataAdapter();
			foreach (AttributeItem parameter in fo.ParameterNotFixedValueCollection)
			{
				Label label = new Label();
				label.Text = parameter.Description;
				label.AutoSize = true;
				TextBox box = new TextBox();
				box.Name = parameter.Name;
				box.Width = GenericHelper.GetDefaultLength(parameter);
				panelParameters.Controls.Add(label);
				panelParameters.Controls.Add(box);
				m_ParameterBoxes[parameter.Name] = box;
			}
			// With nothing to type, the rows are shown as soon as the form opens; otherwise the
			// user fills the boxes and then browses.
			if (fo.ParameterNotFixedValueCollection.Count == 0)
				FillData();
		}

		/// <summary>
		/// Calls the Fill method that takes the data set and one argument per parameter.
		/// </summary>
		public void FillData()
		{
			ArrayList parameters = frameworkObject.ParameterCollection;
			DataSet dataSet = frameworkObject.GetDataSet();
			MethodInfo fillMethod = null;
			foreach (MethodInfo method in m_DataAdapter.GetType().GetMethods())
			{
				// Only the name and the parameter count are matched: with three parameters, the
				// first Fill taking four arguments is used, whatever their types.
				if (method.Name == "Fill" && method.GetParameters().Length == parameters.Count + 1)
				{
					fillMethod = method;
					break;
				}
			}
			object[] arguments = new object[parameters.Count + 1];
			arguments[0] = dataSet;
			try
			{
				for (int i = 0; i < parameters.Count; i++)
				{
					AttributeItem parameter = (AttributeItem)parameters[i];
					// A non-empty fixed value wins over the box; the text is then converted to the
					// parameter's data type, and anything thrown while converting lands in the
					// catch below.
					string text = parameter.GetCustomPropertyNotNull("Vallevan.FixedValue");
					if (text.Length == 0)
						text = ((TextBox)m_ParameterBoxes[parameter.Name]).Text;
					arguments[i + 1] = GenericHelper.ConvertStringToTyped(text, parameter.DataType);
				}
				fillMethod.Invoke(m_DataAdapter, arguments);
				if (Helper.Recording)
					Logger.Instance.Log(new FillInformation(m_DataAdapter.GetType().FullName, fillMethod.Name, Helper.GetParameterNamesWithOutDataSet(fillMethod), Helper.ObjectsWithOutDataSet(arguments), dataSet.Copy()));
			}
			catch (Exception e)
			{
				// Reflection wraps what Fill throws in a TargetInvocationException; unwrapping it
				// shows the adapter's own message.
				if (e is TargetInvocationException)
					e = e.InnerException;
				ShowMessageBox.ShowMessageBoxInfo(e.Message, this.Text);
				if (Helper.Recording && fillMethod != null)
					Logger.Instance.Log(new FillInformation(m_DataAdapter.GetType().FullName, fillMethod.Name, Helper.GetParameterNamesWithOutDataSet(fillMethod), Helper.ObjectsWithOutDataSet(arguments), dataSet.Copy(), e.GetType().FullName));
			}
			// The grid is bound even after a failure, so it shows whatever rows the data set holds
			// by then.
			grid.DataSource = dataSet;
			Level rootLevel = frameworkObject.RootLevel;
			UltraGridStyle.SetUltraDataGridProperties(grid, rootLevel, true, false, false);
			UltraGridStyle.SetUltraDataGridStyle(grid, frameworkObject, rootLevel, true, false, false, rootLevel, true);
		}

		#region IFormTasks

		public void SetTasks(UltraExplorerBar explorerBar)
		{
			UltraExplorerBarGroup group = explorerBar.Groups.Add("Tasks", this.Text);
			group.Items.Add("Browse", "Browse");
			group.Items.Add("Close", "Close");
		}

		public void ultraExplorerBar1_ItemClick(object sender, ItemEventArgs e)
		{
			switch (e.Item.Key)
			{
				case "Browse":
					FillData();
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
			this.panelParameters = new System.Windows.Forms.TableLayoutPanel();
			this.grid = new Infragistics.Win.UltraWinGrid.UltraGrid();
			((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
			this.SuspendLayout();
			// 
			// panelParameters
			// 
			this.panelParameters.AutoSize = true;
			this.panelParameters.ColumnCount = 2;
			this.panelParameters.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelParameters.Name = "panelParameters";
			// 
			// grid
			// 
			this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grid.Name = "grid";
			this.grid.TabIndex = 1;
			// 
			// FormProviderGeneric
			// 
			this.ClientSize = new System.Drawing.Size(640, 400);
			this.Controls.Add(this.grid);
			this.Controls.Add(this.panelParameters);
			this.Name = "FormProviderGeneric";
			((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
