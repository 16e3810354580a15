/*
 * Wraps a selected object's metadata so that a property grid can show and edit it. The constructor
 * builds a property definition and store, hands both to a PropertyManager, and then loads starting
 * values from XML. Every ICustomTypeDescriptor and IPropertyBag call is passed on to that manager.
 * Before a property changes, the manager raises AboutPropertyValueChange. The handler writes the
 * new value into the ObjectMetadata and calls Save, and if saving fails it puts the old value back
 * and cancels the change. Save sends serialized XML either straight to the selected object or,
 * when an owner is set, into the parent's metadata.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.IO;
using System.Drawing.Design;
using System.Diagnostics;
using Vallevan.AddIns.Definition.Objects;
using Vallevan.AddIns.Definition;
using Jalnora.Common.Properties;
using Jalnora.Common.Xml;
using Interop.Vallevan;

namespace Vallevan.ToolWindows
{
	/// <summary>
	/// Encapsulates the object selected in the main window
	/// </summary>
	public class MetadataObject :  ICustomTypeDescriptor, IPropertyBag

	{

		public PropertiesDefinition Definition
		{
			get { return propertiesDefinition; }
		}

		private  PropertyManager m_manager;
		private  PropertyStore m_propertyStore;
		private PropertiesDefinition        propertiesDefinition;
		/// <summary>
		/// May be null when the definition has no object metadata, and then
		/// InitializeObject(ObjectMetadata) does nothing.
		/// </summary>
		private ObjectMetadata metadataObject;
		private string m_Type;
		private string m_Where;
		/// <summary>
		/// Read by Save only in the owner case, where it decides whether the whole parent is
		/// written back on each change.
		/// </summary>
		private bool saveOnSet = false;
		private XmlDocument m_MetadataDocument;
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="name"></param>
		/// <param name="addinsInProject"></param>
		/// <param name="customProps"></param>
		/// <param name="currentXml"></param>
		public MetadataObject(string name, string addinsInProject, AddInDefinition customProps,string currentXml,string type,string where)
		{
			this.m_propertyStore = new PropertyStore();
			m_Type = type;
			m_Where = where;
			propertiesDefinition = new PropertiesDefinition(name,addinsInProject,customProps,type,where);
			this.metadataObject = propertiesDefinition.ObjectMetadata;			
			if (metadataObject !=null)
			{
				propertiesDefinition.MetadataToDefinition(metadataObject);
			}
			
			// The manager reads and writes values in the same store created above, so
			// GetPropertyValue and SetPropertyValue see one shared set of values.
			this.m_manager = new PropertyManager(this.propertiesDefinition, this.m_propertyStore);
		
			// Starting values are loaded before the two handlers are attached, so setting them
			// here raises no AboutPropertyValueChange and triggers no Save.
			InitializeObject(currentXml);	
			this.m_manager.OnValueChanged += new PropertyValueChangedHandler(m_manager_OnValueChanged);
			this.m_manager.AboutPropertyValueChange += new AboutPropertyValueChangeHandler(m_manager_AboutPropertyValueChange);
		}
		
		
		/// <summary>
		/// save changes on set property
		/// </summary>
		public bool SaveOnSet
		{
			get{return saveOnSet;}
			set{saveOnSet = value;}
		}
		
		/// <summary>
		/// main metadata object
		/// </summary>
		public ObjectMetadata ObjectMetadata
		{
			get{return metadataObject;}
		}

		public void UpdateObjectMetadata()
		{
		}

		public static MemoryStream ToMemoryStream(string source)
		{
			byte[] data = ToByteArray(source);
			if(data == null)
				return null;
			// The stream is not writable, and its buffer is publicly visible, so GetBuffer works
			// on it.
			return new MemoryStream(data, 0, data.Length, false, true);
		}

		public static byte[] ToByteArray(string source)
		{
			if(source == null)return null;
			UTF8Encoding en = new UTF8Encoding();			
			return en.GetBytes(source);
		}

		public static string ToString(MemoryStream partInfo)
		{
			if(partInfo == null)
				return null;
			return ToString(partInfo.ToArray());
		}

		public void InitializeObject(string xml)
		{
						
			XmlSerializer serializer = new XmlSerializer(typeof(ObjectMetadata));			
			
			try
			{
				// Whitespace-only XML loads nothing. Null XML throws on Trim, and the catch below
				// only traces the failure.
				if (xml.Trim().Length > 0)
				{
					System.IO.StringReader sReader = new System.IO.StringReader(xml);
					XmlTextReader reader = new XmlTextReader(sReader);
					// With no resolver, external resources that the XML refers to are not fetched
					// while it is read.
					reader.XmlResolver = null;
					ObjectMetadata metadata = serializer.Deserialize(reader) as ObjectMetadata;
					sReader.Close();
					InitializeObject(metadata);
				}
			}
			catch(Exception ex)
			{
				Trace.WriteLine("Unable to deserialize" + xml );
				Trace.WriteLine(ex.Message);
			}
		}

		public void InitializeObject(ObjectMetadata metadata)
		{
						
			
			
			// Nothing is merged unless both the incoming and the existing metadata are present and
			// the existing object has a property list.
			if ( metadata != null && metadataObject!=null && metadataObject.Properties!=null)
			{
				metadataObject.Version = metadata.Version;

				metadataObject.SetProperties(metadata);
				for(int i=0;i<metadataObject.Properties.Count;i++)
				{
					PropertyInstance current = metadataObject.Properties[i] as PropertyInstance;
					object currentvalue = GetPropertyValue(current.Name);
					// A value is pushed only when the manager already holds a value for the name
					// and the stored text is non-empty and differs from that value's string form.
					if (currentvalue !=null && current.Value!= currentvalue.ToString() && current.Value!=null && current.Value.Length>0)
					{
					    // The target type comes from the manager's current value. For example, if
					    // it holds the int 5 and the stored text is "7", the invariant-culture
					    // converter yields the int 7, which is then set.
					    Type propertytype = currentvalue.GetType();
						string val = current.Value;
						object finalVal = val;
						if (!propertytype.Equals(typeof(string))) 
						{
							System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(propertytype);
							if (val != null && val.Length> 0 && converter.CanConvertFrom(typeof(string)) )
							{
								finalVal = converter.ConvertFrom(null,System.Globalization.CultureInfo.InvariantCulture, val);
							}
						}
							
						
						SetPropertyValue(current.Name,finalVal);
						
					}
				}			


				// Related objects are added after the properties, and nothing is cleared
				// beforehand.
				for(int i=0;i<metadata.RelatedObjects.Count;i++)
				{
					metadataObject.RelatedObjects.Add(metadata.RelatedObjects[i]);
				}
			}

		}

		public static string MemoryToString(MemoryStream partInfo)
		{
			if(partInfo == null)
				return null;
			return ToString(partInfo.ToArray());
		}

		/// <summary>
		/// Decodes as UTF-16 while ToByteArray encodes as UTF-8, so the two are not a round trip.
		/// </summary>
		public static string ToString(byte[] buffer)
		{
			if(buffer == null)
				return null;
			return System.Text.Encoding.Unicode.GetString(buffer);
		}

		#region ICustomTypeDescriptor & IPropertyBag Members

		/// <summary>
		/// Gives subclasses the raw store, which bypasses the manager and its change events.
		/// </summary>
		protected IPropertyBag InternalBag
		{
			get { return m_propertyStore; }
		}

		private void m_manager_OnValueChanged(object sender, PropertyValueChangedArgs e)
		{
		}

		public object GetPropertyValue(string propName)
		{
			return m_manager.GetPropertyValue(propName);
		}

		public void SetPropertyValue(string propName, object value)
		{
			
			
			this.m_manager.SetPropertyValue(propName, value);
			
		}

		public bool IsPropertyDefault(string propName)
		{
			return this.m_manager.IsPropertyDefault(propName);
		}

		public void ResetProperty(string propName)
		{
			this.m_manager.ResetProperty(propName);
		}

		public void Reset()
		{
			// Goes straight to the store, not through the manager.
			m_propertyStore.Reset();
		}

		public TypeConverter GetConverter()
		{
			return this.m_manager.GetConverter();
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return this.m_manager.GetEvents(attributes);
		}

		public EventDescriptorCollection GetEvents()
		{
			return this.m_manager.GetEvents();
		}

		public string GetComponentName()
		{
			return this.m_manager.GetComponentName();
		}

		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			// Mono's property grid gives the owner back as its selected object, which the designer
			// link reads as this object; the manager's descriptors ignore the owner they are given.
			return this;
		}

		public AttributeCollection GetAttributes()
		{
			return this.m_manager.GetAttributes();
		}

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			return this.m_manager.GetProperties(attributes);
		}

		public PropertyDescriptorCollection GetProperties()
		{
			return this.m_manager.GetProperties();
		}

		public object GetEditor(Type editorBaseType)
		{
			return this.m_manager.GetEditor(editorBaseType);
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			return this.m_manager.GetDefaultProperty();
		}

		public EventDescriptor GetDefaultEvent()
		{
			return this.m_manager.GetDefaultEvent();
		}

		public string GetClassName()
		{
			return this.m_manager.GetClassName();
		}
		
		public ObjectClass GetClass(string cls)
		{
			// The parse ignores case, and a name that is not in ObjectClass throws
			// ArgumentException.
			return (ObjectClass)Enum.Parse(typeof(ObjectClass),cls,true);
		}
		#endregion

		/// <summary>
		/// XPath 1.0 string literals have no escape character, so one quote kind is chosen that is
		/// absent from the value. If the value holds both kinds, it is split with concat. For
		/// example, a value holding ' and " such as a'b"c becomes concat('a', "'", 'b"c').
		/// </summary>
		private static string XPathLiteral(string value)
		{
			if (value == null) value = "";
			if (value.IndexOf('\'') < 0) return "'" + value + "'";
			if (value.IndexOf('"') < 0) return "\"" + value + "\"";
			return "concat('" + value.Replace("'", "', \"'\", '") + "')";
		}

		public void SetProperties(string xml, string objname, string type)
		{
			m_MetadataDocument = new XmlDocument();
			m_MetadataDocument.XmlResolver = null;
			
			try
			{
				m_MetadataDocument.LoadXml(xml);
				// The object name is quoted safely by XPathLiteral. The class is compared as the
				// enum's integer value, and local-name() matches Object elements whatever their
				// namespace prefix.
				string selectText = string.Format("//Metadata[*[local-name()='Object']/Name = {0} and *[local-name()='Object']/Class = '{1}']/Addins/Addin/Properties",XPathLiteral(objname),(int)GetClass(type));			
				XmlNodeList properties = m_MetadataDocument.SelectNodes(selectText);			
				XmlDocumentHelper pHelper = new XmlDocumentHelper(null);
				foreach(XmlNode property in properties)
				{
					pHelper.CurrentNode = property;

					string pname="";
					string pvalue="";
					pHelper.ReadElementString("Name",ref pname);
					pHelper.ReadElementString("Value",ref  pvalue);
					// Values are set as raw strings through the manager, so each one raises
					// AboutPropertyValueChange and calls Save. Any exception ends the loop
					// silently, and properties set before it stay set.
					SetPropertyValue(pname,pvalue);
				}
			}
			catch(Exception)
			{
				
			}
		}
private ObjectMetadata m_ParentMetadata;
        public ObjectMetadata Parent
        {
            get { return m_ParentMetadata; }
            set { m_ParentMetadata = value; }
           
        }

        private ISupportMetadata m_selectedObject;
        public ISupportMetadata SelectedObject
        {
            get { return m_selectedObject; }
            set { m_selectedObject = value; }
         }
        private ISupportMetadata m_OwnerMetadata;
        public ISupportMetadata OwnerObject
        {
            get { return m_OwnerMetadata; }
            set { m_OwnerMetadata = value; }
        }

		private void m_manager_AboutPropertyValueChange(object sender, AboutPropertyValueChangeArgs e)
		{
			bool currentDefValue;
			// The current default flag is recorded first so that a failed save can restore the
			// property exactly as it was.
			metadataObject.GetPropertyValue(e.Name, out currentDefValue);
			// The new value is written as non-default before saving, so that Save serializes it.
			metadataObject.SetProperty(e.Name,e.NewValue,e.Category,false);
			if(!Save())
			{
				e.Cancel = true;
				metadataObject.SetProperty(e.Name,e.CurrentValue,e.Category,currentDefValue);
			}
		}

        public bool Save()
        {
           // Defaults are suppressed before every serialization, in both save paths below.
           metadataObject.SupressDefaults();
            
			string xml;
			// Without an owner, only this object's metadata is sent, as Specific. If the host
			// throws, false is returned so that the caller can roll back.
			if (m_OwnerMetadata == null && m_selectedObject!= null)
			{
				xml = metadataObject.Serialize();
				try
				{
					m_selectedObject.SetMetadata(xml,(int)SetMetadataType.Specific,0);					
				}
				catch
				{
                    return false;
				}
			}
			else if (m_OwnerMetadata !=null)
			{
				// With an owner, the parent metadata must have been set, because this object's
				// metadata is merged into it. When SaveOnSet is true, the selected object must be
				// set as well, since it then receives the whole parent as Complete.
				m_ParentMetadata.SetRelatedInfo(metadataObject);
				if (SaveOnSet)
				{
					xml = m_ParentMetadata.Serialize();
					try
					{
						m_selectedObject.SetMetadata(xml,(int)SetMetadataType.Complete,0);
					}
					catch
					{
						return false;
					}
				}
			}
			// Also reached when neither an owner nor a selected object is set, in which case
			// nothing is written anywhere.
			return true;
		}
    }
}
