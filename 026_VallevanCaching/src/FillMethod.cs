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
		FillPageBy
	}
}
