namespace Vallevan.Metadata
{
	public enum LookupParameterType 
	{
		Attribute,
		Constant
	}

	public enum ClientSideParameterType 
	{
		Attribute,
		Constant
	}

	/// <summary>
	/// A loaded framework object is a BusinessComponent or a DataProvider; the other names are
	/// the names the generators give those two kinds (so ToString may give any name of the kind;
	/// FrameworkObject.ObjectTypeString keeps the framework's own).
	/// </summary>
	public enum ObjectType 
	{
		BusinessComponent,
		DataProvider,

		// A business component: its data class keeps original and current values (ClassAsynch,
		// BusinessObject) and its business component templates render for it (Ent).
		BusinessObject = BusinessComponent, ClassAsynch = BusinessComponent, Ent = BusinessComponent,

		// A data provider: no Update is wrapped (BusinessFrameworkClass) and its data provider
		// templates render for it (Ent_Table).
		BusinessFrameworkClass = DataProvider, Ent_Table = DataProvider
	}

	public enum VallevanType 
	{
		Int,
		Double,
		DateTime,
		Date,
		String,
		Short,
		Long,
		Decimal,
		Boolean,
		Blob,
		VarChar,
		Text,
		Guid,
		// Names of database column types the generators map; the schema loader gives only the
		// names above.
		Bool,
		BitBoolean,
		Int01,
		TinyInt,
		SmallInt,
		Int16,
		Int32,
		Integer,
		Int64,
		Numeric,
		Float,
		Real,
		Money,
		Currency,
		Time,
		Timestamp,
		NVarChar,
		Memo,
		Image,
		Xml,
		Hierarchyid
	}

	/// <summary>
	/// Default is kept apart from False so an unset value can be told from an explicit false.
	/// </summary>
	public enum BooleanDefault
	{
		Default,
		True,
		False
	}

	/// <summary>
	/// Default means no casing rule is applied; the others name the conversion to apply.
	/// </summary>
	public enum Casing
	{
		Default,
		LowerCase,
		UpperCase,
		ProperCase,
		SentenceCase
	}

	public enum HorizontalAlign 
	{
		Default,
		Right,
		Left,
		Center,
		Justify
	}

	public enum Encryption
	{
		None,
		Hashed,
		Encrypted
	}

	/// <summary>
	/// None means the report shows no total for the column.
	/// </summary>
	public enum ReportingAggregate 
	{
		None,
		Avg,
		CountRows,
		Max,
		Min,
		Sum
	}
}
