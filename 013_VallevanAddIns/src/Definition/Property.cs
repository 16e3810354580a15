/*
 * Holds one add-in property definition as text fields that XmlSerializer writes as attributes.
 * Each setter stores the value and then raises PropertyChanged, even when the value is unchanged.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Vallevan.AddIns.Definition
{
	/// <summary>
	/// One add-in property: its name, the name shown, its type name, category and default value
	/// as text. Every change raises PropertyChanged.
	/// </summary>
	[Serializable]
	public class Property
	{
		private string name = "";
		private string friendlyName = "";
		/// <summary>
		/// A property with no Type given is treated as a string, and Type carries no DefaultValue
		/// attribute, so it is always serialized.
		/// </summary>
		private string type = "System.String";
		private string category = "";
		private string description = "";
		private string defaultValue = "";
		/// <summary>
		/// Starts true to match DefaultValue(true), so a visible property writes no IsVisible
		/// attribute and reads back visible when the attribute is absent.
		/// </summary>
		private bool isVisible = true;

		public event EventHandler PropertyChanged;

		/// <summary>
		/// The null check lets setters run safely when nobody has subscribed.
		/// </summary>
		private void OnPropertyChanged()
		{
			if (PropertyChanged != null)
				PropertyChanged(this, EventArgs.Empty);
		}

		[XmlAttribute()]
		public string Name
		{
			get { return name; }
			// Name has no DefaultValue attribute, so even an empty name is written out.
			set { name = value; OnPropertyChanged(); }
		}

		[XmlAttribute()]
		[DefaultValue("")]
		public string FriendlyName
		{
			get { return friendlyName; }
			set { friendlyName = value; OnPropertyChanged(); }
		}

		[XmlAttribute()]
		public string Type
		{
			get { return type; }
			set { type = value; OnPropertyChanged(); }
		}

		[XmlAttribute()]
		[DefaultValue("")]
		public string Category
		{
			get { return category; }
			set { category = value; OnPropertyChanged(); }
		}

		[XmlAttribute()]
		[DefaultValue("")]
		public string Description
		{
			get { return description; }
			set { description = value; OnPropertyChanged(); }
		}

		[XmlAttribute()]
		[DefaultValue("")]
		public string DefaultValue
		{
			get { return defaultValue; }
			set { defaultValue = value; OnPropertyChanged(); }
		}

		[XmlAttribute()]
		[DefaultValue(true)]
		public bool IsVisible
		{
			get { return isVisible; }
			set { isVisible = value; OnPropertyChanged(); }
		}
	}
}
