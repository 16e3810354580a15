using Jalnora.ReverseEngineering.Core;
using Jalnora.ReverseEngineering.Core.GX;
using Jalnora.ReverseEngineering.Core.Util;

namespace Jalnora.ReverseEngineering.Controls
{
	/// <summary>
	/// Passes the report's requests to the listeners of the system, which show the report asked
	/// for.
	/// </summary>
	public class ExternalObjectImpl : ExternalObjectInt
	{
		public void SelectObject(string objPreffix, string objName)
		{
			DVGSystemClass.Instance.NotifyObjectSelectedForReport(objPreffix, objName);
		}

		/// <summary>
		/// Writes the attribute's cross reference, the input of its report, first.
		/// </summary>
		public void SelectAttribute(string attName)
		{
			GXAttribute att = DVGSystemClass.Instance.GXAttributes.Get(attName);
			if (att != null)
			{
				XmlUtilities.WriteAttributeCrossReference(att);
				DVGSystemClass.Instance.NotifyAttributeSelectedForReport(att.Name);
			}
		}
	}
}
