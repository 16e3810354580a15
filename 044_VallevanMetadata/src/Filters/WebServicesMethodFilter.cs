/*
 * Method filter that admits only public methods named exactly Fill or starting with FillPage,
 * FillBy or Update, and only when every parameter can be constructed and serialized.
 */
using System;
using System.Reflection;

namespace Vallevan.Metadata.Filters
{
	public class WebServicesMethodFilter : IMethodFilter
	{
		public WebServicesMethodFilter()
		{
		}

		public bool Include(MethodInfo info)
		{
			return
				info.IsPublic
				&& HasParametersWithPublicDefaultConstructors(info)
				&& HasSerializableParameters(info)
				&& ( info.Name == "Fill"
				|| info.Name.StartsWith("FillPage")
				|| info.Name.StartsWith("FillBy")
				|| info.Name.StartsWith("Update")
				) ;
		}

		private static bool HasSerializableParameters(MethodInfo methodInfo)
		{
			foreach( ParameterInfo parInfo in methodInfo.GetParameters() )
			{
				if( parInfo.ParameterType.IsSerializable == false ) 
				{
					// A non-serializable parameter type still passes when its direct base type is
					// serializable; only that one level of base type is checked.
					if( parInfo.ParameterType.BaseType == null 
						|| parInfo.ParameterType.BaseType.IsSerializable == false )
						return false;
				}
			}
			return true;
		}

		private static bool HasPublicDefaultConstructor(Type typeInfo)
		{
			foreach( ConstructorInfo info in typeInfo.GetConstructors() )
			{
				if( info.IsPublic && info.GetParameters().Length == 0)
					return true;
			}
			return false;
		}

		private static bool HasParametersWithPublicDefaultConstructors(MethodInfo methodInfo)
		{
			foreach( ParameterInfo parInfo in methodInfo.GetParameters() )
			{
				// Value types and string pass even without a public parameterless constructor,
				// while any other type lacking one rejects the method.
				if( !HasPublicDefaultConstructor(parInfo.ParameterType) 
					&& !parInfo.ParameterType.IsValueType
					&& parInfo.ParameterType.FullName != "System.String" )
					return false;
			}
			return true;
		}

	}
}
