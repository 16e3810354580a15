/*
 * Supplies design-time support for a VallevanDataSource. It offers one view per table of the
 * source's DataSet, each cached by name and giving sample rows and a schema from its DataTable,
 * plus a "Create parameters" smart-tag action and a configuration dialog. Configure runs
 * VallevanDataSourceForm inside a designer transaction, so its edits are kept only when the dialog
 * is accepted.
 */
using System;
using System.ComponentModel.Design;
using System.Data;
using System.Collections.Generic;
using System.Web.UI.Design;

namespace Vallevan.Web.DataSource.Design
{
	public class VallevanDataSourceDesigner : System.Web.UI.Design.DataSourceDesigner
	{
		/// <summary>
		/// Design-time view over one DataTable; when built from a name alone it has no table, so it
		/// falls back to the base sample data and reports no schema.
		/// </summary>
		private sealed class VallevanDesignerDataSourceView : DesignerDataSourceView
		{
			private DataTable m_DataTable;

			public VallevanDesignerDataSourceView(VallevanDataSourceDesigner owner, string dataTableName)
				: base(owner, dataTableName)
			{

			}

			public VallevanDesignerDataSourceView(VallevanDataSourceDesigner owner, DataTable dataTable)
				: this(owner, dataTable.TableName)
			{
				this.m_DataTable = dataTable;
			}

			public override System.Collections.IEnumerable GetDesignTimeData(int minimumRows, out bool isSampleData)
			{
				if (this.m_DataTable == null)
				{
					return base.GetDesignTimeData(minimumRows, out isSampleData);
				}
				isSampleData = true;

				// The sample table is built before the using block disposes the view, so the
				// returned data does not depend on it.
				using (DataView view = new DataView(this.m_DataTable))
				{
					return DesignTimeData.GetDesignTimeDataSource(DesignTimeData.CreateSampleDataTable(view, true), minimumRows);
				}
			}

			public override IDataSourceViewSchema Schema
			{
				get
				{
					if (this.m_DataTable == null)
					{
						return null;
					}
					// The schema comes from the table's CLR type through TypeSchema, and only its
					// first view is exposed.
					TypeSchema s = new TypeSchema(this.m_DataTable.GetType());
					return s.GetViews()[0];
				}
			}
		}

		private sealed class VallevanDataSourceActionList : DesignerActionList
		{

			private VallevanDataSourceDesigner _owner;

			public VallevanDataSourceActionList(VallevanDataSourceDesigner owner)
				: base(owner.Component)
			{
				this._owner = owner;
			}

			public override DesignerActionItemCollection GetSortedActionItems()
			{
				DesignerActionItemCollection items = new DesignerActionItemCollection();
				items.Add(new DesignerActionMethodItem(this, "AddParameters", "Create parameters"));
				return items;
			}

			public void AddParameters()
			{
				this._owner.DataSource.MergeParameters();				
			}
		}

		private DesignerActionList m_dataActionList;

		public override DesignerActionListCollection ActionLists
		{
			get
			{
				if (this.m_dataActionList == null)
				{
					this.m_dataActionList = new VallevanDataSourceActionList(this);
				}

				// The same action list instance is appended to the collection returned by the base
				// getter on every read.
				DesignerActionListCollection collection = base.ActionLists;
				collection.Add(this.m_dataActionList);
				return collection;
			} 
		}

		public override string[] GetViewNames()
		{
			if (this.DataSource.DataSet != null)
			{
				string[] viewNames = new string[this.DataSource.DataSet.Tables.Count];
				this.DataSource.GetViewNamesInternal().CopyTo(viewNames, 0);
				return viewNames;
			}
			else
				return new string[0];
		}

		public override bool CanConfigure
		{
			get
			{
				return true;
			}
		}

		public override bool CanRefreshSchema
		{
			get
			{
				return true;
			}
		}

		public override DesignerDataSourceView GetView(string viewName)
		{
			// Without a DataSet, a table-less view is returned, so callers get default sample data
			// and a null schema instead of null.
			if (this.DataSource.DataSet == null)
				return new VallevanDesignerDataSourceView(this, "");

			DesignerDataSourceView view = null;
			if (String.IsNullOrEmpty(viewName))
			{
				viewName = this.DataSource.DefaultView;
			}
			// Example: GetView("") with DefaultView "Orders" looks up and caches "Orders"; a name
			// with no matching table returns null and is not cached, so it is checked again on the
			// next call.
			if (!m_DesignerDataSourceView.ContainsKey(viewName))
			{
				if (this.DataSource.DataSet.Tables[viewName] != null)
				{
					view = new VallevanDesignerDataSourceView(this, this.DataSource.DataSet.Tables[viewName]);
					m_DesignerDataSourceView.Add(viewName, view);
				}
			}
			else
				view = m_DesignerDataSourceView[viewName];

			return view;
		}

		public override void RefreshSchema(bool preferSilent)
		{
			this.OnDataSourceChanged(EventArgs.Empty);
			this.OnSchemaRefreshed(EventArgs.Empty);
		}

		public override void Configure()
		{
			// The dialog runs inside a designer transaction that the callback's return value
			// commits or cancels.
			System.Web.UI.Design.ControlDesigner.InvokeTransactedChange(this.Component, new TransactedChangeCallback(this.ConfigureDataSourceChangeCallback), null, "Dss");
		}

		private bool ConfigureDataSourceChangeCallback(object context)
		{
			using (VallevanDataSourceForm form = new VallevanDataSourceForm())
			{
				form.Initialize(this.Component.Site, this.DataSource);
				// Returning true only on OK keeps the changes made by the dialog's OK handler;
				// Cancel rolls the transaction back.
				return (form.ShowDialog() == System.Windows.Forms.DialogResult.OK);
			}
		}

		internal VallevanDataSource DataSource
		{
			get
			{
				return (VallevanDataSource)this.Component;
			}
		}

		private Dictionary<string, DesignerDataSourceView> m_DesignerDataSourceView = new Dictionary<string, DesignerDataSourceView>();
	}
}
