// Stand-in for ObjectBuilder (Microsoft.Practices.ObjectBuilder): the keyed store that built and
// registered objects are found in; a lookup that misses asks the parent locator.
using System.Collections.Generic;

namespace Microsoft.Practices.ObjectBuilder
{
	public interface IReadWriteLocator
	{
		object Get(object key);
	}

	public class Locator : IReadWriteLocator
	{
		private Dictionary<object, object> m_Items = new Dictionary<object, object>();
		private IReadWriteLocator m_Parent;

		public Locator()
		{
		}

		public Locator(IReadWriteLocator parentLocator)
		{
			m_Parent = parentLocator;
		}

		public object Get(object key)
		{
			object value;
			if (m_Items.TryGetValue(key, out value))
			{
				return value;
			}
			return m_Parent == null ? null : m_Parent.Get(key);
		}

		public void Add(object key, object value)
		{
			m_Items[key] = value;
		}
	}
}
