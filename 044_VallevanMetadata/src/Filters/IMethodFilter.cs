/*
 * Lets a caller decide, for each reflected method, whether to keep it.
 */
using System.Reflection;

namespace Vallevan.Metadata.Filters
{
	public interface IMethodFilter
	{
		bool Include(MethodInfo info);
	}
}
