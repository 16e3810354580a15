/*
 * Describes one level of a metadata structure. Its ordered item list mixes attribute items and
 * child levels, and the two enumerator classes below walk it by filtering on runtime type. Layouts
 * and grid layouts are stored under lowercased keys. The three form models are built on first
 * request through LoaderLayout and then cached. Most flags and names are read from the custom
 * property table through GetCustomPropertyNotNull, so a missing entry reads as an empty string and
 * falls back to a default. ParentLevel, DataRowName, DataTableName and DataProviderForTreeDisplay
 * need FrameworkObject to be assigned first.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Vallevan.Metadata.Forms;
using Vallevan.Layouts.AbstractRepresentation;
using System.Collections.Generic;
using Vallevan.Metadata.Designers;

namespace Vallevan.Metadata
{
	/// <summary>
	/// Summary description for Level.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(Vallevan.Metadata.Designers.LevelTypeConverter))]
	public class Level : IStructureItem
	{
		/// <summary>
		/// AddLayout and GetLayout lowercase the key, so "Order:Normal" and "order:normal" name the
		/// same entry.
		/// </summary>
		private Dictionary<string, CanvasItem> layoutsList = new Dictionary<string, CanvasItem>();
		private Dictionary<string, LevelItem> gridLayoutsList = new Dictionary<string, LevelItem>();
		/// <summary>
		/// Holds AttributeItem and child Level objects in one ordered list; AttributeItems and
		/// LevelItems each yield only their own kind.
		/// </summary>
		private ArrayList atts;
		private string name;
		private string m_ParentLevelString;
		private string m_Description;
		private FrameworkObject m_FrameworkObject;
		/// <summary>
		/// Values are read as strings by GetCustomPropertyNotNull, which many of the settings below
		/// depend on.
		/// </summary>
		private Hashtable customProperties;
		// The form models are built on demand and hold drawing objects, so they stay in the
		// domain that built them.
		[NonSerialized]
		private Forms.Form m_Form;
		[NonSerialized]
		private Forms.Form m_FormWin;
		[NonSerialized]
		private Forms.Form m_FormWeb;
		/// <summary>
		/// Defaults to true, so only levels explicitly set to false appear in the NotEditedInGrid
		/// iterators.
		/// </summary>
		private bool m_EditInDataGrid = true;
		/// <summary>
		/// Cached result of AttributeItemsInFormNames; it stays null while no normal layout exists.
		/// </summary>
		private List<string> columns;
		/// <summary>
		/// Filled the first time ClientSideEventDelete finds a non-empty event string.
		/// </summary>
		private ClientSideEvent m_ClientSideEventDelete;

		public Level() : this("")
		{
		}

		/// <summary>
		/// ParentLevelString and FrameworkObject are left null here, so IsRoot is false and
		/// ParentLevel throws until they are set.
		/// </summary>
		public Level(string name)
		{
			this.atts = new ArrayList();
			this.name = name;
			this.customProperties = new Hashtable();
		}

		Dictionary<string, CanvasItem> Layouts
		{
			get
			{
				return layoutsList;
			}
			set
			{
				layoutsList = value;
			}
		}

		public void AddLayout(string key, CanvasItem canvasItem)
		{
			// The indexer replaces any layout already stored under the same lowercased key; a null
			// key throws at ToLower.
			Layouts[key.ToLower()] = canvasItem;
		}

		public CanvasItem GetLayout(string key)
		{
			CanvasItem result;
			// A missing key gives null rather than an exception.
			if (layoutsList.TryGetValue(key.ToLower(), out result))
				return result;
			return null;
		}
		Dictionary<string, LevelItem> GridLayouts
		{
			get
			{
				return gridLayoutsList;
			}
			set
			{
				gridLayoutsList = value;
			}
		}

		public void AddGridLayout(string key, LevelItem levelItem)
		{
			// Same lowercasing and overwrite rule as AddLayout.
			GridLayouts[key.ToLower()] = levelItem;
		}

		public LevelItem GetGridLayout(string key)
		{
			LevelItem result;
			if (gridLayoutsList.TryGetValue(key.ToLower(), out result))
				return result;
			return null;
		}


		public Form GetFormModel()
		{
			// Built once with an empty second argument; every later call returns the same cached
			// form.
			if (this.m_Form == null)
			{
				m_Form = LoaderLayout.GetForm(this, "");
			}
			return m_Form;
		}
		/// <summary> Return the Win Form </summary>
		public Form GetWinFormModel(string controlsNamespace, string infragisticsVersionId)
		{
			// The first call builds and caches the form; later calls only re-apply the namespace
			// and the factory version to that cached form.
			if (this.m_FormWin == null)
			{
				m_FormWin = LoaderLayout.GetForm(this, controlsNamespace, infragisticsVersionId);
			}
			else
			{
				m_FormWin.UISettings.ComponentProjectNameSpace = controlsNamespace;

				// Set the infragistics factory version
				ControlTypeFactory.InfragisticsVersion = infragisticsVersionId;
				// ControlTypeFactory is assigned statically, so this replaces the factory seen by
				// every caller, not only this level.
				ControlTypeFactory.Factory = new Forms.Infragistics.InfragisticsWinTypeFactory(infragisticsVersionId);

			}
			return m_FormWin;
		}

		public Form GetWebFormModel(string controlsNamespace)
		{
			if (this.m_FormWeb == null)
			{
				// This overload never touches the static factory, unlike the overload that takes a
				// version.
				m_FormWeb = LoaderLayout.GetWebForm(this, controlsNamespace);

			}
			else
			{
				m_FormWeb.UISettings.ComponentProjectNameSpace = controlsNamespace;
			}
			return m_FormWeb;
		}
		public Form GetWebFormModel(string controlsNamespace, string infragisticsWebVersionId)
		{
			if (this.m_FormWeb == null)
			{
				m_FormWeb = LoaderLayout.GetWebForm(this, controlsNamespace, infragisticsWebVersionId);
			}
			else
			{
				// Same cached-form pattern as the Win model, but it installs the Web factory type.
				m_FormWeb.UISettings.ComponentProjectNameSpace = controlsNamespace;
			
				// Set the infragistics factory version, because this object must been active
				ControlTypeFactory.InfragisticsVersion = infragisticsWebVersionId;
				ControlTypeFactory.Factory = new Forms.Infragistics.InfragisticsWebTypeFactory(infragisticsWebVersionId);
			}

			return m_FormWeb;
		}

		public List<string> AttributeItemsInFormNames
		{
			get
			{
				// The list is cached only when a layout keyed LevelName + ":Normal" exists; for
				// LevelName "Customer" that lookup is "customer:normal". Without it, the list is
				// rebuilt on every read, and once cached it is never refreshed.
				if (this.GetLayout(this.LevelName + ":Normal") != null && columns == null)
				{
					columns = LoaderLayout.GetFormAttributes(this);
				}
				if (columns != null)
				{
					return columns;
				}
				return LoaderLayout.GetFormAttributes(this);
			}
		}

		public List<AttributeItem> CommonAttributes(Level lvl)
		{
			List<AttributeItem> list = new List<AttributeItem>();
			// Compares every pair, so cost is n×m. It returns this level's items whose names match
			// exactly, case included, in this level's order. The break stops duplicate names in
			// lvl from adding an item twice.
			foreach (AttributeItem attribute in this.AttributeItems)
			{
				foreach (AttributeItem att in lvl.AttributeItems)
				{
					if (attribute.Name == att.Name)
					{
						list.Add(attribute);
						break;
					}
				}
			}
			return list;
		}
		public ItemType Type
		{
			get
			{
				return ItemType.Level;
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public string ParentLevelString
		{
			get
			{
				return m_ParentLevelString;
			}
			set
			{
				m_ParentLevelString = value;
			}
		}

		public Level ParentLevel
		{
			get
			{
				// Throws if FrameworkObject has not been assigned.
				return this.m_FrameworkObject.FindLevel(m_ParentLevelString);
			}
		}

		public bool IsRoot
		{
			get
			{
				// Only an exact empty string counts as root; the null left by the constructor does
				// not.
				return this.m_ParentLevelString == "";
			}
		}
		/// <summary> Return the FrameworkObject where the level is </summary> 
		public FrameworkObject FrameworkObject
		{
			get
			{
				return m_FrameworkObject;
			}
			set
			{
				m_FrameworkObject = value;
			}
		}
		/// <summary> Return the DataRowName where the level is </summary>
		public string DataRowName
		{
			get
			{
				// For DataSetName "Sales" and name "Order" this gives "Sales.OrderRow".
				return this.m_FrameworkObject.DataSetName + "." + name + "Row";
			}
		}
		/// <summary> Return the DataTableName where the level is  </summary>
		public string DataTableName
		{
			get
			{
				return this.m_FrameworkObject.DataSetName + "." + name + "DataTable";
			}
		}

		/// <summary> Return or set the Description </summary>
		public string Description
		{
			get
			{
				return m_Description;
			}
			set
			{
				m_Description = value;
			}
		}
		
		/// <summary> Return the state of m_EditInDataGrid </summary>
		public bool EditInDataGrid
		{
			get
			{
				return m_EditInDataGrid;
			}
			set
			{
				m_EditInDataGrid = value;
			}
		}
		/// <summary> Return or set the CustomProperties </summary>
		public Hashtable CustomProperties
		{
			get
			{
				return customProperties;
			}
			set
			{
				customProperties = value;
			}
		}

		public string GetCustomPropertyNotNull(string property)
		{
			// A missing key or null value gives ""; a stored value that is not a string fails the
			// cast.
			if (customProperties != null && CustomProperties[property] != null)
			{
				return (string)CustomProperties[property];
			}
			else
			{
				return "";
			}
		}

		/// <summary> Return the List of Items in the Level </summary>
		public ArrayList Items
		{
			get
			{
				// Returns the live list itself, so callers that add to it change this level.
				return atts;
			}
		}

		/// <summary> Return the List of Keys Items in the Level </summary>
		public ArrayList Keys
		{
			get
			{
				// A new list is built on each read, holding the key attributes in item order.
				ArrayList gKeys = new ArrayList();
				foreach (IStructureItem item in this.atts)
				{
					if (item.Type == ItemType.Attribute)
					{
						if (((AttributeItem)item).IsKey)
						{
							gKeys.Add(item);
						}
					}
				}
				return gKeys;
			}
		}

		/// <summary> Return the List of ManyToOne relationships starting at Level </summary>
		public ArrayList ManyToOneCollection
		{
			get
			{
				ArrayList manyToOnes = new ArrayList();
				ManyToOne manyToOne;
				foreach (IStructureItem item in this.atts)
				{
					if (item.Type == ItemType.Attribute)
					{
						// Each attribute whose GetManyToOne returns non-null adds one entry, in
						// item order.
						manyToOne = ((AttributeItem)item).GetManyToOne();
						if (manyToOne != null)
						{
							manyToOnes.Add(manyToOne);
						}
					}
				}
				return manyToOnes;
			}
		}
		/// <summary> Return a iterator for the AttributeItems in the Level </summary>
		public System.Collections.IEnumerable AttributeItems
		{
			get
			{
				// A fresh enumerator is made on each read. That matters because the enumerator
				// returns itself from GetEnumerator and so supports only one pass.
				return new AttributeEnumerator(this.atts);
			}
		}
		/// <summary> Return a iterator for the LevelItems in the Level </summary>
		public System.Collections.IEnumerable LevelItems
		{
			get
			{
				return new LevelEnumerator(this.atts);
			}
		}
		public int LevelItemsCount
		{
			get
			{
				return this.CountSubLevels(this, false);
			}
		}
		public int AllSubLevelItemsCount
		{
			get
			{
				return this.CountSubLevels(this, true);
			}
		}
		public ArrayList AllSubLevelItems
		{
			get
			{
				// Direct children come first, then each child's descendants in child order. For
				// children A and B, where A holds A1, the result is [A, B, A1].
				ArrayList list = new ArrayList();
				foreach (Level level in this.LevelItems)
				{
					list.Add(level);
				}
				foreach (Level currentLevel in this.LevelItems)
				{
					list.AddRange(currentLevel.AllSubLevelItems);
				}
				return list;
			}
		}

		/// <summary>
		/// Counts every Level among lvl's children and recurses into each when asked. For children
		/// A(A1, A2(A2a)) and B, the count is 2 non-recursive and 5 recursive.
		/// </summary>
		private int CountSubLevels(Level lvl, bool recursive)
		{
			int count = 0;
			foreach (IStructureItem item in lvl.LevelItems)
			{
				if (item.Type == ItemType.Level)
				{
					Level currentLevel = (Level)item;
					count++;
					if (recursive)
						count += CountSubLevels(currentLevel, recursive);
				}
			}
			return count;
		}

		/// <summary> Return a iteraor for the All SubLevels in the Level </summary>
		public System.Collections.IEnumerable AllSubLevelItemsIncludeThis
		{
			get
			{
				// The level itself comes first, followed by AllSubLevelItems order; the descendant
				// list is built only when enumeration passes this first item.
				yield return this;
				foreach (Level currentLevel in this.AllSubLevelItems)
				{
					yield return currentLevel; 
				}
			}
		}
		
		public System.Collections.IEnumerable AllSubLevelItemsNotEditedInGrid
		{
			get
			{
				// Covers descendants at every depth but not this level itself.
				foreach (Level currentLevel in this.AllSubLevelItems)
				{
					if (!currentLevel.EditInDataGrid)
						yield return currentLevel; 
				}
			}
		}
		/// <summary> Return a iterator for LevelItems not edited in Grid </summary>
		public System.Collections.IEnumerable LevelItemsNotEditedInGrid
		{
			get
			{
				foreach (Level currentLevel in this.LevelItems)
				{
					if (!currentLevel.EditInDataGrid)
						yield return currentLevel;
				}
			}
		}

		/// <summary> Return the find AttributeItem by Name in the Level </summary> 
		public AttributeItem FindAttributeByName(string name)
		{
			foreach (AttributeItem attItem in this.AttributeItems)
			{
				// Compares names case-insensitively through ToUpper and returns the first match; a
				// null name throws.
				if (attItem.Name.ToUpper() == name.ToUpper())
				{
					return attItem;
				}
			}
			return null;
		}

		/// <summary> Return the find AttributeItem by SuperType in the Level </summary>
		public AttributeItem FindAttributeBySuperTypeName(string superTypeName)
		{
			foreach (AttributeItem attItem in this.AttributeItems)
			{
				// Attributes with no SuperType are skipped rather than compared.
				if (attItem.SuperType != null && attItem.SuperType.ToUpper() == superTypeName.ToUpper())
				{
					return attItem;
				}
			}
			return null;
		}

		public bool HasBlobImage
		{
			get
			{
				foreach (AttributeItem attItem in this.AttributeItems)
				{
					if (attItem.IsBlobImage)
					{
						return true;
					}
				}
				return false;
			}
		}
		public bool HasBlobImageInWorkWithGrid
		{
			get
			{
				foreach (AttributeItem attItem in this.AttributeItems)
				{
					if (attItem.IsBlobImage && attItem.IsVisibleOnWorkWith)
					{
						return true;
					}
				}
				return false;
			}
		}
		public bool HasFormulas
		{
			get
			{
				foreach (AttributeItem attItem in this.AttributeItems)
				{
					if (attItem.IsFormula)
					{
						return true;
					}
				}
				return false;
			}
		}
		public AttributeItem FirstFormulaAttribute
		{
			get
			{
				foreach (AttributeItem attItem in this.AttributeItems)
				{
					if (attItem.IsFormula)
					{
						return attItem;
					}
				}
				return null;
			}
		}
		/// <summary>
		/// Walks formula attributes in order and returns the first one after the formula whose Name
		/// matches lastAttFormula. With formulas F1, F2, F3, passing F2 gives F3. Passing F3 or an
		/// unknown name gives null.
		/// </summary>
		public AttributeItem FindNextFormulaAttribute(AttributeItem lastAttFormula)
		{
			bool foundedLastFormula = false;
			foreach (AttributeItem attItem in this.AttributeItems)
			{
				if (attItem.IsFormula)
				{
					if (foundedLastFormula == true)
					{
						return attItem;
					}
					else
						if (lastAttFormula.Name == attItem.Name)
					{
						foundedLastFormula = true;
					}
				}
			}
			return null;
		}
		public string LevelName
		{
			get
			{
				// Comes from the "LevelName" custom property, not from the Name field.
				return GetCustomPropertyNotNull("LevelName");
			}
		}
		public bool HasOrderInDataProvider
		{
			get
			{
				// Only "true" and "True" enable ordering; "TRUE" or a missing entry reads as
				// false.
				if (this.GetCustomPropertyNotNull("HasOrder") == "true" || this.GetCustomPropertyNotNull("HasOrder") == "True")
				{
					return true;
				}
				else
					return false;
			}
		}
		public string OrderAttributesInDataProvider
		{
			get
			{
				return GetCustomPropertyNotNull("OrderAttributes");
			}
		}
		public string DataProviderForTreeDisplayName
		{
			get
			{
				return this.GetCustomPropertyNotNull("Vallevan.DPTree");
			}
		}
		public FrameworkObject DataProviderForTreeDisplay
		{
			get
			{
				return this.FrameworkObject.BusinessFramework.FindFrameworkObjectByName(this.DataProviderForTreeDisplayName);
			}
		}
		public int NumberOfLinesInGrid
		{
			get
			{
				string numberOfLinesInGridStr = this.GetCustomPropertyNotNull("Vallevan.NumberOfLines");
				// A missing entry gives 10 lines; a non-numeric value makes Convert.ToInt32 throw
				// FormatException.
				if (numberOfLinesInGridStr.Length > 0)
					return Convert.ToInt32(numberOfLinesInGridStr);
				else
					return 10;
			}
		}
		public bool AllowInsert
		{
			get
			{
				// Any value other than "false" in any case, including a missing entry, allows the
				// action; AllowUpdate and AllowDelete follow the same rule.
				if (this.GetCustomPropertyNotNull("AllowInsert").ToLower() == "false")
					return false;
				else
					return true;
			}
		}
		public bool AllowUpdate
		{
			get
			{
				if (this.GetCustomPropertyNotNull("AllowUpdate").ToLower() == "false")
					return false;
				else
					return true;
			}
		}
		public bool AllowDelete
		{
			get
			{
				if (this.GetCustomPropertyNotNull("AllowDelete").ToLower() == "false")
					return false;
				else
					return true;
			}
		}

		public string ClientSideEventDeleteString
		{
			get
			{
				return GetCustomPropertyNotNull("Vallevan.ClientSideEventDeleteLevel");
			}
		}
		public ClientSideEvent ClientSideEventDelete
		{
			get
			{
				// Once loaded, the event is reused. While the string stays empty, the field stays
				// null and the check repeats on each read.
				if (this.m_ClientSideEventDelete != null)
				{
					return this.m_ClientSideEventDelete;
				}
				if (this.ClientSideEventDeleteString.Length > 0)
				{
					this.m_ClientSideEventDelete = ClientSideEvent.LoadClientSideEvent(this.ClientSideEventDeleteString, this.FrameworkObject, null, this);
				}
				return this.m_ClientSideEventDelete;
			}
		}
		public bool HasClientSideEventDelete
		{
			get
			{
				// Reading ClientSideEventDelete here can trigger its first load.
				return (this.ClientSideEventDelete != null);
			}
		}
	}
}

namespace Vallevan.Metadata
{
	/// <summary> 
	/// AttributeEnumerator usted to iterate on attribute items 
	/// </summary>
	[System.Serializable]
	public class AttributeEnumerator : System.Collections.IEnumerator, System.Collections.IEnumerable
	{
		ArrayList list;
		int currentIdx;

		public AttributeEnumerator(ArrayList list)
		{
			this.list = list;
			// Starting at -1 makes the first MoveNext land on index 0.
			this.currentIdx = -1;
		}
		public System.Collections.IEnumerator GetEnumerator() 
		{ 
			// Returns itself, so a second foreach over the same instance sees nothing unless Reset
			// is called.
			return this; 
		} 

		public object Current 
		{ 
			get  
			{ 
				// Valid only after MoveNext has returned true; at -1 or past the end the ArrayList
				// indexer throws.
				return list[currentIdx]; 
			} 
		} 

		public bool MoveNext() 
		{  
			// Steps past entries that are not AttributeItem. For [attr a, Level L, attr b],
			// successive calls land on 0, then 2, then 3, which returns false.
			do
			{
				currentIdx++;
			} while(currentIdx < list.Count && !(list[currentIdx] is AttributeItem));
			return currentIdx < list.Count; 
		} 
		public void Reset() 
		{ 
			currentIdx = -1; 
		} 
	}
	/// <summary> 
	/// LevelEnumerator used to iterate on level items 
	/// </summary>
	[System.Serializable]
	public class LevelEnumerator : System.Collections.IEnumerator, System.Collections.IEnumerable
	{
		ArrayList list;
		int currentIdx;

		public LevelEnumerator(ArrayList list)
		{
			this.list = list;
			this.currentIdx = -1;
		}
		public System.Collections.IEnumerator GetEnumerator() 
		{ 
			return this; 
		} 

		public object Current 
		{ 
			get  
			{ 
				return list[currentIdx]; 
			} 
		} 

		public bool MoveNext() 
		{  
			do
			{
				// Same skipping as AttributeEnumerator, but it keeps only Level entries.
				currentIdx ++;
			}
			while(currentIdx < list.Count && !(list[currentIdx] is Level));
			return currentIdx < list.Count; 
		} 
		public void Reset() 
		{ 
			currentIdx = -1; 
		} 
	}
}
