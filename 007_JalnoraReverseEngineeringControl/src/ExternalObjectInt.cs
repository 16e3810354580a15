namespace Jalnora.ReverseEngineering.Controls
{
	/// <summary>
	/// What a report page reaches as window.external: it asks for the report of another object or
	/// attribute.
	/// </summary>
	public interface ExternalObjectInt
	{
		void SelectObject(string objPreffix, string objName);

		void SelectAttribute(string attName);
	}
}
