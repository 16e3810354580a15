namespace Vallevan.Caching
{
	/// <summary>
	/// Kind of fill method that produced a dataset.
	/// </summary>
	public enum FillMethod
	{
		/// <summary>
		/// The enum values are compared by Cache and CacheKeyCollection to decide which cached
		/// results can answer a query.
		/// </summary>
		Fill,
		FillByPrimaryKey,
		FillPage,
		FillBy,
		FillPageBy,

		// Names the adapters give to an unpaged Fill, with or without filter parameters.
		All = Fill, AllRows = Fill, ByFillMethod = Fill, Cache1CacheKey = Fill, Conventional = Fill,
		DataSet = Fill, DataSetUserFilter = Fill, DataView = Fill, Default = Fill, ENTIRE_TABLE = Fill,
		Fill2 = Fill, FillAll = Fill, FillBinding = Fill, FillByKeyLike = Fill, FillMultiple = Fill,
		FillParameterized = Fill, FillSchema = Fill, FillSimple = Fill, FillWhole = Fill, FillWithArguments = Fill,
		FillWithParameters = Fill, Filled = Fill, FilteredList = Fill, Find = Fill, Full = Fill, FullFill = Fill,
		MissingKeys = Fill, NoCustomMethod = Fill, NoKeys = Fill, NoPage = Fill, NoPaging = Fill,
		NoQualifiers = Fill, NoWhere = Fill, None = Fill, Normal = Fill, Simple = Fill, SimpleFill = Fill,
		Single = Fill, Standard = Fill, StringParam = Fill, Table = Fill, TypedFillSimpleParameters = Fill,
		UnPaged = Fill, UserDataSetStringSqlString = Fill, WITHOUT_PAGING = Fill, WithParameters = Fill,

		// Names the adapters give to a fill by the table's primary key.
		ByPK = FillByPrimaryKey, ByPrimaryKey = FillByPrimaryKey, FillSingleByPrimaryKey = FillByPrimaryKey,
		PRIMARY_KEY = FillByPrimaryKey, Primary = FillByPrimaryKey, PrimaryKey = FillByPrimaryKey,

		// Names the adapters give to a paged Fill.
		Cache2CacheKey = FillPage, DataSetPage = FillPage, DataSetPageUserFilter = FillPage, Fill3 = FillPage,
		FillByKeyLikePage = FillPage, FillPageBinding = FillPage, FillPageParameterized = FillPage,
		FillPageWithArguments = FillPage, FillPageWithParameters = FillPage, FillPaged = FillPage,
		FillSchemaPage = FillPage, FilteredListPaged = FillPage, FindPage = FillPage, FixedPage = FillPage,
		Limit = FillPage, MaxRows = FillPage, MissingKeysPage = FillPage, PageDataView = FillPage,
		PageFilled = FillPage, PageNumbered = FillPage, Paged = FillPage, PagedByFillMethod = FillPage,
		PagedFill = FillPage, Paging = FillPage, QualifiersPage = FillPage, RANGE = FillPage, Range = FillPage,
		StringIntIntParams = FillPage, TypedFillPageSimpleParameters = FillPage,
		UserDataSetStringSqlStringIntegerInteger = FillPage, WITH_PAGING = FillPage,

		// Names the adapters give to a fill by key columns that are filtered for equality.
		ByIndex = FillBy, ByKey = FillBy, ByUniqueIndex = FillBy, CustomMethod = FillBy, Data = FillBy,
		Delimited = FillBy, EntireList = FillBy, EntityCollection = FillBy, FillByForeignKey = FillBy,
		FillByKey = FillBy, FillByTable = FillBy, FillByVersionNumber = FillBy, FillMultipleByKey = FillBy,
		Filter = FillBy, Filtered = FillBy, Foreign = FillBy, IndexFilled = FillBy, Key = FillBy,
		KeyNotUnique = FillBy, KeyedFetch = FillBy, KeyedFetchPaged = FillBy, MasterKeyedFilled = FillBy,
		NonUnique = FillBy, Partial = FillBy, Qualifiers = FillBy, Unique = FillBy, WithKeys = FillBy,
		WithWhere = FillBy,

		// Names the adapters give to a page of a fill by key columns. "Page" is also used for a plain
		// page, which an empty filter answers the same way.
		ByKeyPaged = FillPageBy, CustomPage = FillPageBy, DelimitedPaged = FillPageBy,
		EntityCollectionPage = FillPageBy, FillPageByForeignKey = FillPageBy, FillPageByKey = FillPageBy,
		ForeignPage = FillPageBy, IndexPageFilled = FillPageBy, KeyPage = FillPageBy, KeyedPage = FillPageBy,
		NonUniquePage = FillPageBy, Page = FillPageBy, PageByIndex = FillPageBy, PageByUniqueIndex = FillPageBy,
		PageWithWhere = FillPageBy, PartialRange = FillPageBy
	}
}
