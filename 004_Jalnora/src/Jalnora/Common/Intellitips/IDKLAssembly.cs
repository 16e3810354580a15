using System;
using System.Runtime.InteropServices;

namespace Jalnora.Common.Intellitips
{
	/// <summary>
	/// Interface for the DKLAssembly .NET COM class.
	/// Every .NET class that has to be COM visible has to have associated this interface.
	/// </summary>
	[Guid("70E66937-198D-4fab-A1F4-077E0AE39444")]
	public interface IDKLAssembly
	{
        /// <summary>
        /// Loads all namespaces in the assembly
        /// </summary>
        bool Load(string file);

        /// <summary>
        /// Returns registered namespaces whose names start with sFilter, in no guaranteed order.
        /// </summary>
        IComList GetNamespaces(string sFilter);
        /// <summary>
		/// Retrieves a namespace given thefull name of the namespace in sName
		/// </summary>
		IDKLNamespace GetNamespace(string sName);

		/// <summary>
		/// Retrieves the full type for the object with the full type mane sName, i.e. System.Collections.ArrayList
		/// </summary>
		IDKLType GetDKLType(string sName);

    }
}
