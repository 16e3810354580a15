using Jalnora.Common.Properties;
using Vallevan.AddIns.Definition;

namespace Vallevan.AddIns.Helper
{
	/// <summary>
	/// A designer control an add-in offers for editing its properties.
	/// </summary>
	public interface ICustomAddinEditor
	{
		/// <summary>
		/// Shows the definition's properties from propInstance; envDTE is the Visual Studio
		/// automation object.
		/// </summary>
		void Initialize(AddInDefinition definition, IPropertyBag propInstance, object envDTE);

		/// <summary>
		/// Writes the edited values back; false when they cannot be kept.
		/// </summary>
		bool Save();
	}
}
