using System;
using System.Collections.Specialized;
using Jalnora.KnowledgeBase.Objects;

namespace Jalnora.KnowledgeBase.Lookup
{
	/// <summary>
	/// Base class for objects lookup. 
	/// </summary>
	internal abstract class GXBaseLookup
	{
		/// <summary>
		/// Base class caching fetched objects by id and by name. Both caches are filled together in
		/// AddItem and emptied together in Clear.
		/// </summary>
		protected KnowledgeBase m_KB;

		private HybridDictionary m_CacheById;
		private HybridDictionary m_CacheByName;
		
		/// <summary>
		/// Returns the command string needed to retrieve an object knowing its id.
		/// </summary>
		protected abstract string GetRetrieveByIdString(int id);

		/// <summary>
		/// Returns the command string needed to retrieve an object knowing its name.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		protected abstract string GetRetrieveByNameString(string name);

		/// <summary>
		/// Returns the object retrieved using the current row of the specified query.
		/// </summary>
		protected abstract IGxObject RetrieveRowData(KnowledgeBaseQuery query);

		/// <summary>
		/// Retrieves extra data needed by an object, not included by default in RetrieveRowData.
		/// </summary>
		/// <param name="obj"></param>
		protected abstract void RetrieveExtraData(IGxObject obj);

		internal GXBaseLookup(KnowledgeBase kb)
		{
			m_KB = kb;
			m_CacheById = new HybridDictionary();
			// Name keys ignore case, so "Customer" and "CUSTOMER" share one entry.
			m_CacheByName = new HybridDictionary(/*Case Insensitive*/true);
		}

		/// <summary>
		/// Clears all cached object instances.
		/// </summary>
		internal virtual void Clear()
		{
			m_CacheById.Clear();
			m_CacheByName.Clear();
		}

		public IGxObject GetById(int id)
		{
			//Object already in cache?
			if(!m_CacheById.Contains(id)) 
			{
				// A null result is not cached, so looking up a missing id queries the Knowledge
				// Base again every time.
				IGxObject obj = RetrieveById(id);
				AddItem(obj);
				return obj;
			}
			else
				return ((IGxObject)m_CacheById[id]);			
		}
		
		protected bool AddItem(IGxObject obj)
		{
			if(obj != null)
			{
				// Added by name first: a duplicate name makes Add throw before the id cache
				// changes, keeping both caches in step.
				m_CacheByName.Add(obj.Name, obj);
				m_CacheById.Add(obj.Id, obj);
				return true;
			}

			return false;
		}

		public IGxObject GetByName(string name)
		{
			//Object already in cache?
			if(!m_CacheByName.Contains(name)) 
			{
				IGxObject obj = RetrieveByName(name);
				AddItem(obj);
				return obj;
			}
			else
			{
				return ((IGxObject)m_CacheByName[name]);
			}
		}

		protected virtual IGxObject RetrieveById(int id)
		{
			return RetrieveObject(GetRetrieveByIdString(id));
		}

		protected virtual IGxObject RetrieveByName(string name)
		{
			return RetrieveObject(GetRetrieveByNameString(name));
		}

		private IGxObject RetrieveObject(string conditionString)
		{
			IGxObject obj = null;

			// Only the first row of the result is used.
			using(KnowledgeBaseQuery reader = m_KB.ExecuteQuery(conditionString))
			{
				if(reader.Read())
				{
					obj = RetrieveRowData(reader);
				}
			}

			if(obj != null)
			{
				// Runs after the reader is disposed, so extra queries do not overlap the main one.
				RetrieveExtraData(obj);
			}

			return obj;
		}

		protected string GetQueryString(string table, string condition)
		{
			return string.Format("SELECT * FROM {0} WHERE {1}", table, condition);
		}

	}
}
