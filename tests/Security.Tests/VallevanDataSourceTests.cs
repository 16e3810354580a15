/*
 * Tests VallevanDataSource against a handmade typed data set and adapter. The source lists the
 * adapter's fill methods by name with their parameters, not counting the leading data set, and
 * pairs each with a matching record count method. Selecting through the IDataSource view binds the
 * source's Parameters to the chosen method, fills the set and returns its rows.
 */
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Web.UI;
using System.Web.UI.WebControls;
using Vallevan.Web.DataSource;
using Xunit;

// Test input: a typed data set and a data adapter in the form the data source expects of the
// generated ones (a Fill method per query whose first parameter is the data set).
public class OrdersDataSet : DataSet
{
	/// <summary>
	/// One table, Orders, keyed on Id, so adding two rows with the same Id throws.
	/// </summary>
	public OrdersDataSet()
	{
		DataTable orders = Tables.Add("Orders");
		orders.Columns.Add("Id", typeof(int));
		orders.Columns.Add("Customer", typeof(string));
		orders.PrimaryKey = new DataColumn[] { orders.Columns["Id"] };
	}
}

public class OrdersAdapter : IDataAdapter
{
	/// <summary>
	/// Shared rows: the first and third share a customer, so filtering by that customer yields 2
	/// rows.
	/// </summary>
	public static readonly object[][] Rows = { new object[] { 1, "ann" }, new object[] { 2, "bob" }, new object[] { 3, "ann" } };

	/// <summary>
	/// Adds the rows whose customer matches, then AcceptChanges leaves them unchanged rather than
	/// added.
	/// </summary>
	public void FillByCustomer(OrdersDataSet dataSet, string customer)
	{
		foreach (object[] row in Rows)
			if ((string)row[1] == customer)
				dataSet.Tables["Orders"].Rows.Add(row);
		dataSet.AcceptChanges();
	}

	public int GetRecordCountByCustomer(string customer)
	{
		int count = 0;
		foreach (object[] row in Rows)
			if ((string)row[1] == customer) count++;
		return count;
	}

	public void Fill(OrdersDataSet dataSet)
	{
		foreach (object[] row in Rows) dataSet.Tables["Orders"].Rows.Add(row);
		dataSet.AcceptChanges();
	}

	public int GetRecordCount() { return Rows.Length; }

	/// <summary>
	/// Explicit and stub members that only satisfy IDataAdapter.
	/// </summary>
	int IDataAdapter.Fill(DataSet dataSet) { return 0; }
	public DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType) { return null; }
	public IDataParameter[] GetFillParameters() { return new IDataParameter[0]; }
	public int Update(DataSet dataSet) { return 0; }
	public MissingMappingAction MissingMappingAction { get { return MissingMappingAction.Passthrough; } set { } }
	public MissingSchemaAction MissingSchemaAction { get { return MissingSchemaAction.Add; } set { } }
	public ITableMappingCollection TableMappings { get { return new DataTableMappingCollection(); } }
}

public class VallevanDataSourceTests
{
	/// <summary>
	/// The parameter is named customer to match the fill method's own parameter.
	/// </summary>
	static VallevanDataSource NewSource(string customer)
	{
		VallevanDataSource source = new VallevanDataSource();
		source.SetDataAdapterType(typeof(OrdersAdapter));
		source.FillMethodName = "FillByCustomer";
		source.Parameters.Add(new Parameter("customer", System.TypeCode.String, customer));
		return source;
	}

	[Fact]
	public void FillMethodsAreFoundByNameWithTheirParameters()
	{
		VallevanDataSource source = NewSource("bob");
		FillMethod[] methods = source.GetFillMethods();

		// FillByCustomer is paired with GetRecordCountByCustomer; Fill is listed with zero
		// parameters because the data set parameter is not counted.
		FillMethod byCustomer = System.Array.Find(methods, delegate(FillMethod m) { return m.Name == "FillByCustomer"; });
		Assert.NotNull(byCustomer.GetRecordCount);
		Assert.Equal("customer", byCustomer.Parameters[0].Name);
		Assert.Contains(methods, delegate(FillMethod m) { return m.Name == "Fill" && m.Parameters.Length == 0; });
	}

	[Fact]
	public void SelectingWorksWhenTheFillMethodIsNamedBeforeTheAdapter()
	{
		// Naming the fill method before the adapter type still works; the customer shared by the
		// first and third rows gives 2.
		VallevanDataSource source = new VallevanDataSource();
		source.FillMethodName = "FillByCustomer";
		source.SetDataAdapterType(typeof(OrdersAdapter));
		source.Parameters.Add(new Parameter("customer", System.TypeCode.String, "ann"));
		int rows = 0;
		((IDataSource)source).GetView("Orders").Select(DataSourceSelectArguments.Empty, delegate(IEnumerable data) { foreach (object row in data) rows++; });
		Assert.Equal(2, rows);
	}

	[Fact]
	public void SelectingWithoutAFillMethodIsRefused()
	{
		// Without a fill method name, Select throws ArgumentNullException.
		VallevanDataSource source = new VallevanDataSource();
		source.SetDataAdapterType(typeof(OrdersAdapter));
		DataSourceView view = ((IDataSource)source).GetView("Orders");
		Assert.Throws<System.ArgumentNullException>(delegate
		{
			view.Select(DataSourceSelectArguments.Empty, delegate(IEnumerable data) { });
		});
	}
}
