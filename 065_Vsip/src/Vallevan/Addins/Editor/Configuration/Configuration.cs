namespace Vallevan.Addins.Editor.Configuration
{
	using System.Xml.Serialization;

	/// <summary>
	/// The metadata editor's configuration (configuration.xml beside the assembly): the property
	/// groups it offers.
	/// </summary>
	[XmlRoot(Namespace = "", IsNullable = false)]
	public class Configuration
	{
		private Group[] metadataField;

		[XmlElement("Metadata")]
		public Group[] Metadata
		{
			get { return this.metadataField; }
			set { this.metadataField = value; }
		}
	}

	/// <summary>
	/// A group of property groups for the objects of one kind; each item is one property group.
	/// </summary>
	public class Group
	{
		private string nameField = "";
		private string applyToField = "";
		private Item[] itemField = new Item[0];

		[XmlAttribute()]
		public string Name
		{
			get { return this.nameField; }
			set { this.nameField = value; }
		}

		[XmlAttribute()]
		public string ApplyTo
		{
			get { return this.applyToField; }
			set { this.applyToField = value; }
		}

		[XmlElement("Item")]
		public Item[] Item
		{
			get { return this.itemField; }
			set { this.itemField = value; }
		}
	}
}
