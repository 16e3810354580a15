/*
 * Supports property-grid editing of metadata objects: the type converters turn attribute, level,
 * framework-object and business-framework references into strings and back. DesignerUtil finds the
 * edited instance's context by reflection. It first scans the values of the instance's Hashtable
 * property, but only when the instance also exposes a property typed like a PropertyBag's
 * Properties collection. Otherwise it uses the first public property whose declared type matches
 * exactly. The attribute converter resolves names against a Level, or else the FrameworkObject's
 * root level; the level converter lists the FrameworkObject's metadata levels. The file also holds
 * a case-insensitive FrameworkObject sorter, a string-valued property table, and client-side event
 * and parameter records.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing.Design;
using Jalnora.Helper;

namespace Vallevan.Metadata
{
	namespace Designers{
		/// <summary>
		/// Holds only static reflection helpers; the private constructor keeps it from being
		/// instantiated.
		/// </summary>
		public class DesignerUtil{
			private DesignerUtil(){}
			
			/// <summary>
			/// Returns the first value in the instance's Hashtable whose runtime type equals
			/// propertyType exactly, so subclasses do not match. If there is none, it returns the
			/// getter result of the first public property declared with exactly that type. It
			/// returns null when neither search finds anything.
			/// </summary>
			private static Object	GetObjectProperty(Object contextInstance, Type propertyType)
			{
				Object	propObject = null;
		
				//First Look in Property Bag
				PropertyInfo propertyBagPI = GetPropertyBag(contextInstance);
				PropertyInfo propertyHashPI = GetPropertyHash(contextInstance);
				if((propertyHashPI != null) && (propertyBagPI != null)){
					// Hashtable enumeration order is unspecified, so when two stored values share
					// the requested type, either may be returned.
					Hashtable propertyHash = (Hashtable)propertyHashPI.GetGetMethod().Invoke(contextInstance, new object[0]);
					foreach(Object hashObject in propertyHash.Values){
						if(hashObject.GetType().Equals(propertyType)){
							return hashObject;
						}
					}
				}
				
				//If not found, look for Property
				PropertyInfo fwkObjPI = null;
				// The first property of the requested type in reflection order wins; later
				// properties of the same type are never read.
				foreach(PropertyInfo p in contextInstance.GetType().GetProperties())
				{
					if(p.PropertyType.Equals(propertyType)){
						fwkObjPI = p;
						break;
					}
				}
				if(fwkObjPI != null){
					propObject = fwkObjPI.GetGetMethod().Invoke(contextInstance, new object[0]);
				}
				return propObject;
			}
			
			/// <summary>
			/// Stores propObject in the instance's Hashtable under the name of the first
			/// PropertySpec whose TypeName is assembly-qualified as BusinessFramework. It then
			/// hands the table back through the property setter. Nothing happens when the instance
			/// lacks the bag or the hash property.
			/// </summary>
			private static void	SetObjectProperty(Object contextInstance, Type propertyType, Object propObject)
			{				
				//Look in Property Bag
				PropertyInfo propertyBagPI = GetPropertyBag(contextInstance);
				PropertyInfo propertyHashPI = GetPropertyHash(contextInstance);
				if((propertyHashPI != null) && (propertyBagPI != null)){
					PropertySpec keyProperty = null;
					foreach(PropertySpec ps in (IList)propertyBagPI.GetGetMethod().Invoke(contextInstance, new object[0])){
						// The trailing comma limits matches to the assembly-qualified name of
						// exactly this type, so a name such as
						// "Vallevan.Metadata.BusinessFrameworkX, ..." is not taken.
						if(ps.TypeName.StartsWith("Vallevan.Metadata.BusinessFramework,")){
							keyProperty = ps;
							break;
						}
					}
					Hashtable propertyHash = (Hashtable)propertyHashPI.GetGetMethod().Invoke(contextInstance, new object[0]);
					propertyHash[keyProperty.Name] = propObject;
					MethodInfo	propHashSet = propertyHashPI.GetSetMethod();
					// Reassigning the same table through the setter lets the owning object run its
					// setter logic; mutating the table alone would not call it.
					propHashSet.Invoke(contextInstance, new object[]{propertyHash});
				}
			}
			
			/// <summary>
			/// Identifies the bag property by comparing each property's declared type with the
			/// runtime type of a fresh PropertyBag's Properties collection. Returns the first
			/// match, or null.
			/// </summary>
			private static PropertyInfo GetPropertyBag(Object contextInstance)
			{
				PropertyInfo propertyBagPI = null;
				foreach(PropertyInfo p in contextInstance.GetType().GetProperties())
				{
					PropertyBag ps  =new PropertyBag();
					if(p.PropertyType.Equals(ps.Properties.GetType())){
						propertyBagPI = p;
						break;
					}
				}
				return propertyBagPI;
			}
			
			/// <summary>
			/// Only a property declared exactly as Hashtable matches; one declared as a subclass
			/// such as CustomPropertiesDictionary is skipped.
			/// </summary>
			private static PropertyInfo GetPropertyHash(Object contextInstance)
			{
				PropertyInfo propertyHashPI = null;
				foreach(PropertyInfo p in contextInstance.GetType().GetProperties())
				{
					if(p.PropertyType.Equals(typeof(Hashtable))){
						propertyHashPI = p;
						break;
					}
				}
				return propertyHashPI;
			}
			
			
			internal static FrameworkObject	GetFrameworkObject(Object contextInstance)
			{
				return (FrameworkObject)GetObjectProperty(contextInstance, typeof(FrameworkObject));
			}
			/// <summary>
			/// Has no effect on instances that lack the bag and hash properties, as
			/// SetObjectProperty returns without writing.
			/// </summary>
			internal static void	SetBusinessFramework(Object contextInstance, BusinessFramework propObj)
			{
				SetObjectProperty(contextInstance, typeof(BusinessFramework), propObj);
			}
			
			internal static Level	GetLevel(Object contextInstance)
			{
				return (Level)DesignerUtil.GetObjectProperty(contextInstance, typeof(Level));
        	}

		}
		
		/// <summary>
		/// Edits an AttributeItem reference as its name and offers the attribute names of the
		/// context level as a drop-down. Because the list is not exclusive, a typed name may match
		/// nothing; ConvertFrom then yields null.
		/// </summary>
		internal class AttributeTypeConverter : TypeConverter{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context){
				return true;
			}
			
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context){
				return false;
			}
			
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context){
				//Try to get Attribute root lvl
				Level lvl = DesignerUtil.GetLevel(context.Instance);
				if(lvl == null){
					//Evt. look for Framework Type = Root lvl
					FrameworkObject FWObj = DesignerUtil.GetFrameworkObject(context.Instance);
					if(FWObj != null){
						lvl = FWObj.RootLevel;
					}
				}
				if(lvl != null){
					ArrayList tmpAL = new ArrayList();
					foreach(AttributeItem att in lvl.AttributeItems){
						tmpAL.Add(att.Name);
					}
					// The names are copied into a string array in the level's attribute order, so
					// the drop-down follows the schema order.
					string[] tmp = new string[tmpAL.Count];
					tmpAL.CopyTo(tmp);
					return new TypeConverter.StandardValuesCollection(tmp);
				}
				// When no level can be reached, the drop-down is empty rather than null.
				return new TypeConverter.StandardValuesCollection(new string[0]);
			}
			
			public override bool CanConvertFrom(ITypeDescriptorContext context, Type destType){
				// Despite its name, destType here is the source type; only strings are accepted
				// besides what the base allows.
				if(destType == typeof(string))
					return true;
				return base.CanConvertFrom(context, destType);
			}
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destType){
				// InstanceDescriptor is reported as supported, but ConvertTo answers it with null.
				if(destType == typeof(InstanceDescriptor) || 
					destType == typeof(string))
					return true;
				return base.CanConvertTo(context, destType);
			}

			public override Object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value){
				if(value is string){
					//Try to get Attribute root lvl
					Level lvl = DesignerUtil.GetLevel(context.Instance);
					if(lvl == null){
						//Evt. look for Framework Type = Root lvl
						FrameworkObject FWObj = DesignerUtil.GetFrameworkObject(context.Instance);
						if(FWObj != null){
							lvl = FWObj.RootLevel;
						}
					}
					if(lvl != null){
						foreach(AttributeItem att in lvl.AttributeItems){
							// The match is case-sensitive and the first match wins, so with
							// attributes "Code" and "code", the input "code" returns the second.
							if(att.Name == (string)value){
								return att;
							}
						}
					}
					//Impossible de résoudre la référence
					return null;
				}
				return base.ConvertFrom(context, culture, value);
			}

			public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destType){
				if(destType == typeof(InstanceDescriptor))
					return null;//Incompatible with readonly properties (ReadOnlyAttribute)
				if(destType == typeof(string)){
					// A value still held as a string is shown unchanged, so text that never
					// resolved to an attribute still displays.
					if(value is string){
						return (string)value;
					}
					else if(value != null){
						// A null value falls through to the base converter; any other non-string
						// value is cast to AttributeItem.
						return ((AttributeItem)value).Name;
					}
				}
				return base.ConvertTo(context, culture, value, destType);
			}
		}
		
		/// <summary>
		/// Represents a BusinessFramework by its assembly file path. Parsing a path loads that
		/// assembly from its folder and wraps it; display shows the framework's assembly path.
		/// </summary>
		internal class BusinessFrameworkTypeConverter : TypeConverter{
			public override bool CanConvertFrom(ITypeDescriptorContext context, Type destType){
				if(destType == typeof(string))
					return true;
				return base.CanConvertFrom(context, destType);
			}
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destType){
				if(destType == typeof(InstanceDescriptor) || 
					destType == typeof(string))
					return true;
				return base.CanConvertTo(context, destType);
			}

			public override Object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value){
				if(value is string){
					// FileInfo resolves a relative path against the current directory. For
					// example, "C:\fw\Sales.dll" gives assembly name "Sales" and folder "C:\fw"
					// below.
					FileInfo fiBaseFile = new FileInfo((string)value);
					BusinessFramework tmp = null;
					try{
                        // The assembly is loaded by file name without extension from the file's
                        // directory, and the full path is kept as the framework's path.
                        tmp = new BusinessFramework(ReflectionAssemblyHelper.LoadLocalAssembly(Path.GetFileNameWithoutExtension(fiBaseFile.FullName), Path.GetDirectoryName(fiBaseFile.FullName)),
                                    true, fiBaseFile.FullName);
					}
					catch(Exception ex){
						throw ex;
					}
					return tmp;
				}
				return base.ConvertFrom(context, culture, value);
			}

			public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destType){
				if(destType == typeof(InstanceDescriptor))
					return null;//Incompatible with readonly properties (ReadOnlyAttribute)
				if(destType == typeof(string)){
					// A null value is not just displayed: the current framework is written into
					// the edited instance first, and then its path is returned.
					if(value == null){//Cas d'une construction vide
						DesignerUtil.SetBusinessFramework(context.Instance, BusinessFramework.CurrentBusinessFramework);
						return BusinessFramework.CurrentBusinessFramework.FrameworkAssemblyPath;
					}
					else{
						return ((BusinessFramework)value).FrameworkAssemblyPath;
					}
				}
				return base.ConvertTo(context, culture, value, destType);
			}
		}
		
		/// <summary>
		/// Resolves object names against the current business framework, not against the edited
		/// instance. Display uses ObjectName.
		/// </summary>
		internal class FrameworkObjectTypeConverter : TypeConverter{
			public override bool CanConvertFrom(ITypeDescriptorContext context, Type destType){
				if(destType == typeof(string))
					return true;
				return base.CanConvertFrom(context, destType);
			}
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destType){
				if(destType == typeof(InstanceDescriptor) || 
					destType == typeof(string))
					return true;
				return base.CanConvertTo(context, destType);
			}

			public override Object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value){
				if(value is string){
					// Whatever FindFrameworkObjectByName returns, including a missing result,
					// becomes the property value.
					return BusinessFramework.CurrentBusinessFramework.FindFrameworkObjectByName((string)value);
				}
				return base.ConvertFrom(context, culture, value);
			}

			public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destType){
				if(destType == typeof(InstanceDescriptor))
					return null;//Incompatible with readonly properties (ReadOnlyAttribute)
				if(destType == typeof(string)){
					// A null value falls to the base converter.
					if(value != null){
						return ((FrameworkObject)value).ObjectName;
					}
				}
				return base.ConvertTo(context, culture, value, destType);
			}
		}
		
		/// <summary>
		/// Edits a Level reference by name and offers every level of the context FrameworkObject's
		/// metadata. Non-matching names convert to null.
		/// </summary>
		internal class LevelTypeConverter : TypeConverter{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context){
				return true;
			}
			
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context){
				return false;
			}
			
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context){
				FrameworkObject FWObj = DesignerUtil.GetFrameworkObject(context.Instance);
				if(FWObj != null){
					// The array is sized from Levels.Count and filled in list order, root first.
					string[] tmp = new string[FWObj.Metadata.Levels.Count];
					int counter = 0;
					foreach(Level lvl in FWObj.Metadata.Levels){
						tmp[counter++] = lvl.Name;
					}
					return new TypeConverter.StandardValuesCollection(tmp);
				}
				return new TypeConverter.StandardValuesCollection(new string[0]);
			}
			
			public override bool CanConvertFrom(ITypeDescriptorContext context, Type destType){
				if(destType == typeof(string))
					return true;
				return base.CanConvertFrom(context, destType);
			}
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destType){
				if(destType == typeof(InstanceDescriptor) || 
					destType == typeof(string))
					return true;
				return base.CanConvertTo(context, destType);
			}

			public override Object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value){
				if(value is string){
					//Look for Framework Type = Root lvl
					FrameworkObject FWObj = DesignerUtil.GetFrameworkObject(context.Instance);
					if(FWObj != null){
						foreach(Level lvl in FWObj.Metadata.Levels){
							// The comparison is case-sensitive; the first level with that exact
							// name is returned.
							if(lvl.Name == (string)value){
								return lvl;
							}
						}
					}
					//Impossible de résoudre la référence
					return null;
				}
				return base.ConvertFrom(context, culture, value);
			}

			public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destType){
				if(destType == typeof(InstanceDescriptor))
					return null;//Incompatible with readonly properties (ReadOnlyAttribute)
				if(destType == typeof(string)){
					if(value is string){
						return (string)value;
					}
					else if(value != null){
						return ((Level)value).Name;
					}
				}
				return base.ConvertTo(context, culture, value, destType);
			}
		}
	}
	
	/// <summary>
	/// Orders FrameworkObjects by ObjectName without regard to case; any other argument type throws
	/// InvalidCastException.
	/// </summary>
	public class FrameworkObjectSorter : IComparer
	{
		public FrameworkObjectSorter()
		{
		}

		public int Compare(Object x, Object y)
		{
			// CaseInsensitiveComparer built with no arguments uses the current thread culture, so
			// the ordering can differ between cultures.
			return ((new CaseInsensitiveComparer()).Compare(((FrameworkObject)x).ObjectName, ((FrameworkObject)y).ObjectName));
		}
	}
	
	/// <summary>
	/// A Hashtable whose lookup helper treats missing keys and null values alike, returning null
	/// for both.
	/// </summary>
	[Serializable]
	public class CustomPropertiesDictionary : Hashtable
	{
		public string GetCustomPropertyByName(string name)
		{
			if (this[name] != null)
			{
				// A stored value that is not a string throws InvalidCastException here.
				return (string)this[name];
			}
			return null;
		}
	}

	/// <summary>
	/// Describes a client-side event tied to an attribute, with separate ordered lists of input and
	/// output parameters. The constructor copies the attribute's framework object and level, but
	/// these can be replaced afterwards.
	/// </summary>
	[ Serializable ]
	public class ClientSideEvent
	{
		private string				m_Name;
		private FrameworkObject		m_FrameworkObject;
		private AttributeItem		m_AttributeItem;
		private Level				m_Level;
		/// <summary>
		/// Gives an empty name and no attribute, which leaves FrameworkObject and Level null.
		/// </summary>
		public ClientSideEvent():this("", null){}
		/// <summary>
		/// The lists are created once and have no setters, so callers edit their contents through
		/// the getters.
		/// </summary>
		private List<ClientSideParameter> m_InputParameters = new List<ClientSideParameter>();
		private List<ClientSideParameter> m_OutputParameters = new List<ClientSideParameter>();
		
		public ClientSideEvent(string name, AttributeItem attributeItem)
		{
			m_Name = name;
			m_AttributeItem = attributeItem;
			if(attributeItem != null){
				m_FrameworkObject = attributeItem.FrameworkObject;
				m_Level = attributeItem.Level;
			}
		}
		public string Name
		{
			get{return m_Name;}
			set{m_Name = value;}
		}
		public FrameworkObject FrameworkObject
		{
			get{return m_FrameworkObject;}
			set{m_FrameworkObject = value;}
		}
		public AttributeItem AttributeItem
		{
			get{return m_AttributeItem;}
			set{m_AttributeItem = value;}
		}
		public Level	Level
		{
			get{return m_Level;}
			set{m_Level = value;}
		}
		public List<ClientSideParameter>	InputParameters
		{
			get{ return m_InputParameters;}
		}
		public List<ClientSideParameter>	OutputParameters
		{
			get{ return m_OutputParameters;}
		}
		/// <summary>
		/// Only Attribute-type parameters are checked, and names are compared after ToUpper, so
		/// "code" finds "Code". The first match wins.
		/// </summary>
		public AttributeItem	FindAttributeInputByName(string name)
		{
			foreach(ClientSideParameter pj in this.InputParameters)
			{
				if(pj.ParameterType == ClientSideParameterType.Attribute)
				{
					if(pj.AttributeItem.Name.ToUpper() == name.ToUpper())
					{
						return pj.AttributeItem;
					}
				}
			}
			return null;
		}
		public AttributeItem	FindAttributeOutputByName(string name)
		{
			foreach(ClientSideParameter pj in this.OutputParameters)
			{
				if(pj.ParameterType == ClientSideParameterType.Attribute)
				{
					if(pj.AttributeItem.Name.ToUpper() == name.ToUpper())
					{
						return pj.AttributeItem;
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Parses "inputs;outputs;name", where inputs and outputs are comma-separated attribute
		/// names. For example, "A,B;C;onChange" gives inputs A and B, output C and name onChange.
		/// Fewer than three parts return null, and parts after the third are ignored.
		/// </summary>
		public static ClientSideEvent LoadClientSideEvent(string ClientSideEventString, FrameworkObject FrameworkObject, AttributeItem attEvent, Level lvl)
		{
			string[] parts = ClientSideEventString.Split(';');
			if(parts.Length > 2)
			{
				string[] inputAtts = parts[0].Split(',');
				string[] outputAtts = parts[1].Split(',');
				string name = parts[2];
				ClientSideEvent tmp = new ClientSideEvent(name, attEvent);
                // This overrides the level copied from attEvent by the constructor, even when lvl
                // is null.
                tmp.Level = lvl;
				//Input parameters
				foreach(string InputAtt in inputAtts)
				{
					// Names that the FrameworkObject cannot resolve, including the single empty
					// entry an empty segment splits into, are skipped without error.
					AttributeItem tmpAttItem = FrameworkObject.FindAttributeByName(InputAtt);
					if(tmpAttItem != null)
					{
						ClientSideParameter ClientSideParameter = new ClientSideParameter(ClientSideParameterType.Attribute, "", tmpAttItem);
						tmp.InputParameters.Add(ClientSideParameter);
					}
				}
				//Output Parameters
				foreach(string OutputAtt in outputAtts)
				{
					AttributeItem tmpAttItem = FrameworkObject.FindAttributeByName(OutputAtt);
					if(tmpAttItem != null)
					{
						ClientSideParameter ClientSideParameter = new ClientSideParameter(ClientSideParameterType.Attribute, "", tmpAttItem);
						tmp.OutputParameters.Add(ClientSideParameter);
					}
				}
				return tmp;
			}
			return null;
		}
	}

	/// <summary>
	/// A parameter's kind is fixed at construction because ParameterType has no setter; the value
	/// and attribute can change later.
	/// </summary>
	[Serializable]
	public class ClientSideParameter
	{
		private ClientSideParameterType	m_ParameterType;
		private string			m_ParameterValue;
		private AttributeItem	m_AttributeItem;
		/// <summary>
		/// Defaults to an Attribute-type parameter with an empty value and no attribute.
		/// </summary>
		public ClientSideParameter():this(ClientSideParameterType.Attribute, ""){}
		
		public ClientSideParameter(ClientSideParameterType parameterType, string parameterValue)
		{
			m_ParameterType = parameterType;
			m_ParameterValue = parameterValue;
		}
		public ClientSideParameter(ClientSideParameterType parameterType, string parameterValue, AttributeItem att):this(parameterType, parameterValue)
		{
			m_AttributeItem = att;
		}
		public ClientSideParameterType	ParameterType
		{
			get{return this.m_ParameterType;}
		}
		public string	ParameterValue
		{
			get{return this.m_ParameterValue;}
			set{this.m_ParameterValue = value;}
		}
		public AttributeItem	AttributeItem
		{
			get{return m_AttributeItem;}
			set{m_AttributeItem = value;}
		}
	}
}
