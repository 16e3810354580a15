using System;

namespace Jalnora.Common.Intellitips
{
	public interface IDKLMemberInfo
	{
		/// <summary>
		/// true if the member is static
		/// </summary>
		bool IsStatic { get; }

		/// <summary>
		/// true if the member is an event
		/// </summary>
		bool IsEvent { get; }

		/// <summary>
		/// true if the member is a field
		/// </summary>
		bool IsField { get; }

		string Name { get; }
		/// <summary>
		/// Number of overloads merged under Name. Properties, fields and events always have one.
		/// </summary>
		int GetCountDefinitions();
		/// <summary>
		/// i selects a definition from 0 to GetCountDefinitions()-1.
		/// </summary>
		IComList GetParameters(int i);
		/// <summary>
		/// Holds the System.Reflection.MemberTypes value of the first definition, cast to int.
		/// </summary>
		int Type { get;  }
		IDKLType ReturnType { get; }

		string GetDescription(int i);
	}
}
