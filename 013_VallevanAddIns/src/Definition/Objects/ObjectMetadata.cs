/*
 * Holds the property values and related objects recorded for one object, and converts them to and
 * from XML. Properties are matched by name: SetProperty updates or appends, and GetPropertyValue
 * reads. SetRelatedInfo merges a related object's properties into an existing entry of the same
 * class and name, or adds the object. Serialize removes every property marked as default, in this
 * object and in all related ones, before writing, so the removal persists on the instance.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using System.Xml;
using Jalnora.Common.Helpers.Generics;

namespace Vallevan.AddIns.Definition.Objects
{
	[Serializable()]
	public class ObjectMetadata
	{
		/// <summary>
		/// Written into Version by every Serialize call.
		/// </summary>
		public const int CURRENT_VERSION = 4000;

		private DklObjectKey _Key;
		private int _Version;
		/// <summary>
		/// Holds PropertyInstance items; SupressDefaults casts every entry to that type.
		/// </summary>
		private ArrayList _Properties = new ArrayList();
		private ArrayList _RelatedObjects = new ArrayList();
		
		
		[XmlNamespaceDeclarations()]
		public XmlSerializerNamespaces xmlns;

		public ObjectMetadata()
		{
		}

		[XmlAttribute()]
		public int Version
		{
			get
			{
				return _Version;
			}
			set
			{
				_Version = value;
			}
		}
		
		/// <summary>
		/// Serialized in the same namespace that Serialize binds to the gx prefix.
		/// </summary>
		[XmlElement(Namespace="www.elderen.com")]
		public DklObjectKey Object
		{
			get
			{
				return _Key;
			}
			set
			{
				_Key = value;
			}
		}

		#region Convert the part of an info array to a string.
		/// 
		/// <summary>
		/// Convert the part of an info array to a string.
		/// </summary>
		/// 
		public static string ToString(MemoryStream partInfo)
		{
			if (partInfo == null)
			{
				return null;
			}
			// ToArray copies only the bytes up to Length, leaving out unused buffer capacity.
			return ToString(partInfo.ToArray());
		}
		#endregion

		#region Convert the part of an info array to a string.
		/// 
		/// <summary>
		/// Convert the part of an info array to a string.
		/// </summary>
		/// 
		public static string ToString(byte[] buffer)
		{
			if (buffer == null)
			{
				return null;
			}
			// A default UTF8Encoding replaces invalid bytes instead of throwing. A leading
			// byte-order mark in the buffer would stay in the result as a character.
			UTF8Encoding utf8 = new UTF8Encoding();
			return utf8.GetString(buffer);
		}
		#endregion

		
		[XmlArray(ElementName="Properties")]
		[XmlArrayItem(ElementName="Property", Type=typeof(PropertyInstance))]
		public ArrayList Properties
		{
			get
			{
				return _Properties;
			}
		}
		
		[XmlArray(ElementName="RelatedInfo")]
		[XmlArrayItem(ElementName="Metadata", Type=typeof(ObjectMetadata))]
		public ArrayList RelatedObjects
		{
			get
			{
				return _RelatedObjects;
			}
		
		}

		public void SetRelatedInfo(ObjectMetadata metadata)
		{
			// A match needs an equal Class and a Name equal ignoring case. The first match takes
			// in the incoming properties and the incoming object is not stored; otherwise the
			// object is appended by reference.
			for (int i=0 ; i< _RelatedObjects.Count ; i++)
			{
				ObjectMetadata related = _RelatedObjects[i] as ObjectMetadata;
				if(related != null && related.Object != null && related.Object.Class == metadata.Object.Class
					&& string.Compare(related.Object.Name, metadata.Object.Name, true) == 0)
				{
					related.SetProperties(metadata);
					return;
				}
			}
			_RelatedObjects.Add(metadata);
		}

		public ObjectMetadata GetRelatedInfo(string name, ObjectClass? attribute)
		{
			// A null class returns null without searching; otherwise Class is compared with the
			// enum's integer value.
			if(attribute != null) 
			{
				for (int i=0 ; i< _RelatedObjects.Count ; i++)
				{
					ObjectMetadata related = _RelatedObjects[i] as ObjectMetadata;
					if (related != null && related.Object != null && related.Object.Class == (int) attribute 
						&& string.Compare(related.Object.Name, name, true) == 0)
					{
						return _RelatedObjects[i] as ObjectMetadata;
					}
				}       
			}
			return null;
		}

		public void SupressDefaults()
		{
			int count = this.Properties.Count;
			// Walks backward so that RemoveAt does not shift unvisited entries past the index.
			for (int i=count-1; i>=0;i--)
			{
				PropertyInstance p = (PropertyInstance) this.Properties[i];
				if(p.IsDefault)
				{
					this.Properties.RemoveAt(i);
				}
			}
			// Recursion removes defaults from related objects, and from their related objects,
			// too.
			for (int i=0;i<_RelatedObjects.Count;i++)
			{
				ObjectMetadata related = _RelatedObjects[i] as ObjectMetadata;
				related.SupressDefaults();
			}
		}

		/// <summary>
		/// Serialize metadata object to xml string
		/// </summary>
		public string Serialize()
		{
			// Version is overwritten before writing, so the output always carries CURRENT_VERSION.
			_Version = CURRENT_VERSION;
			XmlSerializer serializer = new XmlSerializer(typeof(ObjectMetadata));
			using (MemoryStream ms = new MemoryStream())
			{
				UTF8Encoding utf8 = new UTF8Encoding();
				// UTF8Encoding() emits no byte-order mark, so the stream holds only the XML bytes
				// that ToString decodes.
				XmlTextWriter xtw = new XmlTextWriter(ms,utf8);
				xmlns = new XmlSerializerNamespaces();
				xmlns.Add("gx", "www.elderen.com");
				this.SupressDefaults();
				serializer.Serialize(xtw, this);
				// The flush must come before the stream is read, or buffered output would be
				// missing from the string.
				xtw.Flush();
				string s = ObjectMetadata.ToString(ms);
				xtw.Close();
				return s;
			}
		}

		public static ObjectMetadata Deserialize(string metadata)
		{
			return XmlSerializer<ObjectMetadata>.DeserializeFromString(metadata);
		}

		/// <summary>
		/// Set metadata property
		/// </summary>
		/// <param name="name">Property name</param>
		/// <param name="value">Property value</param>
		/// <param name="category">Property category</param>
		/// <param name="isDefault">True if it's the value when no add-ins are applied</param>
		public void SetProperty(string name, object value, string category, bool isDefault)
		{
			#region Set value invariantly expected
			
			string strValue = value != null ? value.ToString() : null;
			// Values other than strings go through their TypeConverter's invariant form, so a
			// double 1.5 is stored as "1.5" whatever the current culture. Strings are kept as
			// given, and null stays null.
			if (value != null)
			{
                Type objectType = value.GetType();
                TypeConverter converter = TypeDescriptor.GetConverter(objectType);
                if (objectType != typeof(string) && converter != null && converter.CanConvertTo(typeof(string)))
                    strValue = converter.ConvertToInvariantString(value);

			}
			
			#endregion

			// Name matching is exact and case-sensitive. The first match is updated in place;
			// otherwise a new entry is appended.
			foreach (PropertyInstance p in Properties)
			{
				if (p.Name == name)
				{
					p.IsDefault = isDefault;
					p.Value = strValue;
					return;
				}
			}
			PropertyInstance p1 = new PropertyInstance();
			p1.IsDefault = isDefault;
			p1.Name = name;
			p1.Value = strValue;
			Properties.Add(p1);
		}

		/// <summary>
		/// Get the property value
		/// </summary>
		/// <param name="name">Property name</param>
		/// <param name="isDefault">True if it's the value when no add-ins are applied</param>
		/// <returns>Property value</returns>
		public object GetPropertyValue(string name, out bool isDefault)
		{
			// A missing name returns null with isDefault false.
			isDefault = false;
			foreach (PropertyInstance p in Properties)
			{
				if (p.Name == name)
				{
					isDefault = p.IsDefault;
					return p.Value;
				}

			}
			return null;
		}

		public object GetPropertyValue(string name)
		{
			foreach (PropertyInstance p in Properties)
			{
				if (p.Name == name)
				{
					return p.Value;
				}
			}
			return null;
		}

		public void SetProperties(ObjectMetadata metadata)
		{
			// Copies each entry's name, value and IsDefault flag through SetProperty, overwriting
			// properties of the same name here.
			foreach(PropertyInstance propertyValue in metadata.Properties)
			{
				SetProperty(propertyValue.Name, propertyValue.Value, "", propertyValue.IsDefault);
			}
		}
	}

	/// <summary>
	/// Identifies an object by name and an integer class; the builder fills the class with an
	/// ObjectClass value cast to int. Name and Class serialize as unqualified elements, and Id
	/// stays out of XML.
	/// </summary>
	[Serializable()]
	[XmlType(TypeName="Object")]
	public class DklObjectKey
	{
		[XmlElement(Namespace="", IsNullable=false)]
		public string Name;

		[XmlElement(Namespace="", IsNullable=false)]
		public int Class;

		[XmlIgnoreAttribute()]
		public int Id;

		[XmlNamespaceDeclarations()]
		public XmlSerializerNamespaces xmlns;
		

		public DklObjectKey()
		{
		}

		public DklObjectKey(string name, int cls)
		{
			Name = name;
			Class = cls;
		}

		public DklObjectKey(string name, int cls, int id) : this(name, cls)
		{
			Id = id;
		}
	}
}
