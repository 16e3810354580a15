// Stand-in for the Composite UI Application Block (Microsoft.Practices.CompositeUI): the keyed state
// of a work item.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI
{
	public class State
	{
		private Dictionary<string, object> m_Values = new Dictionary<string, object>();

		public event EventHandler<StateChangedEventArgs> StateChanged;

		/// <summary>
		/// A key never set reads as null.
		/// </summary>
		public object this[string key]
		{
			get
			{
				object value;
				m_Values.TryGetValue(key, out value);
				return value;
			}
			set
			{
				m_Values[key] = value;
				if (StateChanged != null)
					StateChanged(this, new StateChangedEventArgs(key, value));
			}
		}
	}

	public class StateChangedEventArgs : EventArgs
	{
		private string m_Key;
		private object m_NewValue;

		public StateChangedEventArgs(string key, object newValue)
		{
			m_Key = key;
			m_NewValue = newValue;
		}

		public string Key { get { return m_Key; } }
		public object NewValue { get { return m_NewValue; } }
	}
}
