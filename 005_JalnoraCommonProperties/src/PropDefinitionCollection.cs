/*
 * Ordered list of property definitions that also records, for each property name, which
 * definitions depend on it. Add and AddRange append to the inner list and then read each
 * definition's validity dependencies to extend that map. A definition's resolvers must therefore
 * be set up before it is added. GetDependants answers from the map, name lookups scan the list in
 * order, and the IList and ICollection members cast object arguments to PropDefinition and forward
 * to the typed members.
 */
using System;
using System.Collections;

namespace Jalnora.Common.Properties
{
	[Serializable]
	public class PropDefinitionCollection : IList
	{
		private ArrayList m_innerArray;
		/// <summary>
		/// Maps a property name to an ArrayList holding the names of definitions whose valid
		/// resolvers list it as a dependency. Only Add and AddRange update it; Insert, the indexer
		/// setter, Remove and Clear leave it unchanged.
		/// </summary>
		private Hashtable m_dependencies = new Hashtable();

		public PropDefinitionCollection()
		{
			m_innerArray = new ArrayList();
		}

		#region IList Members

		public int Count
		{
			get {return m_innerArray.Count;}
		}

		public bool IsFixedSize
		{
			get {return false;}
		}

		public bool IsReadOnly
		{
			get {return false;}
		}

		public bool IsSynchronized
		{
			get {return false;}
		}

		object System.Collections.ICollection.SyncRoot
		{
			get{return null;}
		}
		public PropDefinition this[int index]
		{
			get {return (PropDefinition)m_innerArray[index];}
			set {m_innerArray[index] = value;}
		}

		private void SetDependencies(PropDefinition[] values)
		{
			foreach(PropDefinition propDefinition in values)
			{
				SetDependencies(propDefinition);				
			}
		}

		/// <summary>
		/// For example, if definitions B and C both depend on A, adding B and then C leaves A
		/// mapped to [B, C]. Adding the same definition twice lists its name twice.
		/// </summary>
		private void SetDependencies(PropDefinition value)
		{
			if(value.ValidResolver != null)
			{
				foreach(string depends in value.ValidResolver.GetDependencies())
				{
					if(m_dependencies.ContainsKey(depends))
					{
						((ArrayList)m_dependencies[depends]).Add(value.Name);
					}
					else
					{
						ArrayList propNames = new ArrayList();
						propNames.Add(value.Name);
						m_dependencies.Add(depends, propNames);						
					}
				}
			}						
		}

		/// <summary>
		/// Returns a new array; an unknown name gives an empty array, not null.
		/// </summary>
		public string[] GetDependants(string propName)
		{
			if(m_dependencies.ContainsKey(propName))
				return (string[])((ArrayList)m_dependencies[propName]).ToArray(typeof(string));
			return new string[]{};			
		}

		public int Add(PropDefinition value)
		{
			int index = m_innerArray.Add(value);
			SetDependencies(value);
			return index;
		}

		public void AddRange(PropDefinition[] array)
		{
			m_innerArray.AddRange(array);
			SetDependencies(array);
		}	

		public void Clear()
		{
			m_innerArray.Clear();
		}

		public bool Contains(PropDefinition item)
		{
			return m_innerArray.Contains(item);
		}

		/// <summary>
		/// Case-sensitive string comparison that returns on the first match.
		/// </summary>
		public bool Contains(string name)
		{
			foreach(PropDefinition item in m_innerArray)
			{
				if(item.Name == name)
					return true;
			}
			return false;
		}

		public void CopyTo(PropDefinition[] array)
		{
			m_innerArray.CopyTo(array);
		}

		public void CopyTo(PropDefinition[] array, int index)
		{
			m_innerArray.CopyTo(array,index);
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return m_innerArray.GetEnumerator();
		}

		public int IndexOf(PropDefinition value)
		{
			return m_innerArray.IndexOf(value);
		}

		/// <summary>
		/// Linear scan returning the index of the first definition with this name, or -1;
		/// GetPropDefinition and Remove(string) rely on the -1.
		/// </summary>
		public int IndexOf(string name)
		{
			int index = 0;
			foreach(PropDefinition item in m_innerArray)
			{
				if(item.Name == name)
					return index;
				index++;
			}
			return -1;
		}

		public PropDefinition GetPropDefinition(string name)
		{
			int index = IndexOf(name);
			if(index < 0)
				return null;
			return this[index];
		}

		public void Insert(int index, PropDefinition value)
		{
			m_innerArray.Insert(index, value);

		}

		public void Remove(PropDefinition obj)
		{
			m_innerArray.Remove(obj);
		}

		public void Remove(string name)
		{
			int index = IndexOf(name);
			if(index >= 0)
				RemoveAt(index);
		}

		public void RemoveAt(int index)
		{
			m_innerArray.RemoveAt(index);
		}

		public PropDefinition[] ToArray()
		{
			return (PropDefinition[])m_innerArray.ToArray(typeof(PropDefinition));
		}

		#endregion

		#region ICollection Members


		void System.Collections.ICollection.CopyTo(Array array, int index)
		{
			// Throws InvalidCastException if array is not a PropDefinition[].
			CopyTo((PropDefinition[])array, index);
		}

		#endregion

		#region IList Members


		int System.Collections.IList.Add(object value)
		{
			// A value that is not a PropDefinition makes the cast throw InvalidCastException; a
			// valid one also updates the dependency map through Add.
			return Add((PropDefinition)value);
		}

		bool System.Collections.IList.Contains(object obj)
		{
			return Contains((PropDefinition)obj);
		}

		object System.Collections.IList.this[int index]
		{
			get
			{
				return this[index];
			}
			set
			{
				this[index] = (PropDefinition)value;
			}
		}

		int System.Collections.IList.IndexOf(object obj)
		{
			return IndexOf((PropDefinition) obj);
		}

		void System.Collections.IList.Insert(int index, object value)
		{
			Insert(index, (PropDefinition) value);
		}

		void System.Collections.IList.Remove(object value)
		{
			Remove((PropDefinition) value);
		}

		#endregion

	}
}
