// Stand-in for Enterprise Library's Caching block (Microsoft.Practices.EnterpriseLibrary.Caching): an
// in-memory cache whose items expire (checked on read and by a periodic sweep) and which drops the
// lowest-priority items when it grows past its configured size.
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;

namespace Microsoft.Practices.EnterpriseLibrary.Caching
{
	public class CacheManager : IDisposable
	{
		private class CacheItem
		{
			public object Value;
			public CacheItemPriority Priority;
			public ICacheItemRefreshAction RefreshAction;
			public ICacheItemExpiration[] Expirations;
			public DateTime LastAccessed = DateTime.UtcNow;

			public bool HasExpired()
			{
				foreach (ICacheItemExpiration expiration in Expirations)
				{
					if (expiration.HasExpired())
					{
						return true;
					}
				}
				return false;
			}
		}

		private Dictionary<string, CacheItem> m_Items = new Dictionary<string, CacheItem>();
		private int m_MaximumElementsInCacheBeforeScavenging;
		private int m_NumberToRemoveWhenScavenging;
		private Timer m_PollTimer;

		public CacheManager(int expirationPollFrequencyInSeconds, int maximumElementsInCacheBeforeScavenging, int numberToRemoveWhenScavenging)
		{
			m_MaximumElementsInCacheBeforeScavenging = maximumElementsInCacheBeforeScavenging;
			m_NumberToRemoveWhenScavenging = numberToRemoveWhenScavenging;
			if (expirationPollFrequencyInSeconds > 0)
			{
				TimeSpan period = TimeSpan.FromSeconds(expirationPollFrequencyInSeconds);
				m_PollTimer = new Timer(delegate { RemoveExpiredItems(); }, null, period, period);
			}
		}

		/// <summary>
		/// Adds or replaces the item, restarting its expiration. The refresh action, if any, is told
		/// when the key leaves the cache; replacing the item keeps the key, so that tells nobody.
		/// </summary>
		public void Add(string key, object value, CacheItemPriority scavengingPriority, ICacheItemRefreshAction refreshAction, params ICacheItemExpiration[] expirations)
		{
			if (key == null)
			{
				throw new ArgumentNullException("key");
			}
			CacheItem item = new CacheItem();
			item.Value = value;
			item.Priority = scavengingPriority;
			item.RefreshAction = refreshAction;
			item.Expirations = expirations ?? new ICacheItemExpiration[0];
			List<KeyValuePair<string, CacheItem>> scavenged;
			lock (m_Items)
			{
				m_Items[key] = item;
				scavenged = TakeScavengedItems();
			}
			foreach (KeyValuePair<string, CacheItem> pair in scavenged)
			{
				Notify(pair.Key, pair.Value, CacheItemRemovedReason.Scavenged);
			}
		}

		/// <summary>
		/// The item's value, or null when it is absent or has expired (an expired item is removed).
		/// </summary>
		public object GetData(string key)
		{
			CacheItem item;
			lock (m_Items)
			{
				if (!m_Items.TryGetValue(key, out item))
				{
					return null;
				}
				if (!item.HasExpired())
				{
					item.LastAccessed = DateTime.UtcNow;
					return item.Value;
				}
				m_Items.Remove(key);
			}
			Notify(key, item, CacheItemRemovedReason.Expired);
			return null;
		}

		public void Remove(string key)
		{
			CacheItem item;
			lock (m_Items)
			{
				if (!m_Items.TryGetValue(key, out item))
				{
					return;
				}
				m_Items.Remove(key);
			}
			Notify(key, item, CacheItemRemovedReason.Removed);
		}

		public void Flush()
		{
			Dictionary<string, CacheItem> items;
			lock (m_Items)
			{
				items = new Dictionary<string, CacheItem>(m_Items);
				m_Items.Clear();
			}
			foreach (KeyValuePair<string, CacheItem> pair in items)
			{
				Notify(pair.Key, pair.Value, CacheItemRemovedReason.Removed);
			}
		}

		private void RemoveExpiredItems()
		{
			List<KeyValuePair<string, CacheItem>> expired = new List<KeyValuePair<string, CacheItem>>();
			lock (m_Items)
			{
				foreach (KeyValuePair<string, CacheItem> pair in m_Items)
				{
					if (pair.Value.HasExpired())
					{
						expired.Add(pair);
					}
				}
				foreach (KeyValuePair<string, CacheItem> pair in expired)
				{
					m_Items.Remove(pair.Key);
				}
			}
			foreach (KeyValuePair<string, CacheItem> pair in expired)
			{
				Notify(pair.Key, pair.Value, CacheItemRemovedReason.Expired);
			}
		}

		/// <summary>
		/// Past the size limit, removes the configured number of removable items, lowest priority
		/// and least recently read first. Called under the lock.
		/// </summary>
		private List<KeyValuePair<string, CacheItem>> TakeScavengedItems()
		{
			List<KeyValuePair<string, CacheItem>> candidates = new List<KeyValuePair<string, CacheItem>>();
			if (m_MaximumElementsInCacheBeforeScavenging <= 0 || m_Items.Count <= m_MaximumElementsInCacheBeforeScavenging)
			{
				return candidates;
			}
			foreach (KeyValuePair<string, CacheItem> pair in m_Items)
			{
				if (pair.Value.Priority != CacheItemPriority.NotRemovable)
				{
					candidates.Add(pair);
				}
			}
			candidates.Sort(delegate(KeyValuePair<string, CacheItem> a, KeyValuePair<string, CacheItem> b)
			{
				int byPriority = a.Value.Priority.CompareTo(b.Value.Priority);
				return byPriority != 0 ? byPriority : a.Value.LastAccessed.CompareTo(b.Value.LastAccessed);
			});
			if (candidates.Count > m_NumberToRemoveWhenScavenging)
			{
				candidates.RemoveRange(m_NumberToRemoveWhenScavenging, candidates.Count - m_NumberToRemoveWhenScavenging);
			}
			foreach (KeyValuePair<string, CacheItem> pair in candidates)
			{
				m_Items.Remove(pair.Key);
			}
			return candidates;
		}

		/// <summary>
		/// A failing refresh action must not break the cache, nor the timer thread that sweeps it.
		/// </summary>
		private static void Notify(string key, CacheItem item, CacheItemRemovedReason reason)
		{
			if (item.RefreshAction == null)
			{
				return;
			}
			try
			{
				item.RefreshAction.Refresh(key, item.Value, reason);
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Cache refresh action failed for " + key + ": " + ex.Message);
			}
		}

		public void Dispose()
		{
			if (m_PollTimer != null)
			{
				m_PollTimer.Dispose();
				m_PollTimer = null;
			}
		}
	}
}
