/*
 * On its first read, AssemblyPath compiles the Metadata.Tests Shop source together with Extra into
 * Shop.dll in a new temp folder; every later read returns that same path. Compile embeds a
 * Framework.xml and the Customer and Order schemas, patching a menu ObjectPath into each schema.
 * It also rewrites the two data adapter declarations so they derive from MemoryDataAdapter.
 * MemoryDataAdapter keeps rows in a static table keyed by data set name. It loads each schema from
 * the embedded resource Shop.<DataSetName>.xsd, so a Customer data set reads Shop.Customer.xsd.
 * Update numbers AutoNumber columns from the stored row count: with 2 stored rows, two added rows
 * get 3 and 4.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using Metadata.Tests;
using Microsoft.CSharp;

namespace AddIns.Tests
{
	/// <summary>
	/// Test input: the metadata tests' Shop framework as a generated application sees it: its
	/// components placed in the menu (Orders under Sales), data adapters that are IDataAdapters
	/// keeping their rows in memory, and the EnterpriseLibrary class the application configures
	/// security through.
	/// </summary>
	public static class ShopBusinessFramework
	{
		/// <summary>
		/// Stays null until a compile succeeds. If Compile throws, the next read tries again.
		/// </summary>
		private static string path;
		/// <summary>
		/// Two tests reading AssemblyPath at once compile only once, because both go through this
		/// lock.
		/// </summary>
		private static readonly object gate = new object();

		private const string Extra = @"
namespace Shop
{
	using System;
	using System.Collections;
	using System.Data;

	/// Keeps each data set's rows per process; Update numbers the added rows' AutoNumber keys.
	public abstract class MemoryDataAdapter : IDataAdapter
	{
		private static Hashtable stores = new Hashtable();
		private MissingMappingAction missingMappingAction;
		private MissingSchemaAction missingSchemaAction;

		private void ReadSchema(DataSet dataSet)
		{
			if (dataSet.Tables.Count > 0)
				return;
			DataSet schema = new DataSet();
			schema.ReadXmlSchema(GetType().Assembly.GetManifestResourceStream(""Shop."" + dataSet.DataSetName + "".xsd""));
			foreach (DataTable table in schema.Tables)
				dataSet.Tables.Add(table.Clone());
		}

		private DataSet Store(DataSet dataSet)
		{
			lock (stores)
			{
				if (stores[dataSet.DataSetName] == null)
				{
					DataSet store = new DataSet(dataSet.DataSetName);
					ReadSchema(store);
					stores[dataSet.DataSetName] = store;
				}
				return (DataSet)stores[dataSet.DataSetName];
			}
		}

		public int Fill(DataSet dataSet)
		{
			ReadSchema(dataSet);
			DataSet store = Store(dataSet);
			foreach (DataTable table in store.Tables)
				dataSet.Tables[table.TableName].Merge(table);
			dataSet.AcceptChanges();
			return store.Tables[0].Rows.Count;
		}

		public int Update(DataSet dataSet)
		{
			DataSet store = Store(dataSet);
			int count = 0;
			foreach (DataTable table in dataSet.Tables)
			{
				int next = store.Tables[table.TableName].Rows.Count;
				foreach (DataRow row in table.Rows)
				{
					if (row.RowState == DataRowState.Added)
					{
						next++;
						foreach (DataColumn column in table.Columns)
						{
							if (""true"".Equals(column.ExtendedProperties[""AutoNumber""]))
								row[column] = next;
						}
					}
					if (row.RowState != DataRowState.Unchanged)
						count++;
				}
			}
			foreach (DataTable table in dataSet.Tables)
				store.Tables[table.TableName].Merge(table);
			store.AcceptChanges();
			dataSet.AcceptChanges();
			return count;
		}

		public DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			ReadSchema(dataSet);
			DataTable[] tables = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(tables, 0);
			return tables;
		}

		public IDataParameter[] GetFillParameters() { return new IDataParameter[0]; }
		public MissingMappingAction MissingMappingAction { get { return missingMappingAction; } set { missingMappingAction = value; } }
		public MissingSchemaAction MissingSchemaAction { get { return missingSchemaAction; } set { missingSchemaAction = value; } }
		public ITableMappingCollection TableMappings { get { return new System.Data.Common.DataTableMappingCollection(); } }
	}

	/// The application's Enterprise Library configuration; no authorization provider is set up.
	public class EnterpriseLibrary
	{
		public static EnterpriseLibrary Instance = new EnterpriseLibrary();

		public object GetAuthorizationProvider() { return null; }
	}
}";

		public static string AssemblyPath
		{
			get
			{
				lock (gate)
				{
					if (path == null)
						path = Compile();
					return path;
				}
			}
		}

		private static string Compile()
		{
			string folder = Path.Combine(Path.GetTempPath(), "addins-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			// The Replace calls insert ObjectPath right after this attribute. Customer gets "\"
			// and so sits at the top of the menu, while Order gets "\Sales" and sits under Sales.
			// A schema without the attribute stays unchanged.
			string header = "msprop:NameSpace=\"Shop\"";
			CompilerParameters parameters = new CompilerParameters(new string[] { "System.dll", "System.Data.dll", "System.Xml.dll" });
			parameters.OutputAssembly = Path.Combine(folder, "Shop.dll");
			parameters.EmbeddedResources.Add(Write(folder, "Shop.Framework.xml", "<Framework Name=\"Shop\" />"));
			parameters.EmbeddedResources.Add(Write(folder, "Shop.Customer.xsd", ShopFramework.CustomerXsd.Replace(header, header + " msprop:ObjectPath=\"\\\"")));
			parameters.EmbeddedResources.Add(Write(folder, "Shop.Order.xsd", ShopFramework.OrderXsd.Replace(header, header + " msprop:ObjectPath=\"\\Sales\"")));
			// If a declaration's text does not match exactly, that adapter keeps its original base
			// list.
			string source = ShopFramework.Source
				.Replace("public class CustomerDataAdapter : ICustomerDataAdapter", "public class CustomerDataAdapter : MemoryDataAdapter, ICustomerDataAdapter")
				.Replace("public class OrderDataAdapter : IOrderDataAdapter", "public class OrderDataAdapter : MemoryDataAdapter, IOrderDataAdapter");
			// Both sources go into one assembly, so MemoryDataAdapter in namespace Shop is visible
			// to the rewritten adapters.
			CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, source, Extra);
			// Only the first error is reported.
			if (results.Errors.HasErrors)
				throw new InvalidOperationException(results.Errors[0].ToString());
			return parameters.OutputAssembly;
		}

		/// <summary>
		/// The file name becomes the name of the embedded resource, which is why files are named
		/// Shop.Customer.xsd and the like.
		/// </summary>
		private static string Write(string folder, string fileName, string text)
		{
			string file = Path.Combine(folder, fileName);
			File.WriteAllText(file, text);
			return file;
		}
	}
}
