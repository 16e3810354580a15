/*
 * Minimal list of objects, read back by Count and GetAt(i).
 */
namespace Vallevan.BusinessLogic.Objects
{
	public interface IInteropArray
	{
		int Count
		{
			get;
		}
		object GetAt(int i);
		void Add(object obj);
	}
}
