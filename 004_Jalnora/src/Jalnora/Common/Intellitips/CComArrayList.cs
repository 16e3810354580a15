using System.Collections;

namespace Jalnora.Common.Intellitips
{
	/// <summary>
	/// An arraylist with the only addition of having a method to retrieve a unique element in idx
	/// </summary>
	public class CComArrayList: IComList
	{
		public CComArrayList()
		{_array = new ArrayList();
		}

		public void Add(object obj)
		{
			_array.Add(obj);
		}

		/// <summary>
		/// The count of elements
		/// </summary>
		public int Count
		{
			get 
			{ 
				return _array.Count;
			}
		}
		
		/// <summary>
		/// Retrieves the generic object inn idx
		/// </summary>
		public object GetAt(int i)
		{
			return _array[i];
		}

		public void SetAt(int i, object obj)
		{
			_array[i] = obj;
		}

		private ArrayList _array;
	}
}
