using Jalnora.ReverseEngineering.Config.Properties;

namespace Jalnora.ReverseEngineering.Config
{
	/// <summary>
	/// Dialog that edits the value of a property the property grid can't edit by itself.
	/// </summary>
	public interface IPropertyEditor
	{
		void EditProperty(CustomProperty prop);
	}
}
