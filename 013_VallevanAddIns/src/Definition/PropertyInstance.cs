using System;
using System.Xml.Serialization;

namespace Vallevan.AddIns.Definition
{
	/// <summary>
	/// The value of one property on one object, as text.
	/// </summary>
	[Serializable]
	public class PropertyInstance
	{
		[XmlAttribute()]
		public string Name;

		[XmlAttribute()]
		public string Value;

		/// <summary>
		/// True while the value is the one set when no add-ins are applied; such entries are
		/// dropped before serializing.
		/// </summary>
		[XmlIgnore()]
		public bool IsDefault;

		[XmlIgnore()]
		public bool IsVisible = true;
	}
}
