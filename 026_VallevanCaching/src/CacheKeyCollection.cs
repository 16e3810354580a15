using System;
using System.Collections;
using Microsoft.Practices.EnterpriseLibrary.Caching;

namespace Vallevan.Caching
{
	/// <summary>
	/// Collection of all cache keys
	/// </summary>
	[Serializable]
	public class CacheKeyCollection : ICacheItemRefreshAction
	{
		/// <summary>
		/// The cache manager is not serialized, so after deserialization it is null until assigned
		/// again.
		/// </summary>
		[NonSerialized]
		private CacheManager m_CacheManager;
		private Hashtable /* CacheKey.DataSetName, Hashtable of DataSetKey */ m_DataSetKeys = new Hashtable();
		private Hashtable /* String, CacheKey */ m_Keys = new Hashtable();

		public CacheKeyCollection(CacheManager cacheManager)
		{
			m_CacheManager = cacheManager;
		}

		public void Flush()
		{
			// Both maps are cleared in place under the map's lock, so every caller keeps
			// locking and working on the same maps.
			lock (m_DataSetKeys.SyncRoot)
			{
				m_DataSetKeys.Clear();
				m_Keys.Clear();
			}
		}

		/// <summary>
		/// Add a key for future retrieval. 
		/// </summary>
		internal void AddCacheKey(CacheKey key, string dataSetName, string fillMethod, FillMethod fillMethodType, string[] parameterNames)
		{
			lock (m_DataSetKeys.SyncRoot)
			{
				Hashtable _keys = (Hashtable)m_DataSetKeys[dataSetName];
				if (_keys == null)
				{
					_keys = new Hashtable();
					m_DataSetKeys.Add(dataSetName, _keys);
				}
				// Hashtable.Add throws if the key is already present; Cache.Add prevents this by
				// checking KeyExists under its own lock.
				m_Keys.Add(key.Key, key);
				
				lock (_keys.SyncRoot) 
				{
					// The removals happen before the new key is added, so the new key itself is
					// never removed. A full Fill replaces every narrower result, and a FillBy
					// replaces its own paged results.
					RemoveLowerScopeEntries(_keys, fillMethodType, parameterNames);

					// Add new key
					_keys.Add(key.Key, key);
				}
			}
		}

		internal bool KeyExists(string key)
		{
			return m_Keys.ContainsKey(key);
		}

		/// <summary>
		/// Return the key for the set of parameters.
		/// </summary>
		/// <param name="dataSetName"></param>
		/// <param name="fillMethod"></param>
		/// <returns></returns>
		internal CacheKey CreateCacheKey(string dataSetName, string fillMethod, FillMethod fillMethodType, string[] parameterNames, object[] parameterValues, int startRow, int maxRows)
		{
			CacheKey key = GetCacheKey(dataSetName, fillMethod, fillMethodType, parameterNames, parameterValues, startRow, maxRows);
			AddCacheKey(key, dataSetName, fillMethod, fillMethodType, parameterNames);
			return key;
		}

		internal CacheKey GetCacheKey(string dataSetName, string fillMethod, FillMethod fillMethodType, string[] parameterNames, object[] parameterValues, int startRow, int maxRows)
		{
			return new CacheKey(dataSetName, fillMethod, fillMethodType, parameterNames, parameterValues, startRow, maxRows);
		}

		private void RemoveLowerScopeEntries(Hashtable list, FillMethod fillMethodType, string[] parameterNames)
		{
			ArrayList removeList = new ArrayList();

			switch (fillMethodType)
			{
				case FillMethod.Fill :
					foreach (CacheKey key in list.Values)
					{
						removeList.Add(key);
					}
					break;
						
				case FillMethod.FillBy :
					foreach (CacheKey key in list.Values)
					{
						if (key.FillMethodType == FillMethod.FillPageBy && ArrayUtil.IsEqual(parameterNames, key.ParameterNames))
						{
							removeList.Add(key);
						}
					}
					break;
			}

			foreach (CacheKey key in removeList)
			{
				// Removal is done through the cache manager so that Refresh updates both maps.
				m_CacheManager.Remove(key.Key);
			}
		}

		//------------------------------------------------------------
		#region ICacheItemRefreshAction Members

		/// <summary>
		/// Remove the cached dataset corresponding to the removed cache entry from the
		/// internal Hashtables.
		/// </summary>
		/// <param name="stringKey"></param>
		/// <param name="expiredValue"></param>
		/// <param name="removalReason"></param>
		public void Refresh(string stringKey, object expiredValue, CacheItemRemovedReason removalReason)
		{
			lock (m_DataSetKeys.SyncRoot)
			{
				// Refresh runs on every removal, including expiry,
				// and the key may no longer be registered.
				CacheKey key = (CacheKey)m_Keys[stringKey];
				if (key == null)
				{
					return;
				}

				// Remove from m_Keys
				m_Keys.Remove(stringKey);

				// Remove from m_DataSetKeys
				Hashtable dataset = (Hashtable)m_DataSetKeys[key.DataSetName];
				lock(dataset.SyncRoot) 
				{
					dataset.Remove(stringKey);
					if (dataset.Count == 0) 
					{
						// Empty per-dataset tables are dropped, so GetDataSetSyncRoot returns null
						// and MergeChanges skips that dataset.
						m_DataSetKeys.Remove(key.DataSetName);
					}
				}
			}
		}

		#endregion

		//------------------------------------------------------------

		public object GetDataSetSyncRoot(string dataSetName)
		{
			lock(m_DataSetKeys.SyncRoot)
			{
				Hashtable dataSetKeys = (Hashtable)m_DataSetKeys[dataSetName];
				if (dataSetKeys != null)
				{
					return dataSetKeys.SyncRoot;
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Return all the caches keys for the dataset.
		/// </summary>
		/// <param name="dataSetName"></param>
		/// <returns></returns>
		public ArrayList GetKeysForDataSet(string dataSetName)
		{
			lock(m_DataSetKeys.SyncRoot)
			{

				// A copy is returned so callers can loop over it while entries are removed.
				ArrayList list = new ArrayList();
				
				// collect CacheKeys for dataset
				Hashtable dataSetKeys = (Hashtable)m_DataSetKeys[dataSetName];
				if (dataSetKeys != null)
				{
					lock (dataSetKeys.SyncRoot)
					{
						foreach (object o in dataSetKeys.Values)
						{
							list.Add(o);
						}
					}
				}
				return list;
			}
		}
	}
}
