/*
 * Method filter that rejects any method whose name begins with lowercase "set" or "get", compared
 * case-sensitively.
 */
using System;
using System.Reflection;

namespace Vallevan.Metadata.Filters
{
	public class IDataAdapterMethodFilter : IMethodFilter
	{
		public bool Include(MethodInfo info)
		{
			return !info.Name.StartsWith("set") && !info.Name.StartsWith("get");
		}
	}
}
