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
	/// the kinds of classes the generators tell apart.
	/// </summary>
	public enum ObjectType 
	{
		BusinessComponent,
		DataProvider,
		BusinessObject,
		BusinessFrameworkClass,
		ClassAsynch,
		Ent,
		Ent_Table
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
