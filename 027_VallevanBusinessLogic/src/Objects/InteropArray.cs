/*
 * Exposes an untyped ArrayList to COM through zero-based Add, Count, GetAt and SetAt. Out-of-range
 * indexes throw from the ArrayList, and SetAt cannot grow the list.
 */
using System.Runtime.InteropServices;
using System.Collections;


namespace Vallevan.BusinessLogic.Objects
{
	[ComVisible(true)]
	public class InteropArray : IInteropArray
	{
		private ArrayList _array;

		public InteropArray()
		{
			_array = new ArrayList();
		}

		public void Add(object obj)
		{
			_array.Add(obj);
		}

		public int Count
		{
			get
			{
				return _array.Count;
			}
		}

		public object GetAt(int i)
		{
			return _array[i];
		}

		public void SetAt(int i, object obj)
		{
			_array[i] = obj;
		}
	}
}
