/*
 * Describes one business object of a framework, either a business component or a data provider:
 * the names of its dataset, XSD file, data adapter and adapter interface, and the namespaces these
 * live in. The Obj* element names are used when the object is written to XML. BusinessFramework
 * and Metadata are attached after construction. Load must then run before the adapter method and
 * property lists are available, because it fills them by reflecting over types that the framework
 * resolves. Most other members either delegate to the attached Metadata or read string settings
 * from its custom property table. They turn those settings into flags, image names, or related
 * objects found by name in the framework.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Data;
using Vallevan.Metadata.Designers;
using Vallevan.Metadata.SerializedInfo;
using Vallevan.Metadata.Filters;
using System.Collections.Generic;

namespace Vallevan.Metadata
{
	/// <summary>
	/// The TypeConverter and Editor attributes connect the class to System.ComponentModel property
	/// grids and design-time editors.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(FrameworkObjectTypeConverter))]
	[Editor(typeof(FrameworkObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public class FrameworkObject
	{
		/// <summary>
		/// XmlSerializer needs a public parameterless constructor; every field keeps its
		/// initializer until properties are assigned.
		/// </summary>
		public FrameworkObject()
		{			
		}

		/// <summary>
		/// Copies another entry of framework.ObjectCollection, including its reflected arrays,
		/// which are shared rather than rebuilt. The first pass prefers an entry whose DataSetName
		/// and XsdFileName both equal dataSetName, and returns on the first such hit.
		/// </summary>
		public FrameworkObject(BusinessFramework framework, string dataSetName)
		{
			foreach (FrameworkObject frameworkObj in framework.ObjectCollection)
			{
				if (frameworkObj.DataSetName == dataSetName && frameworkObj.XsdFileName == dataSetName)
				{
					this.framework = frameworkObj.BusinessFramework;
					this.metadata = frameworkObj.Metadata;
					this.objectName = frameworkObj.ObjectName;
					this.objectDescription = frameworkObj.ObjectDescription;
					this.dataSetName = frameworkObj.DataSetName;
					this.xsdFileName = frameworkObj.XsdFileName;
					this.dataAdapterName = frameworkObj.DataAdapterName;
					this.dataAdapterInterfaceName = frameworkObj.DataAdapterInterfaceName;
					this.nameSpaceString = frameworkObj.NameSpaceString;
					this.nameSpaceDataSet = frameworkObj.NameSpaceDataSet;
					this.targetNamespace = frameworkObj.TargetNamespace;
					this.objectTypeString = frameworkObj.ObjectTypeString;
					this.dataAdapterMethodInfoString = frameworkObj.dataAdapterMethodInfoString;
					this.dataAdapterPropertyInfoString = frameworkObj.dataAdapterPropertyInfoString;
					this.iDataAdapterMethodInfoString = frameworkObj.iDataAdapterMethodInfoString;
					this.iDataAdapterPropertyInfoString = frameworkObj.iDataAdapterPropertyInfoString;
					this.m_ErrorMessage = frameworkObj.ErrorMessage;
					this.m_HasError = frameworkObj.HasError;
					this.m_IsUsedInLookup = frameworkObj.IsUsedInLookup;
                    this.m_IsUsedInParameterValueList = frameworkObj.IsUsedInParameterValueList;
					this.m_IsDataProviderForForeignKeys = frameworkObj.IsDataProviderForForeignKeys;
					this.m_IsUsedAsTree = frameworkObj.IsUsedAsTree;
					return;
				}
			}
			// Fallback pass: takes the first entry whose DataSetName alone matches. If neither
			// pass matches, every field keeps its default, so the object has no framework and no
			// names.
			foreach (FrameworkObject frameworkObj in framework.ObjectCollection)
			{
				if (frameworkObj.DataSetName == dataSetName)
				{
					this.framework = frameworkObj.BusinessFramework;
					this.metadata = frameworkObj.Metadata;
					this.objectName = frameworkObj.ObjectName;
					this.objectDescription = frameworkObj.ObjectDescription;
					this.dataSetName = frameworkObj.DataSetName;
					this.xsdFileName = frameworkObj.XsdFileName;
					this.dataAdapterName = frameworkObj.DataAdapterName;
					this.dataAdapterInterfaceName = frameworkObj.DataAdapterInterfaceName;
					this.nameSpaceString = frameworkObj.NameSpaceString;
					this.nameSpaceDataSet = frameworkObj.NameSpaceDataSet;
					this.targetNamespace = frameworkObj.TargetNamespace;
					this.objectTypeString = frameworkObj.ObjectTypeString;					
					this.dataAdapterMethodInfoString = frameworkObj.dataAdapterMethodInfoString;
					this.dataAdapterPropertyInfoString = frameworkObj.dataAdapterPropertyInfoString;
					this.iDataAdapterMethodInfoString = frameworkObj.iDataAdapterMethodInfoString;
					this.iDataAdapterPropertyInfoString = frameworkObj.iDataAdapterPropertyInfoString;
					this.m_ErrorMessage = frameworkObj.ErrorMessage;
					this.m_HasError = frameworkObj.HasError;
					this.m_IsUsedInLookup = frameworkObj.IsUsedInLookup;
					this.m_IsUsedInParameterValueList = frameworkObj.IsUsedInParameterValueList;
					this.m_IsDataProviderForForeignKeys = frameworkObj.IsDataProviderForForeignKeys;
					this.m_IsUsedAsTree = frameworkObj.IsUsedAsTree;
                    break;
				}
			}
		}

		/// <summary>
		/// Leaves BusinessFramework, Metadata and nameSpaceDataSet unset. Full-name properties and
		/// Load need BusinessFramework assigned first.
		/// </summary>
		public FrameworkObject(string name, string description, string type, string dataSetName, string xsdFileName, string dataAdapterName, string dataAdapterInterfaceName, string nameSpaceValue, string targetNamespaceValue, bool hasError, string errorMessage)
		{
			this.objectName = name;
			this.objectDescription = description;
			this.objectTypeString = type;
			this.dataSetName = dataSetName;
			this.xsdFileName = xsdFileName;
			this.dataAdapterName = dataAdapterName;
			this.dataAdapterInterfaceName = dataAdapterInterfaceName;
			this.nameSpaceString = nameSpaceValue;
			this.targetNamespace = targetNamespaceValue;
			this.m_HasError = hasError;
			this.m_ErrorMessage = errorMessage;
		}

		/// <summary>
		/// Fills the four reflected method and property arrays read by GetDataAdapterMethods,
		/// GetIDataAdapterMethods and their property counterparts. Adapter methods pass
		/// WebServicesMethodFilter, while interface methods pass IDataAdapterMethodFilter.
		/// </summary>
		public void Load(BusinessFramework bf)
		{
			// Must precede the lookups, because DataAdapterInterfaceFullName and
			// GetFrameworkObjectType both dereference the framework field.
			this.BusinessFramework = bf;
			// The adapter type is filtered for web service methods and the interface type for
			// IDataAdapter methods. The interface is resolved under nameSpaceDataSet when it is set,
			// otherwise under DataAdapterInterfaceFullName.
			string interfaceFullName = nameSpaceDataSet.Length > 0 ? nameSpaceDataSet + "." + dataAdapterInterfaceName : DataAdapterInterfaceFullName;
			this.dataAdapterMethodInfoString = MethodInfoString.GetMethodInfoString(framework.GetFrameworkObjectType(DataAdapterFullName).GetMethods(), new WebServicesMethodFilter());
			this.dataAdapterPropertyInfoString = PropertyInfoString.GetPropertyInfoString(framework.GetFrameworkObjectType(DataAdapterFullName).GetProperties());
			this.iDataAdapterMethodInfoString = MethodInfoString.GetMethodInfoString(framework.GetFrameworkObjectType(interfaceFullName).GetMethods(), new IDataAdapterMethodFilter());
			this.iDataAdapterPropertyInfoString = PropertyInfoString.GetPropertyInfoString(framework.GetFrameworkObjectType(interfaceFullName).GetProperties());
		}

		/// <summary>
		/// An empty string means the object has no separate dataset namespace; several members test
		/// Length &gt; 0 and then fall back to nameSpaceString.
		/// </summary>
		private string nameSpaceDataSet = "";

		[XmlIgnore]
		private Metadata metadata;
		[XmlIgnore]
		private BusinessFramework framework;
		private string dataAdapterName;
		private string dataAdapterInterfaceName;
		private string dataSetName;
		private string xsdFileName;
		private string objectName;
		private string objectDescription;
		private string objectTypeString;
		private string nameSpaceString;
		private string targetNamespace;
		/// <summary>
		/// These arrays are filled only by Load or copied by the framework-lookup constructor, and
		/// are excluded from XML.
		/// </summary>
		[XmlIgnore]
		private MethodInfoString[] dataAdapterMethodInfoString;

		[XmlIgnore]
		private PropertyInfoString[] dataAdapterPropertyInfoString;
		[XmlIgnore]
		private MethodInfoString[] iDataAdapterMethodInfoString;

		[XmlIgnore]
		private PropertyInfoString[] iDataAdapterPropertyInfoString;

		private bool m_HasError = false;
		private string m_ErrorMessage = "";

		private bool m_IsUsedInLookup = false;
        private bool m_IsUsedInParameterValueList = false;
		private bool m_IsDataProviderForForeignKeys = false;
		private bool m_IsUsedAsTree = false;

		[XmlIgnore]
		public BusinessFramework BusinessFramework
		{
			get
			{
				return this.framework;
			}
			set
			{
				this.framework = value;
			}
		}

		[XmlIgnore]
		public Metadata Metadata
		{
			get
			{
				return this.metadata;
			}
			set
			{
				this.metadata = value;
			}
		}

		[XmlElement(ElementName="ObjDataAdapter")]
		public string DataAdapterName
		{
			get
			{
				return this.dataAdapterName;
			}
			set
			{
				this.dataAdapterName = value;
			}
		}

		[XmlElement(ElementName="ObjDataAdapterInterface")]
		public string DataAdapterInterfaceName
		{
			get
			{
				return this.dataAdapterInterfaceName;
			}
			set
			{
				this.dataAdapterInterfaceName = value;
			}
		}

		[XmlElement(ElementName="ObjDataSet")]
		public string DataSetName
		{
			get
			{
				return this.dataSetName;
			}
			set
			{
				this.dataSetName = value;
			}
		}

		public string XsdFileName
		{
			get
			{
				return this.xsdFileName;
			}
			set
			{
				this.xsdFileName = value;
			}
		}

		/// <summary>
		/// The dataset namespace is used only when the framework is a two-project framework,
		/// nameSpaceDataSet is non-empty, and it differs from nameSpaceString. Example: "Shop.Data"
		/// and "Shop.Biz" with dataset "OrderDataSet" give "Shop.Data.OrderDataSet"; otherwise the
		/// result is "Shop.Biz.OrderDataSet".
		/// </summary>
		public string DataSetFullName
		{
			get
			{
				if (this.framework.IsTwoProjectBusinessFramework 
					&& nameSpaceDataSet.Length > 0
					&& nameSpaceDataSet != nameSpaceString)
				{
					return this.nameSpaceDataSet + "." + this.dataSetName;
				}
				else 
					return this.nameSpaceString + "." + this.dataSetName;
			}
		}

		/// <summary>
		/// Always joins nameSpaceString and the adapter name, even when a dataset namespace is set.
		/// </summary>
		public string DataAdapterFullName
		{
			get
			{
				return this.nameSpaceString + "." + this.dataAdapterName;
			}
		}
        
		/// <summary>
		/// Uses the same namespace choice as DataSetFullName, so the interface is resolved beside
		/// the dataset in two-project frameworks.
		/// </summary>
		public string DataAdapterInterfaceFullName
		{
			get
			{
				if (this.framework.IsTwoProjectBusinessFramework 
					&& nameSpaceDataSet.Length > 0
					&& nameSpaceDataSet != nameSpaceString)
				{
					return this.nameSpaceDataSet + "." + this.dataAdapterInterfaceName;
				}
				else 
					return this.nameSpaceString + "." + this.dataAdapterInterfaceName;
			}
		}

		[XmlElement(ElementName="ObjName")]
		public string ObjectName
		{
			get
			{
				return objectName;
			}
			set
			{
				objectName = value;
			}
		}

		[XmlElement(ElementName="ObjDesc")]
		public string ObjectDescription
		{
			get
			{
				return objectDescription;
			}
			set
			{
				objectDescription = value;
			}
		}

		[XmlElement(ElementName="ObjType")]
		public string ObjectTypeString
		{
			get
			{
				return this.objectTypeString;
			}
			set
			{
				this.objectTypeString = value;
			}
		}

		
		[XmlElement(ElementName="ObjNameSpace")]
		public string NameSpaceString
		{
			get
			{
				return nameSpaceString;
			}
			set
			{
				nameSpaceString = value;
			}
		}

		/// <summary>
		/// Alias that reads and writes the same field as NameSpaceString.
		/// </summary>
		public string NameSpace
		{
			get
			{
				return nameSpaceString;
			}
			set
			{
				nameSpaceString = value;
			}
		}

		public string NameSpaceDataSet
		{
			get
			{
				return this.nameSpaceDataSet;
			}
			set
			{
				this.nameSpaceDataSet = value;
			}
		}

		/// <summary>
		/// Builds the list in order: this object's namespace, then the framework namespace, then
		/// the namespace of each many-to-one target, then each one-to-many target. Each value
		/// appears once, at its first position.
		/// </summary>
		public ArrayList ReferencedNameSpaces
		{
			get
			{
				ArrayList referencedNameSpaces = new ArrayList();
				referencedNameSpaces.Add(nameSpaceString);
				// ArrayList.Contains uses Equals, so strings are compared by value and repeated
				// namespaces collapse.
				if (!referencedNameSpaces.Contains(this.BusinessFramework.Namespace))
				{
					referencedNameSpaces.Add(this.BusinessFramework.Namespace);
				}
				foreach (ManyToOne mtoRef in this.ManyToOneCollection.Values)
				{
					if (!referencedNameSpaces.Contains(mtoRef.BusinessComponentObject.NameSpace))
					{
						referencedNameSpaces.Add(mtoRef.BusinessComponentObject.NameSpace);
					}
				}
				foreach (OneToMany otmRef in this.OneToManyCollection)
				{
					if (!referencedNameSpaces.Contains(otmRef.BusinessComponentObject.NameSpace))
					{
						referencedNameSpaces.Add(otmRef.BusinessComponentObject.NameSpace);
					}
				}
				return referencedNameSpaces;
			}
		}
		/// <summary>
		/// All the namespaces for the dataset
		/// </summary>
		public ArrayList ReferencedNameSpacesDataSets
		{
			// Mirrors ReferencedNameSpaces with dataset namespaces; when no dataset namespace is
			// set, the first entry is an empty string.
			get
			{
				ArrayList referencedNameSpaces = new ArrayList();
				referencedNameSpaces.Add(this.nameSpaceDataSet);
				if (!referencedNameSpaces.Contains(this.BusinessFramework.NamespaceDataSets))
				{
					referencedNameSpaces.Add(this.BusinessFramework.NamespaceDataSets);
				}
				foreach (ManyToOne mtoRef in this.ManyToOneCollection.Values)
				{
					if (!referencedNameSpaces.Contains(mtoRef.BusinessComponentObject.NameSpaceDataSet))
					{
						referencedNameSpaces.Add(mtoRef.BusinessComponentObject.NameSpaceDataSet);
					}
				}
				foreach (OneToMany otmRef in this.OneToManyCollection)
				{
					if (!referencedNameSpaces.Contains(otmRef.BusinessComponentObject.NameSpaceDataSet))
					{
						referencedNameSpaces.Add(otmRef.BusinessComponentObject.NameSpaceDataSet);
					}
					
				}
				return referencedNameSpaces;
			}
		}

		/// <summary>
		/// Holds only the first two entries of ReferencedNameSpaces, without relation targets, and
		/// has one entry when both namespaces are equal.
		/// </summary>
		public ArrayList BasicNameSpaces
		{
			get
			{
				ArrayList basicNameSpaces = new ArrayList();
				basicNameSpaces.Add(nameSpaceString);
				if (!basicNameSpaces.Contains(this.BusinessFramework.Namespace))
				{
					basicNameSpaces.Add(this.BusinessFramework.Namespace);
				}				
				return basicNameSpaces;
			}
		}
        public ArrayList BasicNameSpacesDataSets
		{
			get
			{
				ArrayList basicNameSpaces = new ArrayList();
				basicNameSpaces.Add(nameSpaceDataSet);
				if (!basicNameSpaces.Contains(this.BusinessFramework.NamespaceDataSets))
				{
					basicNameSpaces.Add(this.BusinessFramework.NamespaceDataSets);
				}				
				return basicNameSpaces;
			}
		}

        public string PostFixNameSpaceDataSet
        {
            get
            {
                return PostFixNamespaceDS();
            }
        }
		/// <summary>
		/// Returns the part of nameSpaceDataSet after the framework's dataset namespace and its
		/// separating dot. Example: with framework "Shop.Data", "Shop.Data.Orders" gives "Orders",
		/// while "Shop.Data" itself gives "".
		/// </summary>
		private string PostFixNamespaceDS()
		{
			string postfix;
			postfix = nameSpaceDataSet;
			if (nameSpaceDataSet.StartsWith(BusinessFramework.NamespaceDataSets))
			{
				if (nameSpaceDataSet.Length > BusinessFramework.NamespaceDataSets.Length)
					return nameSpaceDataSet.Substring(BusinessFramework.NamespaceDataSets.Length + 1);
			}
			else
			{
				// Otherwise drops everything up to the first dot: "Other.Orders" gives "Orders",
				// and a name without a dot, or starting with one, gives "".
				int index = postfix.IndexOf(".");
				if (index>0)
					return postfix.Substring(index+1);
			}
			return "";

		}
		public string TargetNamespace
		{
			get
			{
				return targetNamespace;
			}
			set
			{
				targetNamespace = value;
			}
		}

		public bool HasError
		{
			get
			{
				return m_HasError;
			}
			set
			{
				m_HasError = value;
			}
		}

		public string ErrorMessage
		{
			get
			{
				return m_ErrorMessage;
			}
			set
			{
				m_ErrorMessage = value;
			}
		}

		public bool IsUsedInLookup
		{
			get
			{
				return m_IsUsedInLookup;
			}
			set
			{
				m_IsUsedInLookup = value;
			}
		}

		public bool IsUsedInParameterValueList
		{
			get
			{
				return m_IsUsedInParameterValueList;
			}
			set
			{
				m_IsUsedInParameterValueList = value;
			}
		}

		public bool IsDataProviderForForeignKeys
		{
			get
			{
				return m_IsDataProviderForForeignKeys;
			}
			set
			{
				m_IsDataProviderForForeignKeys = value;
			}
		}

		public bool IsUsedAsTree
		{
			get
			{
				// Also true when the ViewAsTree custom property is "true", so setting false does
				// not hide a tree enabled by that property.
				return m_IsUsedAsTree || ViewAsTree;
			}
			set
			{
				m_IsUsedAsTree = value;
			}
		}

		public MethodInfoString[] GetDataAdapterMethods()
		{			
			return this.dataAdapterMethodInfoString;
		}
		public PropertyInfoString[] GetDataAdapterProperties()
		{
			return this.dataAdapterPropertyInfoString;
		}
		public MethodInfoString[] GetIDataAdapterMethods()
		{
			return this.iDataAdapterMethodInfoString;
		}
		public PropertyInfoString[] GetIDataAdapterProperties()
		{
			return this.iDataAdapterPropertyInfoString;
		}
        /// <summary>
        /// Keeps IDataAdapter methods whose names start with "FillBy", except those whose
        /// parameters other than "dataSet" match the root level keys exactly. Load must have run
        /// first, because the method list comes from it.
        /// </summary>
        public MethodInfoString[] GetIDataAdapterFillByMethods()
        {
            ArrayList fillByMiList = new ArrayList();

            foreach (MethodInfoString mi in GetIDataAdapterMethods())
            {
                if (mi.Name.StartsWith("FillBy") && !(CompareKeys(mi.ParameterInfoWithOutDataSet, RootLevel.Keys)))
                {
                    fillByMiList.Add(mi);
                }

            }
            return (MethodInfoString[])fillByMiList.ToArray(typeof(MethodInfoString));
        }

        /// <summary>
        /// Matches position by position and ignores case, comparing each key's name and the string
        /// form of its ClrType with the parameter's name and ParameterType. A different count gives
        /// false, and two empty lists give true.
        /// </summary>
        private bool CompareKeys(ParameterInfoString[] parameters, System.Collections.ArrayList keys)
        {
            int index = 0;
            if (keys.Count == parameters.Length)
            {
                index = 0;
                foreach (AttributeItem item in keys)
                {
                    if ((item.Name.ToUpper() != parameters[index].Name.ToUpper())
                        || (item.ClrType.ToString().ToUpper() != parameters[index].ParameterType.ToUpper()))
                        return false;
                    index++;
                }
                return true;
            }
            return false;
        }

		/// <summary>
		/// Only the exact, case-sensitive text "BusinessComponent" maps to BusinessComponent; any
		/// other value, including null, gives DataProvider.
		/// </summary>
		public ObjectType ObjectType
		{
			get
			{
                if (this.objectTypeString == "BusinessComponent")
                    return ObjectType.BusinessComponent;
                else
                    return ObjectType.DataProvider;
			}
		}
		/// <summary>
		/// Creates the dataset under the dataset namespace when one is set, otherwise under the
		/// main namespace.
		/// </summary>
		public DataSet GetDataSet()
		{
            if (nameSpaceDataSet.Length > 0)
				return (DataSet)framework.GetFrameworkObjectInstance(this.dataSetName,nameSpaceDataSet);
            else 
                return (DataSet)framework.GetFrameworkObjectInstance(this.dataSetName, this.nameSpaceString);
		}
		/// <summary>
		/// The adapter is always created under the main namespace, and each call asks the framework
		/// for an instance.
		/// </summary>
		public IDataAdapter GetDataAdapter()
		{
            return (IDataAdapter)framework.GetFrameworkObjectInstance(this.dataAdapterName, nameSpaceString);
		}

		#region custom properties
		public Hashtable CustomProperties
		{
			get
			{
				return this.Metadata.CustomProperties;
			}
		}

		[Obsolete("Property Obsolete, please use GetCustomPropertyNotNull instead.")]
		public string GetCustomPropertiesNotNull(string property)
		{
			return GetCustomPropertyNotNull(property);
		}

		/// <summary>
		/// A missing key gives null from Hashtable, so this returns "". A stored value that is not
		/// a string fails at the cast.
		/// </summary>
		public string GetCustomPropertyNotNull(string property)
		{
			if(CustomProperties[property] != null)
				return (string)CustomProperties[property];
			else
				return "";
		}

		#endregion

		#region metadata

		public AttributeItem DescriptionItem
		{
			get { return this.Metadata.DescriptionItem; }
		}

		[XmlIgnore]
		public ArrayList Levels
		{
			get { return this.Metadata.Levels; }
		}

		public bool LowCardinality
		{
			get { return this.Metadata.LowCardinality; }
		}

		[XmlIgnore]
		public Hashtable ManyToOneCollection
		{
			get { return this.Metadata.ManyToOneCollection; }
		}

        [XmlIgnore]
		public ArrayList OneToManyCollection
		{
			get { return this.Metadata.OneToManyCollection; }
		}

		public List<OneToMany> OneToManyDescriptionSortFilteredCollection
		{
			get { return this.Metadata.OneToManyDescriptionSortFilteredCollection; }
		}

		[XmlIgnore]
		public ArrayList LookupInfoCollection
		{
			get { return this.Metadata.LookupInfoCollection; }
		}

		[XmlIgnore]
		public Hashtable ObjectLinksCollection
		{
            get 
            { 
                return this.Metadata.ObjectLinksCollection; 
            }
		}

		[XmlIgnore]
		public List<FormulaDependency> FormulaDependenciesCollection
		{
			get { return this.Metadata.FormulaDependenciesCollection; }
		}

		/// <summary>
		/// Returns the entry right after the first one whose formula attribute name matches. It
		/// gives null when there is no match or the match is last: for [A, B, C], passing B gives
		/// C, and passing C gives null.
		/// </summary>
		public FormulaDependency FindNextFormulaDependency(FormulaDependency dependency)
		{
			bool found = false;
			foreach (FormulaDependency item in FormulaDependenciesCollection)
			{
				if (found)
					return item;
				else
					if (dependency.FormulaAttribute.Name == item.FormulaAttribute.Name)
					found = true;

			}
			return null;
		}

		[XmlIgnore]
		public ArrayList ParameterCollection
		{
			get { return this.Metadata.ParameterCollection; }
		}

		[XmlIgnore]
		public ArrayList ParameterNotFixedValueCollection
		{
			get { return this.Metadata.ParameterNotFixedValueCollection; }
		}

		[XmlIgnore]
		public Level RootLevel
		{
			get { return this.Metadata.RootLevel; }
		}

		public string ObjectPath
		{
			get { return this.Metadata.ObjectPath; }
		}

		public Level FindLevel(string idLevel)
		{
			return this.Metadata.FindLevel(idLevel);
		}

		public Level FindLevelByLevelName(string levelName)
		{
			return this.Metadata.FindLevelByLevelName(levelName);
		}

		public AttributeItem FindAttributeByName(string attributeName)
		{
			return this.Metadata.FindAttributeByName(attributeName);	
		}

		/// <summary>
		/// A linear, case-insensitive search by name that returns the first match, or null.
		/// </summary>
		public AttributeItem FindParameterByName(string attributeName)
		{
			foreach (AttributeItem item in this.ParameterCollection)
			{
				if (item.Name.ToUpper() == attributeName.ToUpper())
					return item;
			}
			return null;	
		}

		public AttributeItem FindAttributeBySuperTypeName(string attributeSuperTypeName)
		{
			return this.Metadata.FindAttributeBySuperTypeName(attributeSuperTypeName);
		}

		/// <summary>
		/// This and the following name/object pairs read a name from a custom property, and the
		/// object property then looks that name up in the framework on every read.
		/// </summary>
		public string DefaultDataProviderName
		{
			get
			{
				return this.GetCustomPropertyNotNull("Vallevan.DataProviderForWW");
			}
		}

		[XmlIgnore]
		public FrameworkObject DefaultDataProvider
		{
			get
			{
				return this.BusinessFramework.FindFrameworkObjectByName(this.DefaultDataProviderName);
			}
		}

		public string DataProviderForForeignKeysName
		{
			get
			{
				return this.GetCustomPropertyNotNull("Vallevan.DataProviderForForeignKeys");
			}
		}
		
		[XmlIgnore]
		public FrameworkObject DataProviderForForeignKeys
		{
			get
			{
				return this.BusinessFramework.FindFrameworkObjectByName(this.DataProviderForForeignKeysName);
			}
		}

		public string DefaultBusinessComponentName
		{
			get
			{
				return this.GetCustomPropertyNotNull("DefaultBusinessComponent");
			}
		}

		[XmlIgnore]
		public FrameworkObject DefaultBusinessComponent
		{
			get
			{
				return this.BusinessFramework.FindFrameworkObjectByName(this.DefaultBusinessComponentName);
			}
		}

		public string BusinessComponentForNewOptionName
		{
			get
			{
				return this.GetCustomPropertyNotNull("Vallevan.BCForNewOption");
			}
		}

		[XmlIgnore]
		public FrameworkObject BusinessComponentForNewOption
		{
			get
			{
				return this.BusinessFramework.FindFrameworkObjectByName(this.BusinessComponentForNewOptionName);
			}
		}

		/// <summary>
		/// Applies only when the dataset name differs from the XSD file name. It removes the last
		/// seven characters, the length of "DataSet": "CustomerDataSet" gives "Customer".
		/// </summary>
		public string BusinessComponentDataSetForDPName
		{
			get
			{
                if (this.dataSetName != this.xsdFileName)
                {
                    return this.dataSetName.Substring(0, this.dataSetName.Length - "DataSet".Length);
                }
				return "";
			}
		}

		[XmlIgnore]
		public FrameworkObject BusinessComponentDataSetForDP
		{
			get
			{
					return this.BusinessFramework.FindFrameworkObjectByName(this.BusinessComponentDataSetForDPName);
			}
		}

		/// <summary>
		/// Tries the dataset's business component first, then DefaultBusinessComponent. Each is
		/// accepted only if this object has all of its root keys. Each property read repeats the
		/// framework lookup.
		/// </summary>
		[XmlIgnore]
		public FrameworkObject DefaultBusinessComponentWithKeys
		{
			get
			{
				if (BusinessComponentDataSetForDP != null )
				{
					if (this.HasKeys(BusinessComponentDataSetForDP))
						return BusinessComponentDataSetForDP;
				}
				if (DefaultBusinessComponent != null)
				{
					if (this.HasKeys(DefaultBusinessComponent))
						return DefaultBusinessComponent;
				}
				return null;
			}
		}

		/// <summary>
		/// True when every root-level key name of the other object is found among this object's
		/// attributes, so an object with no keys always passes.
		/// </summary>
		private bool HasKeys(FrameworkObject ObjectToCheck)
		{

			foreach (AttributeItem item in ObjectToCheck.RootLevel.Keys)
			{
				if (FindAttributeByName(item.Name) == null)
					return false;

			}
			return true;
		}
		
		/// <summary>
		/// The menu entry is hidden only when the property equals "false", ignoring case; a missing
		/// or other value shows it.
		/// </summary>
		public bool ShowInMenu
		{
			get
			{
				if (this.GetCustomPropertyNotNull("Vallevan.ShowInMenu").Length > 0 
                    && (this.GetCustomPropertyNotNull("Vallevan.ShowInMenu").ToUpper() == "FALSE"))
                    return false;
                    
                return true;
			}
		}

		/// <summary>
		/// Falls back from BigImage to Image to SmallImage; whitespace-only values count as unset,
		/// and the chain ends in "".
		/// </summary>
		public string BigImage
		{
			get
			{
				if(this.GetCustomPropertyNotNull("BigImage").Trim().Length > 0)
					return this.GetCustomPropertyNotNull("BigImage");
				else
					return this.Image;
			}
		}

		public string Image
		{
			get
			{
				if(this.GetCustomPropertyNotNull("Image").Trim().Length > 0)
					return this.GetCustomPropertyNotNull("Image");
				else
					return this.SmallImage;
			}
		}

		public string SmallImage
		{
			get
			{
                if (this.GetCustomPropertyNotNull("SmallImage").Trim().Length > 0)
					return this.GetCustomPropertyNotNull("SmallImage");
				else
					return "";
			}
		}

		/// <summary>
		/// True when any of the three image properties holds a non-blank value, because BigImage
		/// falls back through the others.
		/// </summary>
		public bool HasImage
		{
			get
			{
				return this.BigImage.Length != 0;
			}
		}

		/// <summary>
		/// Splits on commas without trimming, so "A, B" yields "A" and " B"; an unset property
		/// gives an empty list.
		/// </summary>
		[XmlIgnore]
		public List<string> BusinessComponentNamesHiddenInRelations
		{
			get
			{
				if(this.GetCustomPropertyNotNull("Vallevan.HiddenInRelations").Length > 0)
				{
					string names = this.GetCustomPropertyNotNull("Vallevan.HiddenInRelations");
					List<string> namesArray = new List<string>(names.Split(','));
					return namesArray;
				}
				else
					return new List<string>();
			}
		}


		/// <summary>
		/// Builds the form once and caches it. Later calls only overwrite its
		/// ComponentProjectNameSpace, so the form is not rebuilt for a new namespace.
		/// </summary>
		public Vallevan.Metadata.Forms.Form GetWinProviderFormModel(string controlsNamespace)
		{
			if(m_FormDP == null)
			{
                m_FormDP = Vallevan.Metadata.Forms.LoaderLayout.GetProviderForm(this, controlsNamespace);
			}
			else
			{
				m_FormDP.UISettings.ComponentProjectNameSpace = controlsNamespace;
			}
			return m_FormDP;
		}

		/// <summary>
		/// These flags are true only for "true" in any case; every other value, including a missing
		/// one, gives false.
		/// </summary>
		public bool UseSuggestInForeignKeys
		{
			get
			{
				if(this.GetCustomPropertyNotNull("Vallevan.UseSuggestInFK").ToLower() == "true")
					return true;
				else
					return false;
			}
		}

		public bool ShowColumnsInForeignKeys
		{
			get
			{
				if(this.GetCustomPropertyNotNull("Vallevan.ShowColumnsInFK").ToLower() == "true")
					return true;
				else
					return false;
			}
		}

		public bool ViewAsTree
		{
			get
			{
				if(this.GetCustomPropertyNotNull("Vallevan.ViewAsTree").ToLower() == "true")
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// Defaults to true when unset. Otherwise bool.Parse accepts "true" or "false" in any case
		/// and throws FormatException for other text.
		/// </summary>
		public bool GenerateListReport
		{
			get
			{
				if(this.GetCustomPropertyNotNull("Vallevan.ListReport").Length == 0)
					return true;
				else
					return bool.Parse(this.GetCustomPropertyNotNull("Vallevan.ListReport"));
			}
		}

		/// <summary>
		/// The same parsing as GenerateListReport, but an unset value gives false.
		/// </summary>
		public bool GenerateInstanceReport
		{
			get
			{
				if(this.GetCustomPropertyNotNull("Vallevan.InstanceReport").Length == 0)
					return false;
				else
					return bool.Parse(this.GetCustomPropertyNotNull("Vallevan.InstanceReport"));
			}
		}

		public bool GenerateFormReport
		{
			get
			{
				if(this.GetCustomPropertyNotNull("Vallevan.FormReport").Length == 0)
					return true;
				else
					return bool.Parse(this.GetCustomPropertyNotNull("Vallevan.FormReport"));
			}
		}

		/// <summary>
		/// True unless the property is "false" in any case.
		/// </summary>
		public bool AddNewOptionToLowCardinality
		{
			get
			{
				if(this.GetCustomPropertyNotNull("Vallevan.AddNewOptionToLowCardinality").ToLower() == "false")
					return false;
				else
					return true;
			}
		}

		/// <summary>
		/// The option is added only when both the general setting and this object's setting allow
		/// it.
		/// </summary>
		public bool AddNewOptionToLowCardinalityLists(bool generalAddNewOptionToLowCardinality)
		{
			return generalAddNewOptionToLowCardinality && this.AddNewOptionToLowCardinality;
		}

        /// <summary>
        /// Paging stays on unless the property is "false" in any case.
        /// </summary>
        public bool AllowPaging
        {
            get
            {
                if (this.GetCustomPropertyNotNull("Vallevan.AllowPaging").ToLower() == "false")
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Creates an adapter instance on each read and checks its runtime type for a public
        /// property named "Filter".
        /// </summary>
        public bool HasFilter
		{
			get
			{
                return !(GetDataAdapter().GetType().GetProperty("Filter") == null);
			}
		}

		public string GroupByAttributesNames
		{
			get 
			{
				return GetCustomPropertyNotNull("Vallevan.GroupByAttributes");
			}
		}

		/// <summary>
		/// Computed on first read and cached, so later changes to the custom property are not seen.
		/// Names are split on commas and trimmed, and names with no matching attribute are dropped:
		/// "Region, Year, X" gives Region and Year if only those two exist.
		/// </summary>
		public List<AttributeItem> GroupByAttributes
		{
			get
			{
				if (m_GroupByAttributes != null)
					return m_GroupByAttributes;
				List<AttributeItem> gb = new List<AttributeItem>();
				foreach (string sss in GroupByAttributesNames.Split(','))
				{
					string ss = sss.Trim();
					if (FindAttributeByName(ss) != null)
						gb.Add(FindAttributeByName(ss));
				}
				m_GroupByAttributes = gb;
				return m_GroupByAttributes;
			}
		}

		#endregion

		/// <summary>
		/// Cache for GetWinProviderFormModel, excluded from binary serialization.
		/// </summary>
		[NonSerialized]
		private Vallevan.Metadata.Forms.Form m_FormDP= null;

		/// <summary>
		/// Null until GroupByAttributes first runs.
		/// </summary>
		private List<AttributeItem> m_GroupByAttributes = null;
	}

}
