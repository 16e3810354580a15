// Stand-in for Enterprise Library's Caching block (Microsoft.Practices.EnterpriseLibrary.Caching): only
// the members this project calls.
namespace Microsoft.Practices.EnterpriseLibrary.Caching
{
	/// <summary>
	/// When the cache is over its size limit, items of lower priority are removed first;
	/// NotRemovable items are never removed that way.
	/// </summary>
	public enum CacheItemPriority
	{
		None,
		Low,
		Normal,
		High,
		NotRemovable
	}

	public enum CacheItemRemovedReason
	{
		Expired,
		Removed,
		Scavenged,
		Unknown
	}

	/// <summary>
	/// Told, with the reason, each time an item it was added with leaves the cache.
	/// </summary>
	public interface ICacheItemRefreshAction
	{
		void Refresh(string removedKey, object expiredValue, CacheItemRemovedReason removalReason);
	}
}
