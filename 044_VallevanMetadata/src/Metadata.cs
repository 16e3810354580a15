/*
 * Builds an in-memory model of a business object from a schema document. The model holds its
 * levels (nested tables) with their attributes, plus parameters, relations, roles, lookups, object
 * links and formula dependencies. The constructor loads the XML without fetching external
 * resources and runs the loaders in a fixed order. The structure must come first, because the
 * later loaders resolve names through RootLevel and FindAttributeByName. Levels keeps every level
 * in a flat list with the root first, while each Level also lists its children in Items. Domains
 * found on attributes are registered in the owning FrameworkObject's BusinessFramework, so the
 * FrameworkObject must be set before loading.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Vallevan.Metadata;
using Vallevan.Metadata.Helper;

namespace Vallevan.Metadata {
	[Serializable]
	public class Metadata {
		private const string sBaseMessage = "ValleVan Metadata Exception: ";
		/// <summary>
		/// Cache for OneToManyDescriptionSortFilteredCollection; it stays null until that property
		/// is first read.
		/// </summary>
		private List<OneToMany> oneToManyListSortFiltered = null;
		private ArrayList levels;
		private ArrayList param;
		private ArrayList roles;
		private ArrayList oneToManys;
		/// <summary>
		/// Keyed by relation name; a duplicate name makes Hashtable.Add throw, which fails the
		/// whole relation load.
		/// </summary>
		private Hashtable manyToOnes;
		private ArrayList lookupInfos;
		private Hashtable customProperties;
		/// <summary>
		/// Keyed by relation name; here a later duplicate replaces the earlier one instead of
		/// throwing.
		/// </summary>
		private Hashtable objectLinks;
		private List<FormulaDependency> formulaDependencies;
		private string objName;
		private string objDsc;
		private string dataSetName;
		private string dataAdapterName;
		private string nameSpace;
		private string nameAssembly;
		/// <summary>
		/// The raw attribute text; the LowCardinality property interprets it.
		/// </summary>
		private string lowCardinality;
		private string m_ObjectPath;

		private FrameworkObject m_FrameworkObject;

		/// <summary>
		/// Parses the schema stream and fills every collection; any parse failure is rethrown with
		/// the ValleVan prefix and the original message.
		/// </summary>
		public Metadata(Stream xsdStream, FrameworkObject fo) {
			// This must be set before LoadData, because LoadLevel registers domains through
			// FrameworkObject.BusinessFramework.
			this.FrameworkObject = fo;
			XmlDocument dkDoc = null;

			try { 
				dkDoc = new XmlDocument();
				// With no resolver, references in the document to external DTDs or entities are
				// not fetched.
				dkDoc.XmlResolver = null;
				// Encoding.Default is the system code page on the .NET Framework, but a byte-order
				// mark in the stream still overrides it.
				dkDoc.Load(new StreamReader(xsdStream, Encoding.Default));
			}
			catch(Exception e) {
				// Only the message survives; the original exception type and stack trace are not
				// attached.
				throw new Exception(sBaseMessage + e.Message);
			}

			LoadData(dkDoc);
		}

		/// <summary>
		/// Recreates every collection before the loaders fill them; customProperties is set later
		/// by LoadInformation.
		/// </summary>
		private void LoadData(XmlDocument doc) {
			levels = new ArrayList();
			param = new ArrayList();
			roles = new ArrayList();
			oneToManys = new ArrayList();
			manyToOnes = new Hashtable();
			lookupInfos = new ArrayList();
			objectLinks = new Hashtable();
			formulaDependencies = new List<FormulaDependency>();
			// These prefixes must match the ones used in every XPath query below: xs, dkdata,
			// msprop and user.
			XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
			nsmgr.AddNamespace("xs", "http://www.w3.org/2001/XMLSchema");
			nsmgr.AddNamespace("dkdata", "http://www.vallevan.com/XMLSchema");
			nsmgr.AddNamespace("msprop", "urn:schemas-microsoft-com:xml-msprop");
			nsmgr.AddNamespace("user", "userdata.xsd");
			// The order matters: LoadParam reads RootLevel, and the relation, lookup and
			// dependency loaders resolve names against the levels loaded by LoadStructure.
			LoadInformation(doc, nsmgr);
			LoadStructure(doc, nsmgr);
			LoadParam(doc, nsmgr);
			LoadRelation(doc, nsmgr);
			LoadRoles(doc, nsmgr);
			LoadLookupInfo(doc, nsmgr);
			LoadObjectLinks(doc, nsmgr);
			LoadFormulaDependencies(doc, nsmgr);
		}

		private void LoadInformation(XmlDocument doc, XmlNamespaceManager nsmgr) {			
			try {
				// The first element under the schema root describes the object; if it is missing,
				// the null reference is caught and reported as the structure error below.
				XmlNode nodeInformation = doc.SelectSingleNode("/xs:schema/xs:element", nsmgr);
				XmlNode attrInfo =  nodeInformation.Attributes.GetNamedItem("msprop:DataSetName");
                // When DataSetName is absent, the element's own name is used as the data set name.
                if (attrInfo == null)
                {
                    attrInfo = nodeInformation.Attributes.GetNamedItem("name");
                }
				dataSetName = attrInfo.Value;
				attrInfo =  nodeInformation.Attributes.GetNamedItem("msprop:DataAdapterName");
				// DataAdapterName, ObjectName, ObjectDescription and NameSpace are required; if
				// any is absent, the null Value access lands in the catch below.
				dataAdapterName = attrInfo.Value;
				attrInfo =  nodeInformation.Attributes.GetNamedItem("msprop:ObjectName");
				objName = attrInfo.Value;
				attrInfo =  nodeInformation.Attributes.GetNamedItem("msprop:ObjectDescription");
				objDsc = attrInfo.Value;
				attrInfo = nodeInformation.Attributes.GetNamedItem("msprop:NameSpace");
				nameSpace = attrInfo.Value;
				// No separator is added: NameSpace "Shop." gives "Shop.BusinessFramework", while
				// "Shop" gives "ShopBusinessFramework".
				nameAssembly = this.nameSpace + "BusinessFramework";
				//Low Cardinality
				attrInfo = nodeInformation.Attributes.GetNamedItem("msprop:Vallevan.LowCardinality");
				if (attrInfo != null)
					lowCardinality = attrInfo.Value;
				attrInfo = nodeInformation.Attributes.GetNamedItem("msprop:ObjectPath");
				if (attrInfo != null)
					m_ObjectPath = attrInfo.Value;
				//Custom Properties	
				customProperties = LoadCustomProperties(nodeInformation);		
			}
			catch(Exception) {
				// Every failure in this method, whichever attribute is missing, produces this same
				// message.
				throw new Exception("ValleVan Metadata Exception: Can not find Structure element");
			}
		}

		/// <summary>
		/// Turns each typed element in the level's sequence into an AttributeItem. Nested level
		/// elements carry no type attribute and are skipped here. Flags count as true only for
		/// "true" or "True", so "TRUE" or "1" give false.
		/// </summary>
		private void LoadLevel(XmlNode nodeLevel, Level lvl, XmlNamespaceManager nsmgr) {
			XmlNodeList nodeListLvlAtt = nodeLevel.SelectNodes("./xs:complexType/xs:sequence/xs:element[@type]", nsmgr);
			foreach(XmlNode attr in nodeListLvlAtt)  {
				bool bReadOnly = false;
				bool bAutoNum = false;
				bool bIsDomainAtt = false;
				bool bAllowDBNull = false;
				bool bIsKey = false;
				bool bAutoGenerated = false;
				bool bIsEnumeration = false;
				bool bRightTrim = false;
				bool bTreatEmptyAsNull = false;
				bool bIsInReader = false;
				XmlNode node = attr.Attributes.GetNamedItem("msprop:IsKey");
				if(node != null)
					bIsKey = (node.Value == "true" || node.Value == "True");
				node = attr.Attributes.GetNamedItem("msprop:ReadOnly");
				if(node != null)
					bReadOnly = (node.Value == "true" || node.Value == "True");
				// The name attribute is required; without it the indexer returns null and the load
				// fails.
				AttributeItem attItem = new AttributeItem(attr.Attributes["name"].Value, bIsKey, bReadOnly);
				node = attr.Attributes.GetNamedItem("msprop:VallevanType");
				attItem.DataType = GetDkType(attr.Attributes["type"].Value, node);
				// Length, Decimals and Caption are required, and the numbers are parsed with the
				// invariant culture.
				attItem.Length = Int32.Parse(attr.Attributes["msprop:Length"].Value, System.Globalization.CultureInfo.InvariantCulture);
				// Guid attributes always get length 36, whatever the schema states.
				if (attItem.DataType == VallevanType.Guid)
					attItem.Length = 36;
				attItem.Decimals = Int32.Parse(attr.Attributes["msprop:Decimals"].Value, System.Globalization.CultureInfo.InvariantCulture);
				attItem.Description = attr.Attributes["msprop:Caption"].Value;
				node = attr.Attributes.GetNamedItem("msprop:SuperType");
				if (node != null)
					attItem.SuperType = node.Value;
				node = attr.Attributes.GetNamedItem("msprop:AutoNumber");
				if(node != null)
					bAutoNum = (node.Value == "true" || node.Value == "True");
				attItem.AutoNumber = bAutoNum;
				node = attr.Attributes.GetNamedItem("msprop:AllowDBNulls");
				if(node != null)
					bAllowDBNull = (node.Value == "true" || node.Value == "True");
				attItem.AllowDBNull = bAllowDBNull;
				node = attr.Attributes.GetNamedItem("msprop:AutoGenerated");
				if(node != null)
					bAutoGenerated = (node.Value == "true" || node.Value == "True");
				attItem.AutoGenerated = bAutoGenerated;
				node = attr.Attributes.GetNamedItem("msprop:IsEnumeration");
				if(node != null)
					bIsEnumeration = (node.Value == "true" || node.Value == "True");
				attItem.IsEnumeration = bIsEnumeration;
				node = attr.Attributes.GetNamedItem("msprop:EnumerationType");
				if(node != null)
					attItem.EnumerationType = node.Value;
				//Domain
				node = attr.Attributes.GetNamedItem("msprop:IsDomainAttribute");
				if(node != null)
					bIsDomainAtt = (node.Value == "true" || node.Value == "True");
				attItem.IsDomainAttribute = bIsDomainAtt;
				if (bIsDomainAtt) {
					node = attr.Attributes.GetNamedItem("msprop:DomainType");
					if(node != null) {
						string sDomainType = node.Value;
						// The first attribute that names a domain creates it from its own
						// settings; later attributes with the same domain name share that
						// instance.
						if (!this.FrameworkObject.BusinessFramework.Domains.Contains(sDomainType)) {
							Domain d = new Domain(sDomainType);
							// This runs before RightTrim and TreatEmptyAsNull are read below, so a
							// new domain copies whatever those two held before they are assigned.
							d.CopyFromAttribute(attItem);
							this.FrameworkObject.BusinessFramework.Domains[sDomainType] = d;
						}
						attItem.Domain = (Domain)this.FrameworkObject.BusinessFramework.Domains[sDomainType]; 
					}
				}
				//RightTrim
				node = attr.Attributes.GetNamedItem("msprop:RightTrim");
				if(node != null)
					bRightTrim = (node.Value == "true" || node.Value == "True");
				attItem.RightTrim = bRightTrim;
				//TreatEmptyAsNull
				node = attr.Attributes.GetNamedItem("msprop:TreatEmptyAsNull");
				if(node != null)
					bTreatEmptyAsNull = (node.Value == "true" || node.Value == "True");
				attItem.TreatEmptyAsNull = bTreatEmptyAsNull;
				node = attr.Attributes.GetNamedItem("msprop:IsInReader");
				if(node != null)
					bIsInReader = (node.Value == "true" || node.Value == "True");
				attItem.IsInReader = bIsInReader;
				//Regular Expression
				node = attr.Attributes.GetNamedItem("msprop:RegularExpression");
				if(node != null)
					attItem.RegularExpression = node.Value;
				// Every msprop attribute goes in, including the ones already mapped to properties
				// above.
				attItem.CustomProperties = LoadCustomProperties(attr);
				attItem.Level = lvl;
				lvl.Items.Add(attItem);
            }
		}

		/// <summary>
		/// Collects every attribute in the msprop namespace, keyed by local name without its
		/// prefix, with the raw string as the value.
		/// </summary>
		private Hashtable LoadCustomProperties(XmlNode nodeAtt) {
			Hashtable customProperties = new Hashtable();
            foreach (XmlAttribute attr in nodeAtt.Attributes)
            {
                if (attr.NamespaceURI == "urn:schemas-microsoft-com:xml-msprop")
                {
                    customProperties.Add(attr.LocalName, attr.Value);
                }
            }
			return customProperties;
		}

		/// <summary>
		/// Searches child levels depth-first with a case-sensitive name comparison and returns the
		/// first hit; attribute items are not matched.
		/// </summary>
		private Level FindInLevel(Level lvl, string name) {
			
			foreach(IStructureItem item in lvl.Items) {
				if(item.Type == ItemType.Level) {
					if(item.Name == name) {
						return (Level)item;}
					Level found = FindInLevel((Level)item, name);
					if(found != null)
						return found;
				}
			}
			return null; 				 		
		}

		/// <summary>
		/// Only the root is compared without regard to case. For example, "ORDER" finds a root
		/// named "Order", but "LINE" does not find a child named "Line". It requires a loaded
		/// structure, because it reads levels[0].
		/// </summary>
		public Level FindLevel(string idLevel) {
			Level root = (Level)this.levels[0];  //root Level
			if (root.Name.ToUpper() == idLevel.ToUpper())
				return root;
			return FindInLevel(root, idLevel);
		}

		/// <summary>
		/// Scans the flat list and compares LevelName, not Name, without regard to case.
		/// </summary>
		public Level FindLevelByLevelName(string levelName) {
			foreach(Level lvl in this.levels)
				if(lvl.LevelName.ToUpper() == levelName.ToUpper())
					return lvl;
			return null; 				 		
		}

		/// <summary>
		/// Levels are scanned in list order (root first, then depth-first), so when two levels
		/// share an attribute name, the earlier level wins.
		/// </summary>
		public AttributeItem FindAttributeByName(string attributeName) {
			AttributeItem ai;
			foreach (Level lvl in this.Levels) { 
                ai = lvl.FindAttributeByName(attributeName);
                if (ai != null) 
                    return ai; 
            }
			return null; 				 		
		}
		public AttributeItem FindAttributeBySuperTypeName(string attributeSuperTypeName) {
			AttributeItem ai;
			foreach (Level lvl in this.Levels) { 
                ai = lvl.FindAttributeBySuperTypeName(attributeSuperTypeName);
				if (ai != null) 
                    return ai; 
            }
			return null; 				 		
		}
		private void LoadStructure(XmlDocument doc, XmlNamespaceManager nsmgr) {
			XmlNode structure;
			try {
                // Queries that begin with // search the whole document, even when they are run
                // from this node.
                structure = doc.SelectSingleNode("//xs:complexType", nsmgr);
			}
			catch(Exception) {
				throw new Exception("ValleVan Metadata Exception: Can not find Structure element");	
			}
			XmlNode nodeFirstLevel;
			string firstLvlName = "";
			try { 
				// The root level is the element whose ParentLvl is present and empty. If none
				// exists, the null reference is caught and reported as a missing first level.
				nodeFirstLevel = structure.SelectSingleNode("//xs:element[@msprop:ParentLvl='']", nsmgr);
				firstLvlName = nodeFirstLevel.Attributes["name"].Value;
			}
			catch {
				throw new Exception("ValleVan Metadata Exception: There isn't a first Level in the structure");
			}
			try { 
				Level firstLvl = new Level(firstLvlName);
				firstLvl.ParentLevelString = nodeFirstLevel.Attributes["msprop:ParentLvl"].Value;
				XmlNode node  =  nodeFirstLevel.Attributes.GetNamedItem("msprop:Description");
				if (node != null) 
					firstLvl.Description = node.Value;						
				// Editing in the grid stays on unless the attribute is exactly "false" or "False".
				bool bEditInDataGrid = true; 
				node = nodeFirstLevel.Attributes.GetNamedItem("msprop:Vallevan.EditInDataGrid");
				if(node != null) {
					if (node.Value == "false" || node.Value == "False")
						bEditInDataGrid = false;
				}
				firstLvl.EditInDataGrid = bEditInDataGrid;

				firstLvl.CustomProperties = LoadCustomProperties(nodeFirstLevel);

				// The root is added before its children, so it is always levels[0], which
				// RootLevel relies on.
				levels.Add(firstLvl);
				LoadLevel(nodeFirstLevel, firstLvl, nsmgr);
				// Children are the elements whose ParentLvl equals this level's name.
				XmlNodeList nodeListLvl = structure.SelectNodes("//xs:element[@msprop:ParentLvl='" + firstLvlName + "']", nsmgr);
				LoadStructureLevel(nodeListLvl, firstLvl, structure, nsmgr);
			}
			catch(Exception e) {
				throw new Exception("ValleVan Metadata Exception: Error loading Structure. " + e.Message);
			}
		}
		/// <summary>
		/// For each child element, this loads its attributes, adds it to the parent's Items and to
		/// the flat list, then recurses. A root A with children B (which has child D) and C yields
		/// Levels A, B, D, C.
		/// </summary>
		private void LoadStructureLevel(XmlNodeList nodesRestLevel, Level lvl, XmlNode nodeStructure, XmlNamespaceManager nsmgr) {
			if(nodesRestLevel != null) {
				foreach(XmlNode nodeRestLevel in nodesRestLevel) {
					string lvlName = "";					
					if(nodeRestLevel != null) {
						try {
							lvlName = nodeRestLevel.Attributes["name"].Value;
						}
						catch  {
							throw new Exception("ValleVan Metadata Exception: There isn't a name for Level");
						}
						Level nextLvl = new Level(lvlName);
						nextLvl.ParentLevelString = nodeRestLevel.Attributes["msprop:ParentLvl"].Value;
						XmlNode node = nodeRestLevel.Attributes.GetNamedItem("msprop:Description");
						if (node != null) 
							nextLvl.Description = node.Value;
						bool bEditInDataGrid = true; 
						node = nodeRestLevel.Attributes.GetNamedItem("msprop:Vallevan.EditInDataGrid");
						if(node != null) {
							if (node.Value == "false" || node.Value == "False")
								bEditInDataGrid = false;
						}
						nextLvl.EditInDataGrid = bEditInDataGrid;

						nextLvl.CustomProperties = LoadCustomProperties(nodeRestLevel);

						LoadLevel(nodeRestLevel, nextLvl, nsmgr);
						lvl.Items.Add(nextLvl);
                        levels.Add(nextLvl);
						XmlNodeList nodeListLvl = nodeStructure.SelectNodes("//xs:element[@msprop:ParentLvl='" + lvlName + "']", nsmgr);
						LoadStructureLevel(nodeListLvl, nextLvl, nodeStructure, nsmgr);
					}
				}
			}
		}

		/// <summary>
		/// Maps an XSD type plus the optional VallevanType hint to VallevanType; unknown XSD types
		/// fall back to String.
		/// </summary>
		private VallevanType GetDkType(string strValue, XmlNode xmlAtt) {
			if(strValue == "xs:string") {
                if (xmlAtt != null)
                {
                    // With the string hint, "svchar" gives VarChar, "vchar" gives Text and "guid"
                    // gives Guid; any other hint gives String.
                    if (xmlAtt.Value == "svchar")
                    {
                        return VallevanType.VarChar;
                    } else if (xmlAtt.Value == "vchar")
                        {
                            return VallevanType.Text;
                        } else if (xmlAtt.Value == "guid")
	                            {
	                                return VallevanType.Guid;
	                            } else
	                                return VallevanType.String;
                } else
                    return VallevanType.String;
	        } else if(strValue == "xs:int")
            {
				return VallevanType.Int;
		    } else if(strValue == "xs:short")
            {
				return VallevanType.Short;
			} else if(strValue == "xs:double")
            {
				return VallevanType.Double;
			} else if(strValue == "xs:long")
            {
				return VallevanType.Long;
			} else if(strValue == "xs:decimal")
            {
				return VallevanType.Decimal;
			} else if(strValue == "xs:base64Binary")
            {
				return VallevanType.Blob;
			} else if(strValue == "xs:boolean")
            {
				return VallevanType.Boolean;
			} else if(strValue == "xs:dateTime") {
                if (xmlAtt != null)
                {
                    // Only the hint "dtime" gives DateTime; no hint or any other hint gives Date.
                    if (xmlAtt.Value == "dtime")
                    {
                        return VallevanType.DateTime;
                    }
                    else
                    {
                        return VallevanType.Date;
                    }
                }
                else
                    return VallevanType.Date;
		    } else
            {
				    return VallevanType.String;
			}
		}

		/// <summary>
		/// Reads each parameter into an AttributeItem. The name, type, length, decimals and
		/// description attributes are required, and parameters belong to the root level, so this
		/// must run after LoadStructure.
		/// </summary>
		private void LoadParam(XmlDocument doc, XmlNamespaceManager nsmgr) {
			try {
				XmlNode nodeParameters = doc.SelectSingleNode("//dkdata:parameters", nsmgr);
				if(nodeParameters != null) {
					XmlNodeList nodesListParametersAtt = nodeParameters.SelectNodes("./dkdata:parameter", nsmgr);
					foreach (XmlNode attr in nodesListParametersAtt) {
						bool bReadOnly = false;
						bool bIsKey = false;
						bool bIsEnumeration = false;
						bool bIsArray = false;
						XmlNode node = attr.Attributes.GetNamedItem("dkdata:isKey");
                         if (node != null)
                         {
                             bIsKey = (node.Value == "true" || node.Value == "True");
                         }
						 node = attr.Attributes.GetNamedItem("dkdata:readonly");
                         if (node != null)
                         {
                             bReadOnly = (node.Value == "true" || node.Value == "True");
                         }
	                     // The base type comes from the unprefixed type attribute, with
	                     // dkdata:type as the hint for GetDkType.
	                     AttributeItem attItem = new AttributeItem( attr.Attributes["name"].Value, bIsKey, bReadOnly);
	                     node = attr.Attributes.GetNamedItem("dkdata:type");
	                     attItem.DataType = GetDkType(attr.Attributes["type"].Value, node);
	                     attItem.Length = Int32.Parse(attr.Attributes["dkdata:length"].Value, System.Globalization.CultureInfo.InvariantCulture);
	                     if (attItem.DataType == VallevanType.Guid)
	                         attItem.Length = 36;
	                     attItem.Decimals = Int32.Parse(attr.Attributes["dkdata:decimals"].Value, System.Globalization.CultureInfo.InvariantCulture);
	                     attItem.Description = attr.Attributes["dkdata:description"].Value;
	                     node = attr.Attributes.GetNamedItem("dkdata:isenumeration");
	                     if (node != null)
	                         bIsEnumeration = (node.Value == "true" || node.Value == "True");
	                     attItem.IsEnumeration = bIsEnumeration;
	                     node = attr.Attributes.GetNamedItem("dkdata:enumerationtype");
	                     if (node != null)
	                         attItem.EnumerationType = node.Value;

	                     node = attr.Attributes.GetNamedItem("dkdata:isArray");
	                     if (node != null)
	                         bIsArray = (node.Value == "true" || node.Value == "True");
	                     attItem.IsArray = bIsArray;
						 node = attr.Attributes.GetNamedItem("dkdata:basedon");
                         if (node != null)
                         {
                            attItem.BasedOn = node.Value;
                         }

						 attItem.Level = this.RootLevel;
                         attItem.CustomProperties = LoadCustomProperties(attr);
                         param.Add(attItem);
		 			}
				}
			}
			catch(Exception e) {
				throw new Exception("ValleVan Metadata Exception: Can not load parameters. " + e.Message);
			}			
		}

        /// <summary>
        /// Resolves relation attribute names against the loaded levels. Unknown names become
        /// placeholder attributes (not key, not read-only), except in foreignTableAttributes, where
        /// they are dropped. Foreign-key parameters always become new placeholders.
        /// </summary>
        private void LoadRelation(XmlDocument doc, XmlNamespaceManager nsmgr)
        {
			try { 
				XmlNode nodeRelations = doc.SelectSingleNode("//dkdata:relations", nsmgr);
				if(nodeRelations != null) {
					XmlNodeList nodesOneToMany = nodeRelations.SelectNodes("./dkdata:oneToMany/dkdata:relation", nsmgr);
					foreach (XmlNode nodeOneToMany in nodesOneToMany) {
						OneToMany oneToMany = new OneToMany(
							nodeOneToMany.Attributes["name"].Value, 
							nodeOneToMany.Attributes["dkdata:Description"].Value, 
							nodeOneToMany.Attributes["dkdata:DataSetName"].Value,
							nodeOneToMany.Attributes["dkdata:DataAdapterName"].Value);
						XmlNodeList nodeListAttr = nodeOneToMany.SelectNodes("./dkdata:attribute", nsmgr);
						foreach(XmlNode node in nodeListAttr) {
							AttributeItem ai = FindAttributeByName(node.Attributes["name"].Value);
							if (ai == null)
								ai = new AttributeItem(node.Attributes["name"].Value, false, false);
							oneToMany.Keys.Add(ai);
						}
						oneToManys.Add(oneToMany);
					}
					XmlNodeList nodesManyToOne = nodeRelations.SelectNodes("./dkdata:manyToOne/dkdata:relation", nsmgr);
					foreach (XmlNode nodeManyToOne in nodesManyToOne) {
						// The last argument is derived from the adapter name, so "OrderAdapter"
						// gives "IOrderAdapter".
						ManyToOne manyToOne = new ManyToOne(
							nodeManyToOne.Attributes["name"].Value, 
							nodeManyToOne.Attributes["dkdata:BusinessComponent"].Value,
							nodeManyToOne.Attributes["dkdata:Description"].Value, 
							nodeManyToOne.Attributes["dkdata:DataSetName"].Value, 
							nodeManyToOne.Attributes["dkdata:DataAdapterName"].Value, 
							"I" + nodeManyToOne.Attributes["dkdata:DataAdapterName"].Value);
						XmlNodeList nodeListAttr = nodeManyToOne.SelectNodes("./dkdata:foreignKey/dkdata:attribute", nsmgr);
						foreach(XmlNode node in nodeListAttr) {
							AttributeItem ai = FindAttributeByName(node.Attributes["name"].Value);
							if (ai == null)
								ai = new AttributeItem(node.Attributes["name"].Value, false, false);
							manyToOne.ForeignKeys.Add(ai);
						}
						nodeListAttr = nodeManyToOne.SelectNodes("./dkdata:foreignTableAttributes/dkdata:attribute", nsmgr);
						foreach(XmlNode node in nodeListAttr) {
							AttributeItem ai = FindAttributeByName(node.Attributes["name"].Value);
							if (ai != null)
								manyToOne.ForeignTableItems.Add(ai);
						}
						nodeListAttr = nodeManyToOne.SelectNodes("./dkdata:foreignKey/dkdata:parameter", nsmgr);
						foreach(XmlNode node in nodeListAttr) {
							AttributeItem ai = new AttributeItem(node.Attributes["name"].Value, false, false);
							manyToOne.ForeignKeys.Add(ai);
						}
						nodeListAttr = nodeManyToOne.SelectNodes("./dkdata:foreignTablePrimaryKey/dkdata:attribute", nsmgr);
						foreach(XmlNode node in nodeListAttr) {
							AttributeItem ai = FindAttributeByName(node.Attributes["name"].Value);
							if (ai == null)
								ai = new AttributeItem(node.Attributes["name"].Value, false, false);
							manyToOne.ForeignTablePrimaryKey.Add(ai);
						}
						manyToOnes.Add(manyToOne.Name, manyToOne);
					}
				}
			}
			catch(Exception e) {
				throw new Exception("ValleVan Metadata Exception: Can not load relations. " + e.Message);
			}				
		}

        /// <summary>
        /// A role without a name is stored as an empty string, so the list count always equals the
        /// number of role elements.
        /// </summary>
        private void LoadRoles(XmlDocument doc, XmlNamespaceManager nsmgr)
        {
			try { 
				XmlNode nodeRoles = doc.SelectSingleNode("//dkdata:roles", nsmgr);
				if(nodeRoles != null) {
					XmlNodeList nodesRoles = nodeRoles.SelectNodes("./dkdata:role", nsmgr);
					foreach (XmlNode nodeRole in nodesRoles) {
						string role = "";
						XmlNode nodeName = nodeRole.Attributes.GetNamedItem("name");
						if (nodeName != null) {
							role= nodeName.Value;
						}
						roles.Add(role);
					}
				}
			}
			catch(Exception e) {
				throw new Exception("ValleVan Metadata Exception: Can not load object roles. " + e.Message);
			}				
		}
		/// <summary>
		/// Builds lookups from key attributes and typed parameters; unknown key names and unknown
		/// attribute parameters become placeholder attributes.
		/// </summary>
		private void LoadLookupInfo(XmlDocument doc, XmlNamespaceManager nsmgr) {
			try { 
				XmlNode nodeRelations = doc.SelectSingleNode("//dkdata:LookupInfo", nsmgr);
				if(nodeRelations != null) {
					XmlNodeList nodesLookup = nodeRelations.SelectNodes("./dkdata:Lookup", nsmgr);
					foreach (XmlNode nodeLookup in nodesLookup) {
						LookupInfo lookupInfo = new LookupInfo(
							nodeLookup.Attributes["dkdata:DataProvider"].Value, 
							nodeLookup.Attributes["dkdata:DataProvider"].Value);
						XmlNodeList nodeListAttr = nodeLookup.SelectNodes("./dkdata:LookupKey/dkdata:Attribute", nsmgr);
						foreach(XmlNode node in nodeListAttr) {
							AttributeItem ai = FindAttributeByName(node.Attributes["name"].Value);
							if (ai == null)
								ai = new AttributeItem(node.Attributes["name"].Value, false, false);
							lookupInfo.LookupKeys.Add(ai);
						}
						XmlNodeList nodeListParameters = nodeLookup.SelectNodes("./dkdata:LookupParameters/dkdata:LookupParameter", nsmgr);
						foreach(XmlNode node in nodeListParameters) {
							LookupInfoParameter lookupInfoParameter = new LookupInfoParameter(node.Attributes["dkdata:ParameterType"].Value, node.Attributes["Value"].Value);
							// Only Attribute-typed parameters are linked to an AttributeItem;
							// other kinds keep just their value.
							if (lookupInfoParameter.ParameterType == LookupParameterType.Attribute) {
								AttributeItem ai = FindAttributeByName(lookupInfoParameter.ParameterValue);
								if (ai == null)
									ai = new AttributeItem(lookupInfoParameter.ParameterValue, false, false);
								lookupInfoParameter.AttributeItem = ai;
							}
							lookupInfo.LookupParameters.Add(lookupInfoParameter);

						}
						lookupInfos.Add(lookupInfo);
					}
				}
			}
			catch(Exception e) {
				throw new Exception("ValleVan Metadata Exception: Can not load lookup relations. " + e.Message);
			}				
		}
		/// <summary>
		/// Has the same shape as the many-to-one relations, except that unknown
		/// foreignTableAttributes names become placeholders instead of being dropped.
		/// </summary>
		private void LoadObjectLinks(XmlDocument doc, XmlNamespaceManager nsmgr) {
			try { 
				XmlNode nodeObjectLinks = doc.SelectSingleNode("//dkdata:objectLinks", nsmgr);
				if(nodeObjectLinks != null) {
					XmlNodeList nodesRelation = nodeObjectLinks.SelectNodes("./dkdata:relation", nsmgr);
					foreach (XmlNode nodeRelation in nodesRelation) {
						ManyToOne manyToOne = new ManyToOne(
							nodeRelation.Attributes["name"].Value, 
							nodeRelation.Attributes["dkdata:BusinessComponent"].Value,
							nodeRelation.Attributes["dkdata:Description"].Value, 
							nodeRelation.Attributes["dkdata:DataSetName"].Value, 
							nodeRelation.Attributes["dkdata:DataAdapterName"].Value, 
							"I" + nodeRelation.Attributes["dkdata:DataAdapterName"].Value);
						XmlNodeList nodeListAttr = nodeRelation.SelectNodes("./dkdata:foreignKey/dkdata:attribute", nsmgr);
						foreach(XmlNode node in nodeListAttr) {
							AttributeItem ai = FindAttributeByName(node.Attributes["name"].Value);
							if (ai == null)
								ai = new AttributeItem(node.Attributes["name"].Value, false, false);
							manyToOne.ForeignKeys.Add(ai);
						}
						nodeListAttr = nodeRelation.SelectNodes("./dkdata:foreignTableAttributes/dkdata:attribute", nsmgr);
						foreach(XmlNode node in nodeListAttr) {
							AttributeItem ai = FindAttributeByName(node.Attributes["name"].Value);
							if (ai == null)
								ai = new AttributeItem(node.Attributes["name"].Value, false, false);
							manyToOne.ForeignTableItems.Add(ai);
						}
						nodeListAttr = nodeRelation.SelectNodes("./dkdata:foreignTablePrimaryKey/dkdata:attribute", nsmgr);
						foreach(XmlNode node in nodeListAttr) {
							AttributeItem ai = FindAttributeByName(node.Attributes["name"].Value);
							if (ai == null)
								ai = new AttributeItem(node.Attributes["name"].Value, false, false);
							manyToOne.ForeignTablePrimaryKey.Add(ai);
						}
						// The indexer assignment lets a later link with the same name replace an
						// earlier one.
						objectLinks[manyToOne.Name] = manyToOne;
					}
				}
			}
			catch(Exception e) {
				throw new Exception("ValleVan Metadata Exception: Can not load object links relations. " + e.Message);
			}				
		}
		/// <summary>
		/// Attaches each dependency to its formula attribute and also collects it. Dependencies on
		/// unknown formula attributes are skipped, while unknown input names become placeholders.
		/// </summary>
		private void LoadFormulaDependencies(XmlDocument doc, XmlNamespaceManager nsmgr) {
			try { 
				XmlNode nodeDependencies = doc.SelectSingleNode("//dkdata:Dependencies", nsmgr);
				if(nodeDependencies != null) {
					XmlNodeList nodesDependency = nodeDependencies.SelectNodes("./dkdata:Dependency", nsmgr);
					foreach (XmlNode nodeDependency in nodesDependency) {
						string sFormulaAttributeName = nodeDependency.Attributes["name"].Value;
						AttributeItem formulaAttribute = this.FindAttributeByName(sFormulaAttributeName);
						if (formulaAttribute != null) {
							formulaAttribute.FormulaDependency = new FormulaDependency();
							formulaAttribute.FormulaDependency.FormulaAttribute = formulaAttribute;
							XmlNodeList nodeListAttr = nodeDependency.SelectNodes("./dkdata:attribute", nsmgr);
							foreach(XmlNode node in nodeListAttr) {
								AttributeItem ai = this.FindAttributeByName(node.Attributes["name"].Value);
								if (ai == null)
									ai = new AttributeItem(node.Attributes["name"].Value, false, false);
								formulaAttribute.FormulaDependency.FormulaDependencyAttributes.Add(ai);
							}
							// If the same formula attribute appears twice, the attribute keeps
							// only the second dependency, but both remain in the list.
							this.formulaDependencies.Add(formulaAttribute.FormulaDependency);
						}
					}
				}
			}
			catch(Exception e) {
				throw new Exception("ValleVan Metadata Exception: Can not load formula dependencies. " + e.Message);
			}				
		}

        //Public Properties
        public Level RootLevel
        {
			// Valid only after LoadStructure, which always puts the root first.
			get {
				return (Level)Levels[0];
			}
		}

		public bool HasNestedLevels {
			get {
				// Counts levels at every depth; a root with one child gives 2, which is true.
				return this.Levels.Count > 1;
			}
		}

		public bool HasMoreThanOneNestedLevel {
			get {
				// True for a root with two children and also for a chain of three levels.
				return this.Levels.Count > 2;
			}
		}

		/// <summary>
		/// Counts only the root's direct child levels, so a chain root→A→B gives 1, which is false.
		/// </summary>
		public bool HasMoreThanOneRootNestedLevel {
			get {
				int childrenCount = 0;
				foreach (Level oneChildLevel in this.RootLevel.LevelItems) {
					string oneChildName = oneChildLevel.Name;
					childrenCount ++;
				}
				return (childrenCount >= 2);
			}
		}
		public bool LowCardinality {
			get {
				// A missing attribute leaves the field null, which reads as false.
				return (this.lowCardinality == "true" || this.lowCardinality == "True");
			}
		}
		/// <summary>
		/// Picks the description attribute in three steps: the root attribute named by the
		/// Vallevan.DescriptionAttribute property, then the first root attribute flagged
		/// IsDescription without a many-to-one prompt, then any attribute flagged IsDescription.
		/// Returns null if none applies.
		/// </summary>
		public AttributeItem DescriptionItem {
			get {
				if (this.CustomProperties["Vallevan.DescriptionAttribute"] != null && this.CustomProperties["Vallevan.DescriptionAttribute"].ToString().Length > 0) {
					AttributeItem attDescriptionAttribute = this.RootLevel.FindAttributeByName(this.CustomProperties["Vallevan.DescriptionAttribute"].ToString());
					if (attDescriptionAttribute != null)
						return attDescriptionAttribute;
				}
				foreach(AttributeItem ai in this.RootLevel.AttributeItems) {
					// ToLower makes the flag test ignore case here, unlike the schema flags read
					// during loading.
					if ((ai.GetCustomPropertyNotNull("Vallevan.IsDescription").ToLower() == "true") && (ai.FindManyToOneForeignItemPrompt == null))
						return ai;
				}
				foreach(AttributeItem ai in this.RootLevel.AttributeItems) {
					if (ai.GetCustomPropertyNotNull("Vallevan.IsDescription").ToLower() == "true")
						return ai;
				}
				return null;
			}
		}
        public ArrayList Levels
        {
			get {
				return levels;
			}
		}

		public ArrayList ParameterCollection {
			get {
				return param;
			}		
		}
        /// <summary>
        /// Builds a new list on each read, holding the parameters whose Vallevan.FixedValue
        /// property is empty.
        /// </summary>
        public ArrayList ParameterNotFixedValueCollection {
			get {
				ArrayList nfvParams = new ArrayList();
				foreach(AttributeItem ai in this.ParameterCollection) {
					if (ai.GetCustomPropertyNotNull("Vallevan.FixedValue").Length == 0)
						nfvParams.Add(ai);
				}
				return nfvParams;
			}		
		}  
        public ArrayList Roles
        {
			get {
				return roles;
			}
		}
		public ArrayList OneToManyCollection {
			get {
				return oneToManys;
			}
		}
		/// <summary>
		/// Returns a new sorted copy on each read, so sorting never reorders OneToManyCollection
		/// itself.
		/// </summary>
		public ArrayList OneToManyDescriptionSortCollection {
			get {
				ArrayList arl = new ArrayList();
				foreach (OneToMany iOneToMany in this.FrameworkObject.Metadata.OneToManyCollection)
				{
					arl.Add(iOneToMany);
				}
				arl.Sort(new OneToManyBCDescriptionSorter());
				return arl;
			}
		}
		/// <summary>
		/// Built once on first read and then reused; relations added to OneToManyCollection later
		/// do not appear.
		/// </summary>
		public List<OneToMany> OneToManyDescriptionSortFilteredCollection {
			get {
				if (this.oneToManyListSortFiltered == null)
				{
					this.oneToManyListSortFiltered = new List<OneToMany>();
					foreach (OneToMany iOneToMany in this.FrameworkObject.Metadata.OneToManyCollection)
					{
						// Relations whose business component name is in the FrameworkObject's
						// hidden list are left out.
						if (! this.FrameworkObject.BusinessComponentNamesHiddenInRelations.Contains(iOneToMany.BusinessComponentObject.ObjectName))
							this.oneToManyListSortFiltered.Add(iOneToMany);
					}
					this.oneToManyListSortFiltered.Sort(new OneToManyBCDescriptionGenericSorter());
				}
				return this.oneToManyListSortFiltered;
			}
		}
		public Hashtable ManyToOneCollection {
			get {
				return manyToOnes;
			}
		}
		public ArrayList LookupInfoCollection {
			get {
				return lookupInfos;
			}
		}
		/// <summary>
		/// Holds the msprop attributes of the object's top element; it is null until
		/// LoadInformation has run.
		/// </summary>
		public Hashtable CustomProperties {
			get {
				return customProperties;
			}
		}
		public Hashtable ObjectLinksCollection {
			get {
				return objectLinks;
			}
		}
		public List<FormulaDependency> FormulaDependenciesCollection {
			get {
				return formulaDependencies;
			}
		}
		public string ObjectName {
			get {
				return objName;
			}
			set {
				objName = value;
			}
		}
		public string ObjectDescription {
			get {
				return objDsc;
			}
			set {
				objDsc = value;
			}
		}
		public string NameSpace {
			get {
				return nameSpace;
			}
			set {
				nameSpace = value;
			}
		}
		public string DataSetName {
			get {
				return dataSetName;
			}
			set {
				dataSetName = value;
			}
		}
		public string DataAdapterName {
			get {
				return dataAdapterName;
			}
			set {
				dataAdapterName = value;
			}
		}
		public string AssemblyName {
			get {
				return this.nameAssembly;
			}
			set {
				this.nameAssembly = value;
			}
		}
		public string ObjectPath {
			get {
				return this.m_ObjectPath;
			}
			set {
				this.m_ObjectPath = value;
			}
		}
        public FrameworkObject FrameworkObject {
            get { return this.m_FrameworkObject; }
            set { this.m_FrameworkObject = value; }
        }
    }
}
