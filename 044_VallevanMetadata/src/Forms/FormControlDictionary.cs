using System;
using System.Collections.Generic;

namespace Vallevan.Metadata.Forms
{
	/// <summary>
	/// The child controls of a container by name, kept in the order they were added, which is
	/// the order they are laid out in.
	/// </summary>
	[Serializable]
	public class FormControlDictionary
	{
		private List<FormControlPair> m_Entries = new List<FormControlPair>();

		/// <summary>
		/// Throws when the key is already there.
		/// </summary>
		public void Add(string key, FormControl value)
		{
			if (GetByKey(key) != null)
			{
				throw new ArgumentException("A control named " + key + " is already in the container.");
			}
			m_Entries.Add(new FormControlPair(key, value));
		}

		/// <summary>
		/// Returns null when no control has that key.
		/// </summary>
		public FormControl GetByKey(string key)
		{
			foreach (FormControlPair entry in m_Entries)
			{
				if (entry.Key == key)
				{
					return entry.Value;
				}
			}
			return null;
		}

		/// <summary>
		/// Removes the entry with both this key and this control.
		/// </summary>
		public void Remove(FormControlPair entry)
		{
			for (int i = 0; i < m_Entries.Count; i++)
			{
				if (m_Entries[i].Key == entry.Key && m_Entries[i].Value == entry.Value)
				{
					m_Entries.RemoveAt(i);
					return;
				}
			}
		}

		/// <summary>
		/// A copy of the controls in order, so the container can change while it is walked.
		/// </summary>
		public IFormControlList GetValueList()
		{
			FormControlList list = new FormControlList();
			foreach (FormControlPair entry in m_Entries)
			{
				list.Add(entry.Value);
			}
			return list;
		}
	}
}
