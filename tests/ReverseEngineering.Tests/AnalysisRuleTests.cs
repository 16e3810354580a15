/*
 * Checks the reverse engineering analysis on the shared DVGSystemClass instance that Session
 * resets for each test. It covers naming rules for attribute names in the revtest database, and
 * rename and replace rules applied by hand to tables built in memory. It also covers the mapping
 * of MySQL types to knowledge base types, and the keys given to tables without a primary key, read
 * from small metadata files written to the test folder. The naming test changes settings, puts
 * them in TemporarySettings and calls ReAnalyze before it reads names again.
 */
using System.IO;
using Jalnora.ReverseEngineering.Config;
using Jalnora.ReverseEngineering.Core;
using Jalnora.ReverseEngineering.Core.DB;
using Jalnora.ReverseEngineering.Core.GX;
using Jalnora.ReverseEngineering.Core.Rules;
using Jalnora.ReverseEngineering.Core.Util.Types;
using Xunit;

/// <summary>
/// The rules the analysis follows: naming, user rules, types and keys.
/// </summary>
public class AnalysisRuleTests : Session
{
	/// <summary>
	/// Casts the analyzed object with that prefix and name to GXObjectWAttributes and returns the
	/// name of the attribute at index; an absent object or another type ends in an exception.
	/// </summary>
	static string AttName(string prefix, string obj, int index)
	{
		return ((GXObjectWAttributes)DVGSystemClass.Instance.GetGXObject(prefix, obj)).Attributes[index].Name;
	}

	[Fact]
	public void NamingRulesPrefixAttributeNames()
	{
		Analyze();
		// Prefix only when needed: the view's "name" is taken by customer.
		Assert.Equal("customer_ordersname", AttName("DV", "customer_orders", 0));
		Assert.Equal("name", AttName("TBL", "customer", 1));

		// Prefixes every attribute with its table name and "_", so the name column of customer
		// becomes customer_name.
		DVGSystemClass.Instance.Settings.NammingRule = (int)UserSettings.Rules.PreffixAllways;
		DVGSystemClass.Instance.Settings.NameSeparator = "_";
		// Settings is copied into TemporarySettings before ReAnalyze; the later rule change is
		// made on TemporarySettings alone.
		DVGSystemClass.Instance.TemporarySettings = new UserSettings(DVGSystemClass.Instance.Settings);
		DVGSystemClass.Instance.ReAnalyze();
		Assert.Equal("customer_name", AttName("TBL", "customer", 1));
		// A foreign key keeps the name of the key it points at.
		Assert.Equal("customer_customer_id", AttName("TBL", "orders", 1));

		// Under this rule the view's name column counts as the same thing as the name column of
		// customer, so it keeps the bare name.
		DVGSystemClass.Instance.TemporarySettings.NammingRule = (int)UserSettings.Rules.SameNameSameThing;
		DVGSystemClass.Instance.ReAnalyze();
		Assert.Equal("name", AttName("DV", "customer_orders", 0));
	}

	[Fact]
	public void RulesApplyOnlyWithinTheirScopeTableAndName()
	{
		// Both tables start with customer_id, so a rule scoped to one table can be seen leaving
		// the other table's column alone.
		DBTable customer = Table("customer", "customer_id", "first_name");
		DBTable orders = Table("orders", "customer_id", "order_id");

		// An attribute-scope rename bound to the orders table, applied to the customer column, to
		// the orders column and to the orders table itself: only the orders column changes.
		RenameRule inOrders = (RenameRule)Rule.NewRule(Rule.RENAME);
		inOrders.ObjName = "customer_id";
		inOrders.NewName = "OrderCustomer";
		inOrders.TableName = "orders";
		inOrders.RuleScope = (int)ReverseConfiguration.RuleScopes.ATTRIBUTE;
		inOrders.Apply(customer.Attributes[0], "customer");
		inOrders.Apply(orders.Attributes[0], "orders");
		inOrders.Apply(orders, "orders");
		Assert.Equal("customer_id", customer.Attributes[0].Name);
		Assert.Equal("OrderCustomer", orders.Attributes[0].Name);
		Assert.Equal("orders", orders.Name);

		// Regular-expression matching at table scope: cust.* matches customer, which becomes
		// Client, while orders does not match.
		RenameRule byPattern = (RenameRule)Rule.NewRule(Rule.RENAME);
		byPattern.ObjName = "cust.*";
		byPattern.NewName = "Client";
		byPattern.Matching = Rule.ScopeMatching.REGULAR_EXPRESION;
		byPattern.RuleScope = (int)ReverseConfiguration.RuleScopes.TABLE;
		byPattern.Apply(customer, "customer");
		byPattern.Apply(orders, "orders");
		Assert.Equal("Client", customer.Name);
		Assert.Equal("orders", orders.Name);

		// A replace rule with no table or scope set still applies: removing "_" turns first_name
		// into firstname.
		ReplaceRule everywhere = (ReplaceRule)Rule.NewRule(Rule.REPLACE);
		everywhere.ToReplace = "_";
		everywhere.ReplaceWith = "";
		everywhere.Apply(customer.Attributes[1], "customer");
		Assert.Equal("firstname", customer.Attributes[1].Name);
	}

	/// <summary>
	/// Builds a detached table whose Name equals ExternalName, with the attributes in the given
	/// order, so the rule tests need no database.
	/// </summary>
	static DBTable Table(string name, params string[] atts)
	{
		DBTable table = new DBTable();
		table.Name = table.ExternalName = name;
		foreach (string att in atts)
		{
			DBAttribute a = new DBAttribute();
			a.Name = a.ExternalName = att;
			table.Attributes.Add(a);
		}
		return table;
	}

	[Fact]
	public void MySqlTypesBecomeKnowledgeBaseTypes()
	{
		// The converter may rewrite length and decimals: int with no length gives 10 0, bigint 19
		// gives 18, decimal keeps 10,2, datetime gets length 8, and enum keeps its length as
		// Character.
		Assert.Equal("Numeric 10 0", Convert("int", "", ""));
		Assert.Equal("Numeric 18 0", Convert("bigint", "19", "0"));
		Assert.Equal("Numeric 10 2", Convert("decimal", "10", "2"));
		Assert.Equal("ShortVarChar 60 0", Convert("varchar", "60", ""));
		Assert.Equal("VarChar 65535 0", Convert("text", "65535", ""));
		Assert.Equal("TimeDate 8 0", Convert("datetime", "", ""));
		Assert.Equal("Character 6 0", Convert("enum", "6", ""));
	}

	/// <summary>
	/// Joins the converted type name with the rewritten length and decimals, e.g. "Numeric 18 0"
	/// for bigint with length 19.
	/// </summary>
	static string Convert(string type, string length, string decimals)
	{
		string gxType = DataTypeConverter.Converter.ConvertType(type, ref length, ref decimals);
		return gxType + " " + length + " " + decimals;
	}

	[Fact]
	public void TablesWithoutPrimaryKeyTakeAUniqueIndexOrGetNoTransaction()
	{
		// coded has no primary key but a unique index on code; loose has neither a primary key nor
		// an index.
		string file = Path.Combine(Folder, "keys.xml");
		File.WriteAllText(file,
			"<Metadata><Info><DBMS>MySQL</DBMS><Database>d</Database></Info><Tables>" +
			"<Table><Name>coded</Name><Attributes>" +
			"<Attribute><Name>code</Name><Type>char</Type><Length>3</Length></Attribute>" +
			"<Attribute><Name>label</Name><Type>varchar</Type><Length>20</Length></Attribute></Attributes>" +
			"<Indexes><Index><Name>ucode</Name><Unique>True</Unique><Attributes><Attribute><Name>code</Name><Order>Ascending</Order></Attribute></Attributes></Index></Indexes></Table>" +
			"<Table><Name>loose</Name><Attributes><Attribute><Name>note</Name><Type>text</Type></Attribute></Attributes></Table>" +
			"</Tables></Metadata>");
		// The same load, select, analyze and convert sequence as Session.Analyze, fed from the
		// file written above instead of the database.
		DVGSystemClass.Instance.MetadataPath = file;
		DVGSystemClass.Instance.LoadMetadata();
		DVGSystemClass.Instance.SelectedObjects.AddRange(DVGSystemClass.Instance.DBObjects);
		DVGSystemClass.Instance.Analyze();
		DVGSystemClass.Instance.ConvertMetadata();

		// The unique index makes code the key of the coded transaction; loose gets no transaction,
		// only a table object with warnings and one warning fix.
		GXTransaction coded = (GXTransaction)DVGSystemClass.Instance.GetGXObject("TRN", "coded");
		Assert.True(coded.GetAttribute("code").IsPrimaryKey);
		Assert.Null(DVGSystemClass.Instance.GetGXObject("TRN", "loose"));
		GXObject loose = DVGSystemClass.Instance.GetGXObject("TBL", "loose");
		Assert.True(loose.HasWarnings);
		Assert.Equal(1, DVGSystemClass.Instance.WarningFixes.Count);
	}

	[Fact]
	public void AUniqueIndexOnAMissingColumnMakesNoKey()
	{
		// The unique index names a column, code, that the table lacks.
		string file = Path.Combine(Folder, "missing.xml");
		File.WriteAllText(file,
			"<Metadata><Info><DBMS>MySQL</DBMS><Database>d</Database></Info><Tables>" +
			"<Table><Name>coded</Name><Attributes>" +
			"<Attribute><Name>label</Name><Type>varchar</Type><Length>20</Length></Attribute></Attributes>" +
			"<Indexes><Index><Name>ucode</Name><Unique>True</Unique><Attributes><Attribute><Name>code</Name><Order>Ascending</Order></Attribute></Attributes></Index></Indexes></Table>" +
			"</Tables></Metadata>");
		DVGSystemClass.Instance.MetadataPath = file;
		DVGSystemClass.Instance.LoadMetadata();
		DVGSystemClass.Instance.SelectedObjects.AddRange(DVGSystemClass.Instance.DBObjects);
		DVGSystemClass.Instance.Analyze();
		DVGSystemClass.Instance.ConvertMetadata();

		// That case reports no error to the listener; it gives no transaction and a table object
		// with warnings.
		Assert.Empty(Errors);
		Assert.Null(DVGSystemClass.Instance.GetGXObject("TRN", "coded"));
		Assert.True(DVGSystemClass.Instance.GetGXObject("TBL", "coded").HasWarnings);
	}
}
