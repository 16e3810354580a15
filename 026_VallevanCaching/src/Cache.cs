using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;

namespace Vallevan.Caching
{
	/// <summary>
	/// Class for caching DataSets. It uses the Caching Application Block.
	/// </summary>
	public class Cache
	{
		private const string FILL_METHOD = "Fill";
		private const string FILL_PAGE_METHOD = "FillPage";
		private CacheManager m_CacheManager;
		private CacheKeyCollection m_CacheKeyCollection;
		private object globalSyncRoot = new object();

		/// <summary>
		/// 
		/// </summary>
		/// <param name="cacheManager">
		/// Only one instance of the cache manager should be created, i.e. configured
		/// using CacheFactory.GetCacheManager.
		/// </param>
		public Cache(CacheManager cacheManager)
		{
			m_CacheManager = cacheManager;
			m_CacheKeyCollection = new CacheKeyCollection(m_CacheManager);
		}

		/// <summary>
		/// Add the dataset to the cache or flushes/invalidates the cache if the updateCache
		/// extended property of the DataSet is false. If updating, cached items will be
		/// removed and items for future updating will be added.
		/// </summary>
		/// <param name="dataSet"></param>
		/// <param name="time"></param>
		public void Update(DataSet dataSet, long time)
		{
			// Only the exact string "true" selects merging; a missing property or any other value,
			// including "True", invalidates every cached entry for this dataset name instead.
			if (dataSet.ExtendedProperties["VallevanUpdateCache"] != null && dataSet.ExtendedProperties["VallevanUpdateCache"].Equals("true"))
			{
				MergeChanges(dataSet, time);
			}
			else
			{
				Invalidate(dataSet);
			}
		}

		/// <summary>
		/// Remove or invalidate cache items.
		/// </summary>
		/// <param name="dataSet">
		/// Only cached items with the name of this dataSet are deleted.
		/// </param>
		public void Invalidate(DataSet dataSet)
		{
			if (IsCachingEnabled(dataSet))
			{
				lock (globalSyncRoot)
				{
					// The key list is a copy, so removing entries here, which calls back into
					// CacheKeyCollection.Refresh, does not disturb this loop.
					foreach (CacheKey key in m_CacheKeyCollection.GetKeysForDataSet(GetDataSetName(dataSet)))
					{
						m_CacheManager.Remove(key.Key);
					}
				}
			}
		}

		
		/// <summary>
		/// Update all related cached entries with the changes in the updated dataSet.
		/// </summary>
		/// <param name="dataSet"></param>
		/// <param name="time"></param>
		public void MergeChanges(DataSet dataSet, long time)
		{
			if (IsCachingEnabled(dataSet))
			{
				// GetChanges returns null when the dataset has no pending changes, so this must
				// run before AcceptChanges has been called on the saved dataset.
				DataSet changes = dataSet.GetChanges();
				object syncRoot = m_CacheKeyCollection.GetDataSetSyncRoot(GetDataSetName(dataSet));
				// No key table for this name means nothing is cached for it, so there is nothing
				// to merge into.
				if (syncRoot != null && changes != null)
				{
					lock (syncRoot)
					{
						foreach (CacheKey dataSetKey in m_CacheKeyCollection.GetKeysForDataSet(GetDataSetName(dataSet)))
						{
							DataSet cacheDataSet = GetCacheData(dataSetKey.Key);
							// The cached instance is changed in place; AcceptChanges then makes
							// the merged rows current so a later merge compares against them.
							if (cacheDataSet != null && MergeChanges(changes, cacheDataSet)) 
							{
								// replace the cached entry with the merged copy
								cacheDataSet.AcceptChanges();
								UpdateCache(dataSetKey.Key, cacheDataSet, time);
							}
						}
					}
				}
			}
		}



		private void UpdateCache(string key, DataSet data, long time)
		{
			// Adding over the entry replaces it and restarts the expiration at the given number of
			// minutes from now; the key stays registered, as it would not after a Remove.
			// The key collection is passed as the refresh action, so the cache manager reports
			// each removal or expiry back to it and its indexes stay in step.
			m_CacheManager.Add(key, data, GetCacheItemPriority(data), m_CacheKeyCollection, 
																   new AbsoluteTime(DateTime.Now.AddMinutes(time)));
		}


		private bool MergeChanges(DataSet changedDataSet, DataSet resultDataSet)
		{
			DataTable changedTable = DataSetUtil.GetRootTable(changedDataSet);
			// The changed dataset's root table is looked up by name in the cached copy, so both
			// sets must share table names.
			return MergeChanges(changedTable, resultDataSet.Tables[changedTable.TableName]);
		}


		private bool MergeChanges(DataTable changedTable, DataTable cacheTable)
		{
			bool updated = false;
			// Child tables are merged before the parent rows. The result is ORed afterwards so
			// every child is still visited once updated is true.
			foreach (DataRelation relation in changedTable.ChildRelations)
			{
				updated = MergeChanges(relation.ChildTable, cacheTable.DataSet.Tables[relation.ChildTable.TableName]) || updated;
			}
			foreach (DataRow changedRow in changedTable.Rows)
			{
				switch (changedRow.RowState)
				{
					case DataRowState.Added:
						// The added row is copied by its values in column order, so the cached
						// table needs the same column layout.
						cacheTable.Rows.Add(changedRow.ItemArray);
						updated = true;
						break;
					case DataRowState.Deleted:
						// Deleted rows expose their key only through the Original version, which
						// GetPrimaryKeyValues reads. Find needs a primary key defined on the
						// cached table.
						DataRow cachedRow = cacheTable.Rows.Find(DataSetUtil.GetPrimaryKeyValues(changedRow));
						if (cachedRow != null) 
						{
							cachedRow.Delete();
							updated = true;
						}
						break;
					case DataRowState.Modified:
						cachedRow = cacheTable.Rows.Find(DataSetUtil.GetPrimaryKeyValues(changedRow));
						if (cachedRow != null) 
						{
							foreach (DataColumn column in changedTable.Columns) 
							{
								// Columns are matched by name, so columns that exist only in the
								// cached table keep their cached values.
								cachedRow[column.ColumnName] = changedRow[column];
							}
							updated = true;
						}
						break;
				}
			}
			return updated;
		}

		/// <summary>
		/// Adds the dataset to the cache with the specified duration.
		/// </summary>
		/// <param name="dataSet"></param>
		/// <param name="fillMethod"></param>
		/// <param name="time"></param>
		public void Add (DataSet dataSet, string fillMethod, FillMethod fillMethodType, string[] parameters, object[] values, int time) 
		{
			// Zero for startRow and maxRows marks an unpaged result; the same zeros must be used
			// by Retrieve for the key to match.
			Add(dataSet, fillMethod, fillMethodType, parameters, values, 0, 0, time);
		}

		
		/// <summary>
		/// Flush the cache and remove all internal state.
		/// </summary>
		public void Flush()
		{
			m_CacheManager.Flush();
			m_CacheKeyCollection.Flush();
		}

		/// <summary>
		/// Adds the dataset to the cache with the specified duration.
		/// </summary>
		/// <param name="dataSet"></param>
		/// <param name="fillMethod"></param>
		/// <param name="time"></param>
		public void Add (DataSet dataSet, string fillMethod, FillMethod fillMethodType, string[] parameters, object[] values, int startRow, int maxRows, int time) 
		{
			// A zero or negative time means the result is not cached at all.
			if (IsCachingEnabled(dataSet) && time > 0)
			{
				CacheKey key = m_CacheKeyCollection.GetCacheKey(GetDataSetName(dataSet), fillMethod, fillMethodType, parameters, values, startRow, maxRows);
				lock(globalSyncRoot) 
				{
					// The check and both adds sit under one lock, so two threads caching the same
					// query register the key only once.
					if (!KeyExists(key.Key)) 
					{
						// The key is registered before the item is added. Registering a full Fill
						// removes the narrower entries, because the full result can answer them.
						m_CacheKeyCollection.AddCacheKey(key, GetDataSetName(dataSet), fillMethod, fillMethodType, parameters);
						m_CacheManager.Add(key.Key, dataSet, GetCacheItemPriority(dataSet), m_CacheKeyCollection, 
																							new AbsoluteTime(DateTime.Now.AddMinutes(time)));
					} 
				}
			}
		}

		
		private DataSet GetCacheData(string key)
		{
			return (DataSet)m_CacheManager.GetData(key);
		}

	
		private bool KeyExists(string key)
		{
			return m_CacheKeyCollection.KeyExists(key);
		}

		/// <summary>
		/// Merges the cached dataset into the data set if it exists in the
		/// cache. Returns true if the dataset was retrieved from the cache.
		/// </summary>
		/// <param name="parameterDataSet"></param>
		/// <param name="fillMethod"></param>
		/// <returns></returns>
		public bool Retrieve(DataSet parameterDataSet, string fillMethod, FillMethod fillMethodType, string[] parameters, object[] values)
		{
			return Retrieve(parameterDataSet, fillMethod, fillMethodType, parameters, values, 0, 0);
		}
		
		/// <summary>
		/// Merges the cached dataset into the data set if it exists in the
		/// cache. Returns true if the dataset was retrieved from the cache.
		/// </summary>
		/// <param name="parameterDataSet"></param>
		/// <param name="fillMethod"></param>
		/// <returns></returns>
		public bool Retrieve(DataSet parameterDataSet, string fillMethod, FillMethod fillMethodType, string[] parameters, object[] values, int startRow, int maxRows)
		{
			if (!IsCachingEnabled(parameterDataSet))
			{
				return false;
			}

			// An exact key match is tried first. Only on a miss is a cached full or filtered
			// result searched.
			DataSet resultDataSet = GetCacheData(new CacheKey(GetDataSetName(parameterDataSet), fillMethod, fillMethodType, parameters, values, startRow, maxRows).Key);
			if (resultDataSet == null)
			{
				resultDataSet = GetSimilarDataSet(parameterDataSet, fillMethod, fillMethodType, parameters, values, startRow, maxRows);
			}
			if (resultDataSet != null) 
			{
				// Merge adds rows into the caller's dataset, so rows already present there stay
				// alongside the cached ones.
				parameterDataSet.Merge(resultDataSet);

			}
			return (resultDataSet != null);
		}

		/// <summary>
		/// Internal method for looking if caches exists for a dataset that can satisfy
		/// the necessity to fill a dataset.
		/// </summary>
		/// <param name="dataSet"></param>
		/// <param name="fillMethod"></param>
		/// <returns></returns>
		private DataSet GetSimilarDataSet(DataSet dataSet, string fillMethod, FillMethod fillMethodType, string[] parameters, object[] args, int startRow, int maxRows)
		{
			string dataSetName = GetDataSetName(dataSet);
			// fill method has not been found in cache, search for matching 
			DataSet completeDataSet = GetCacheData(new CacheKey(dataSetName, FILL_METHOD, FillMethod.Fill, new string[]{}, new object[]{}, 0, 0).Key);

			switch (fillMethodType)
			{
				// check if any keys that fit this information is is the cache
				case FillMethod.FillByPrimaryKey : return FillByPKLoadStrategy(completeDataSet, dataSetName, fillMethod, parameters, args);

				case FillMethod.FillPage:
					if (completeDataSet != null)
					{
						return DataSetUtil.GetFillPageRows(completeDataSet, args, startRow, maxRows);
					}
					break; 
				case FillMethod.FillBy:
					if (completeDataSet != null)
					{
						return DataSetUtil.GetFillByRows(completeDataSet, parameters, args);
					}
					break;
				case FillMethod.FillPageBy :
					if (completeDataSet != null)
					{
						return DataSetUtil.GetFillPageByRows(completeDataSet, parameters, args, startRow, maxRows);
					}
					else
					{
						foreach (CacheKey key in m_CacheKeyCollection.GetKeysForDataSet(dataSetName))
						{
							// A FillBy result with the same parameter names and values holds every
							// row of the filtered set, so a page can be cut from it.
							if (key.FillMethodType == FillMethod.FillBy && ArrayUtil.IsEqual(parameters, key.ParameterNames) && ArrayUtil.IsEqual(args, key.ParameterValues))
							{
								DataSet set = GetCacheData(key.Key);
								// If that entry has already expired, GetCacheData returns null
								// here and no page is cut from it.
								if (set != null)
								{
									return DataSetUtil.GetFillPageRows(set, args, startRow, maxRows);
								}
							}
						}
					}
					break;
			}
			return null;
		}
		
		private DataSet FillByPKLoadStrategy(DataSet fillDataSet, string dataSetName, string fillMethod, string[] parameters, object[] args)
		{
			
			DataSet retval = null;
			if (fillDataSet != null) 
			{
				retval = DataSetUtil.GetPrimaryKeyRows(fillDataSet, args);
			}
			if (retval == null)
			{
				foreach (CacheKey dataSetKey in m_CacheKeyCollection.GetKeysForDataSet(dataSetName))
				{
					// An entry can expire between listing the keys and reading them, so a null
					// value is skipped.
					DataSet set = GetCacheData(dataSetKey.Key);
					if (set != null) 
					{
						retval = DataSetUtil.GetPrimaryKeyRows(set, args);
						if (retval != null)
						{
							break;
						}
					}
				}
			}
			return retval;
		}

		private Microsoft.Practices.EnterpriseLibrary.Caching.CacheItemPriority GetCacheItemPriority(DataSet dataSet)
		{
			// An unknown or missing priority value falls back to Normal; "Medium" is treated as a
			// synonym for Normal.
			string priority = (string)dataSet.ExtendedProperties["CachePriority"];
			if (priority != null)
			{
				if (priority == "Medium" || priority == "Normal")
				{
					return CacheItemPriority.Normal;
				}
				else if (priority == "Low")
				{
					return CacheItemPriority.Low;
				}
				else if (priority == "High")
				{
					return CacheItemPriority.High;
				}
				else if (priority == "NotRemovable")
				{
					return CacheItemPriority.NotRemovable;
				}
			}
			return CacheItemPriority.Normal;
		}

		private string GetDataSetName(DataSet dataSet)
		{
			return (string)dataSet.ExtendedProperties["ObjectName"];
		}


		private bool IsCachingEnabled(DataSet dataSet)
		{
			// The DataChangeFrequency property must be set on every dataset, or this throws.
			// "PrettyOften" turns caching off entirely.
			return !dataSet.ExtendedProperties["DataChangeFrequency"].Equals("PrettyOften");
		}
	}
}
