/*
 * Opens a knowledge base through MyKnowledgeBase, can merge an export file into it, and copies its
 * tables into two parallel models. One is a GXTable tree and the other a DBTable tree, and both
 * are added to DVGSystemClass.Instance. OpenKB must succeed before Consolidate or
 * LoadKBInformation do anything, because both check kbOpened; the length getters and setters use
 * kb directly. While tables load, currentDataview is shared state. LoadKBInformation sets it for
 * each table, and the attribute, foreign key, index and index-attribute loaders read it to replace
 * KB names with dataview external names. The open, close, consolidate and load methods pass
 * exceptions to HandleError instead of rethrowing them.
 */
using System;
using System.Text;
using Jalnora.KnowledgeBase;
using Jalnora.KnowledgeBase.Collections;
using Jalnora.KnowledgeBase.Objects;
using Jalnora.ReverseEngineering.Config;
using Jalnora.ReverseEngineering.Config.Logger;
using Jalnora.ReverseEngineering.Config.Util;
using Jalnora.ReverseEngineering.KBase;
using Jalnora.ReverseEngineering.Core.DB;
using Jalnora.ReverseEngineering.Core.GX;
using Jalnora.ReverseEngineering.Core.Util;

namespace Jalnora.ReverseEngineering.Core.GX
{
	public class GXKnowledgeBaseLoader : IGXKnowledgeBaseLoader, Jalnora.ReverseEngineering.KBase.IRuntimeListener
	{
		/// <summary>
		/// Created on the first OpenKB and kept afterwards. A later OpenKB, even with a different
		/// path, reuses this instance.
		/// </summary>
		private MyKnowledgeBase kb;
		/// <summary>
		/// The dataview of the table being loaded, or null when that table has none. It is
		/// reassigned for each table in LoadKBInformation before the per-table loaders run.
		/// </summary>
		private Jalnora.ReverseEngineering.KBase.GXDataView currentDataview;
		/// <summary>
		/// Set to true only after kb.Open succeeds, and cleared by CloseKB. It gates Consolidate
		/// and LoadKBInformation.
		/// </summary>
		private bool kbOpened;

		public GXKnowledgeBaseLoader()
		{
			this.kb = null;
			this.kbOpened = false;
		}

		#region KB Methods

		/// <summary>
		/// kbOpened is reset first, so an open that fails or is skipped leaves it false. If
		/// TestProvider returns false, the KB stays closed and no error is reported.
		/// </summary>
		public void OpenKB(string kbPath)
		{
			kbOpened = false;
			try
			{
				if (Log.IsDebugEnabled)
				{
					Log.Debug("Opening " + ProductData.Project);
				}

				if (kb == null)
				{
					kb = new MyKnowledgeBase(kbPath);
					// The runtime listener is turned off for every product but VALLEVAN, yet this
					// loader is still registered to receive messages.
					if (DVGSystemClass.Product != DVGSystemClass.Products.VALLEVAN) 
					{
						kb.UseListener = false;
					}
					// Registration sits inside the kb == null branch, so this loader is added as a
					// runtime listener only once, however many times OpenKB is called.
					kb.RuntimeListeners.Add(this) ;
				}

				if (!kbOpened)
				{
					if (Log.IsDebugEnabled)
					{
						Log.Debug("Testing provider");
					}

					if (kb.TestProvider())
					{
						kb.Open();
						if (Log.IsDebugEnabled)
						{
							Log.Debug(ProductData.Project + " opened successfuly");
						}
						kbOpened = true;
					}
				}
			}
			catch (Exception ex)
			{
				string message = "Error opening " + ProductData.Project;
				if (Log.IsDebugEnabled) 
				{
					Log.Error(message, ex);
				}
				DVGSystemClass.Instance.HandleError(message, ex);
			}
		}

		/// <summary>
		/// kbOpened is cleared only after kb.Close returns. If Close throws, the flag keeps its
		/// previous value.
		/// </summary>
		public void CloseKB()
		{
			try
			{
				if (Log.IsDebugEnabled)
				{
					Log.Debug("Closing " + ProductData.Project);
				}

				kb.Close();

				if (Log.IsDebugEnabled)
				{
					Log.Debug(ProductData.Project + " Closed successfuly");
				}

				kbOpened = false;

			}
			catch (Exception ex)
			{
				string message = "Error closing " + ProductData.Project;
				if (Log.IsDebugEnabled) 
				{
					Log.Error(message, ex);
				}
				DVGSystemClass.Instance.HandleError(message, ex);
			}
		}

		/// <summary>
		/// Passes -1 for every length, which fails the "&gt; 0" checks, so no length is changed.
		/// </summary>
		public void Consolidate(string xpzPath)
		{
			Consolidate(xpzPath, -1, -1, -1);
		}

		/// <summary>
		/// Each length is raised only when the argument is positive and larger than the KB's
		/// current value, so lengths never shrink here. For example, attNameLen 30 against a
		/// current 20 sets 30, while 15 or -1 leaves 20. Nothing happens unless the KB is open.
		/// </summary>
		public void Consolidate(string xpzPath, int attNameLen, int tblNameLen, int objNameLen)
		{
			if (kbOpened)
			{

				try
				{
					if(Log.IsDebugEnabled) 
					{
						Log.Debug("Consolidating export file");
					}

					if (attNameLen > 0 && kb.AttributeNameLength < attNameLen)
					{
					    kb.AttributeNameLength = attNameLen;
						if (Log.IsDebugEnabled) 
						{
							Log.Debug("Attribute Name Length was changed to: " + attNameLen);
						}
		
					}

					if (tblNameLen > 0 && kb.TableNameLength < tblNameLen)
					{
				        kb.TableNameLength = tblNameLen;
						if (Log.IsDebugEnabled) 
						{
							Log.Debug("Table Name Length was changed to: " + tblNameLen);
						}
					}

					if (objNameLen > 0 && kb.ObjectNameLength < objNameLen)
					{
				        kb.ObjectNameLength = objNameLen;
						if (Log.IsDebugEnabled) 
						{
							Log.Debug("Object Name Length was changed to: " + objNameLen);
						}
					}

					// The backup overload runs only when connected, the backup setting is on and
					// the product is not VALLEVAN.
					if (DVGSystemClass.Instance.KBConnected && DVGSystemClass.Instance.Settings.BackupBeforeConsolidate && DVGSystemClass.Product != DVGSystemClass.Products.VALLEVAN) 
					{
						kb.ConsolidateFile(xpzPath, true);
					}
					else 
					{
						kb.ConsolidateFile(xpzPath);
					}

					if (Log.IsDebugEnabled) 
					{
						Log.Debug("Export file consolidated successfuly");
					}
				}
				catch (Exception ex)
				{
					if (Log.IsDebugEnabled) 
					{
						Log.Error("Error consolidating file", ex);
					}
					DVGSystemClass.Instance.HandleError("Error consolidating file", ex);
				}
			}
		}

		/// <summary>
		/// Uses the same kb.GetTables call as LoadKBInformation. kb must already have been created
		/// by OpenKB.
		/// </summary>
		public bool IsKBEmpty()
		{
			return kb.GetTables().Count == 0;
		}

		public bool IsTrialVersion()
		{
			return kb.KBType == MyKnowledgeBase.KnowledgeBaseTypes.Trial;	
		}
		
		/// <summary>
		/// These setters assign the value directly, so unlike Consolidate they can also lower a
		/// length.
		/// </summary>
		public void SetKBObjectNameLength(int newLength)
		{
			kb.ObjectNameLength = newLength;
		}
		
		public int GetKBObjectNameLength()
		{
			return kb.ObjectNameLength;
		}
		
		public void SetKBTableNameLength(int newLength)
		{
			kb.TableNameLength = newLength;
		}
		
		public int GetKBTableNameLength()
		{
			return kb.TableNameLength;
		}
		
		public void SetKBAttributeNameLength(int newLength)
		{
			kb.AttributeNameLength = newLength;
		}
		
		public int GetKBAttributeNameLength()
		{
			return kb.AttributeNameLength;
		}
		
		public void SetKBMaxNumericLength(int newMax)
		{
			kb.MaxNumericLength = newMax;
		}
		
		public int GetKBMaxNumericLength()
		{
			return kb.MaxNumericLength;
		}

		/// <summary>
		/// Asks the KB when one exists. Before OpenKB has created it, the method falls back to
		/// Encoding.Default's Windows code page. It treats 932 (Japanese), 936 (Simplified Chinese)
		/// and 950 (Traditional Chinese) as Asian and everything else as not.
		/// </summary>
		public bool KBHasAsianCodepage()
		{
			if(kb != null) 
			{
				return kb.HasAsianCodepage();
			}
			else 
			{
				Encoding defaultEncoding = Encoding.Default;
				switch(defaultEncoding.WindowsCodePage) 
				{
					case 932:
						return true;
					case 936:
						return true;
					case 950:
						return true;
					default:
						return false;
				}
			}
		}

		#endregion
		
		#region Load Info
		
		/// <summary>
		/// For each KB table, builds a GXTable and a DBTable. Both are named after the table's
		/// dataview external name if a dataview exists, otherwise after the KB table name. They are
		/// added to GXObjectsFromKB and DBObjectsFromKB, then filled with attributes, foreign keys
		/// and indexes. Attributes must load before foreign keys, because LoadTableForeignKeys
		/// looks up each foreign key attribute by name in dvgTable in order to flag it.
		/// </summary>
		public void LoadKBInformation()
		{
			if (kbOpened)
			{
			    try
				{
					DVGSystemClass.Instance.StartListeners();

					// Get tables
					GXTable dvgTable;
					DBTable dvgDBTable;
					string message = "Reading " + ProductData.Project + " Tables...";
					if (Log.IsDebugEnabled)
					{
						Log.Debug(message);
					}
					DVGSystemClass.Instance.NotifyProcessNoProgress(message);
					GxObjectCollection tables = kb.GetTables();

					// Listeners are stopped while the process name is announced. They are started
					// again, and given the table count, before the per-table progress messages.
					DVGSystemClass.Instance.StopListeners();

					DVGSystemClass.Instance.NotifyProcessName("Reading tables information");
					
					DVGSystemClass.Instance.StartListeners();
					DVGSystemClass.Instance.NotifyObjectsQuantity(tables.Count);
					foreach(Jalnora.KnowledgeBase.Objects.GXTable tableFromKB in tables)
					{

						dvgTable = new GXTable();
						dvgTable.LoadedFormKB = true;
						dvgDBTable = new DBTable();
						dvgDBTable.LoadedFormKB = true;

						// Overwrites the shared currentDataview for this table. The three loaders
						// called below read it, so they must run within this same iteration.
						currentDataview = kb.GetDataviewForTable(tableFromKB.Name);
						if (currentDataview != null)
						{
							dvgTable.Name = currentDataview.ExternalName;
							dvgDBTable.Name = currentDataview.ExternalName;
							dvgDBTable.HasDataviewInKB = true;
						}
						else
						{
							dvgTable.Name = tableFromKB.Name;
							dvgDBTable.Name = tableFromKB.Name;
						}
						
						DVGSystemClass.Instance.NotifyListenersAboutObject("Reading " + dvgTable.Name + "...");
						if (Log.IsDebugEnabled) 
						{
							Log.Debug("Reading table " + dvgTable.Name);
						}
						
						// The DB table's external name equals its name, which may be the dataview
						// external name chosen above.
						dvgDBTable.ExternalName = dvgDBTable.Name;

						// Tables are registered before their children are loaded. If a child
						// loader throws, the table stays in both collections partly filled, and
						// the catch below ends the loop for the remaining tables.
						DVGSystemClass.Instance.GXObjectsFromKB.Add(dvgTable);
						DVGSystemClass.Instance.DBObjectsFromKB.Add(dvgDBTable);

						// Load Table Attributes
						LoadTableAttributes(dvgTable, dvgDBTable, tableFromKB);
						// Load Table ForeignKeys
						LoadTableForeignKeys(dvgTable, dvgDBTable, tableFromKB);
						// Load Table Indexes
						LoadTableIndexes(dvgTable, dvgDBTable, tableFromKB);

					}
					DVGSystemClass.Instance.StopListeners();
				}
				catch (Exception ex)
				{
					string message = "Error reading " + ProductData.Project + " information";
					if (Log.IsDebugEnabled) 
					{
						Log.Error(message, ex);
					}
					DVGSystemClass.Instance.HandleError(message, ex);
				}	
			}
		}

		/// <summary>
		/// Builds one GXAttribute and one matching DBAttribute for each KB table attribute, in KB
		/// order. The name is the dataview attribute's ExtName when the table has a dataview that
		/// maps this attribute; otherwise it is the KB attribute name. The DB copy uses that name
		/// as both its name and its external name.
		/// </summary>
		private void LoadTableAttributes(GXTable dvgTable, DBTable dvgDBTable, Jalnora.KnowledgeBase.Objects.GXTable kbTable)
		{
			if (Log.IsDebugEnabled) 
			{
				Log.Debug("Reading " + dvgTable.Name + " attributes");
			}
			GXAttribute dvgAtt;
			GXDataType dvgAttDT;
			DBAttribute dvgDBAtt;
			DBDataType dvgDBAttDT;
			foreach(Jalnora.KnowledgeBase.Objects.GXTableAttribute kbAttfromTbl in kb.GetTableAttributes(kbTable))
			{

				dvgAtt = new GXAttribute();
				dvgAtt.LoadedFormKB = true;

				if (currentDataview != null)
				{
					GXDVAttribute currentDVAtt = currentDataview.GetAttribute(kbAttfromTbl.Attribute.Name);
					if (currentDVAtt != null) 
					{
						dvgAtt.Name = currentDVAtt.ExtName;
					}
					else
					{
						dvgAtt.Name = kbAttfromTbl.Attribute.Name;
					}
				}
				else
				{
					dvgAtt.Name = kbAttfromTbl.Attribute.Name;
				}

				dvgAtt.IsPrimaryKey = kbAttfromTbl.IsKey;

				dvgAtt.DataType = new GXDataType();

				dvgAttDT = dvgAtt.DataType; 
				// The type comes back as a string from kb.GetGXStringType. The DB copy reuses the
				// same string as its type name through dvgAttDT.
				dvgAtt.DataType.Type = kb.GetGXStringType(kbAttfromTbl.Attribute);
				dvgAtt.DataType.Length = kbAttfromTbl.Attribute.Length;
				dvgAtt.DataType.Decimals = kbAttfromTbl.Attribute.Decimals;

				dvgAtt.AllowNulls = kbAttfromTbl.AllowNull;
				dvgAtt.Description = kbAttfromTbl.Attribute.Description;

				dvgTable.Attributes.Add(dvgAtt);

				dvgDBAtt = new DBAttribute();
				if (Log.IsDebugEnabled) 
				{
					Log.Debug("Reading attribute " + dvgAtt.Name);
				}
				dvgDBAtt.Name = dvgAtt.Name;
				dvgDBAtt.ExternalName = dvgAtt.Name;
				dvgDBAtt.Description = dvgAtt.Description;
				dvgDBAtt.LoadedFormKB = true;
				dvgDBAtt.IsPrimaryKey = kbAttfromTbl.IsKey;
				// Foreign keys are loaded after attributes, so this copies whatever a new
				// GXAttribute starts with, not the flag that LoadTableForeignKeys later sets on
				// dvgAtt.
				dvgDBAtt.IsForeignKey = dvgAtt.IsForeignKey;

				dvgDBAtt.Type = new DBDataType();
				dvgDBAttDT = dvgDBAtt.Type;

				dvgDBAttDT.Name = dvgAttDT.Type;
				dvgDBAttDT.Length = kbAttfromTbl.Attribute.Length;
				dvgDBAttDT.Decimals = kbAttfromTbl.Attribute.Decimals;

				dvgDBAtt.AllowNulls = kbAttfromTbl.AllowNull;

				dvgDBTable.Attributes.Add(dvgDBAtt);
			}
		}
		
		/// <summary>
		/// Turns each subordination of the table into a DBForeignKey, keyed by the subordination Id
		/// and named after the referenced table. The referenced table's name is its dataview
		/// external name when it has a non-empty one. For each attribute pair, the local name is
		/// mapped through currentDataview and the referenced name through the super table's
		/// dataview.
		/// </summary>
		private void LoadTableForeignKeys(GXTable dvgTable, DBTable dvgDBTable, Jalnora.KnowledgeBase.Objects.GXTable kbTable)
		{
			GXSubordinationCollection subordinations = kb.GetTableSubordinations(kbTable);
			if (Log.IsDebugEnabled) 
			{
				Log.Debug("Reading " + dvgTable.Name + " foreign keys");
			}
			if (subordinations.Count > 0)
			{
				// Computed once per table, because currentDataview does not change while this
				// table's subordinations are read.
				bool currenDVExist = (currentDataview != null);
				foreach (GXSubordination subord in subordinations)
				{
					Jalnora.ReverseEngineering.KBase.GXDataView subordDataView = kb.GetDataviewForTable(subord.SuperTable.Name);
					bool subordDVExist = (subordDataView != null);

					string subordSupertableName;
					// Get foreign key subordination super table name (may or not be a dataview)					
					subordSupertableName = subord.SuperTable.Name;
					// A dataview with an empty external name keeps the KB table name.
					if (subordDVExist && !subordDataView.ExternalName.Equals(""))
					{
						subordSupertableName = subordDataView.ExternalName;				
					}

					if (Log.IsDebugEnabled) 
					{
						Log.Debug("Reading foreign key to " + subordSupertableName);
					}
					DBForeignKey dvgDBFk = new DBForeignKey(subord.Id,subordSupertableName);
					foreach (GXSubordinationAttribute subordAtt in subord.Attributes)
					{
						string attName = subordAtt.SubAttribute.Name;
						// As in the attribute loader, an attribute the dataview does not map
						// keeps its KB name.
						if (currenDVExist)
						{
							GXDVAttribute currentDVAtt = currentDataview.GetAttribute(subordAtt.SubAttribute.Name);
							if (currentDVAtt != null)
							{
								attName = currentDVAtt.ExtName;
							}
						}
						string superAttName = subordAtt.SuperAttribute.Name;
						if (subordDVExist)
						{
							superAttName = subordDataView.GetAttribute(subordAtt.SuperAttribute.Name).ExtName;
						}
						dvgDBTable.AttributeAsFK(dvgDBFk, attName, superAttName);
						// Set Attribute as FK
						dvgTable.GetAttribute(attName).IsForeignKey = true;
					}
					// The foreign key is added to the table only after all its attribute pairs are
					// recorded.
					dvgDBTable.ForeignKeys.Add(dvgDBFk);
				}
			}

		}
		
		/// <summary>
		/// For each KB index, builds a GXIndex and a DBIndex. The GXIndex is named after the
		/// dataview index's ExternalName when one is mapped, otherwise after the KB name. The
		/// DBIndex always keeps the KB name as both its name and external name. Both share the
		/// UniqueDuplicate string from kb.GetIndexStringType, and index attributes are loaded after
		/// both have been added to their tables.
		/// </summary>
		private void LoadTableIndexes(GXTable dvgTable, DBTable dvgDBTable, Jalnora.KnowledgeBase.Objects.GXTable kbTable)
		{
			if (Log.IsDebugEnabled) 
			{
				Log.Debug("Reading " + dvgTable.Name + " indexes");
			}
			GXIndex dvgIndex;
			DBIndex dvgDBIndex;
			foreach(Jalnora.KnowledgeBase.Objects.GXTableIndex kbIndexfromTbl in kb.GetTableIndexes(kbTable))
			{

				dvgIndex = new GXIndex();
				dvgIndex.LoadedFormKB = true;

				if (currentDataview != null)
				{
					// currentDataview.GetIndex returns the KBase GXIndex type, not this
					// namespace's GXIndex, so only its ExternalName is read.
					Jalnora.ReverseEngineering.KBase.GXIndex currentDVIndex = currentDataview.GetIndex(kbIndexfromTbl.Name);
					if (currentDVIndex != null) 
					{
						dvgIndex.Name = currentDVIndex.ExternalName;
					}
					else
					{
						dvgIndex.Name = kbIndexfromTbl.Name;
					}
				}
				else
				{
					dvgIndex.Name = kbIndexfromTbl.Name;
				}
				dvgIndex.UniqueDuplicate = kb.GetIndexStringType(kbIndexfromTbl);

				dvgTable.Indexes.Add(dvgIndex);
						
				if (Log.IsDebugEnabled) 
				{
					Log.Debug("Reading index " + kbIndexfromTbl.Name);
				}
				dvgDBIndex = new DBIndex();
				dvgDBIndex.LoadedFormKB = true;
				dvgDBIndex.Name = kbIndexfromTbl.Name;
				dvgDBIndex.ExternalName = kbIndexfromTbl.Name;
				dvgDBIndex.UniqueDuplicate = dvgIndex.UniqueDuplicate;

				dvgDBTable.Indexes.Add(dvgDBIndex);
	
				LoadTableIndexAttributes(dvgIndex, dvgDBIndex, kbTable, kbIndexfromTbl);
				
			}
		}

		/// <summary>
		/// Appends one AttributeOrder to each index for every KB index attribute, in KB order. Both
		/// entries get the same attribute name, mapped through currentDataview as table attributes
		/// are, and the same order string from kb.GetIndexAttOrderString. They are separate
		/// objects, so changing one index's entry leaves the other's unchanged.
		/// </summary>
		private void LoadTableIndexAttributes(GXIndex dvgIndex, DBIndex dvgDBIndex, Jalnora.KnowledgeBase.Objects.GXTable kbTable, Jalnora.KnowledgeBase.Objects.GXTableIndex kbIndex)
		{
			if (Log.IsDebugEnabled) 
			{
				Log.Debug("Reading index " + dvgIndex.Name + " attributes");
			}
			AttributeOrder dvgIndexAtt;
			AttributeOrder dvgDBIndexAtt;
			foreach(Jalnora.KnowledgeBase.Objects.GXTableIndexAttribute kbIndexAttfromTblIndex in kb.GetTableIndexAttributes(kbTable, kbIndex))
			{

				dvgIndexAtt = new AttributeOrder(); 
				dvgDBIndexAtt = new AttributeOrder();

				if (currentDataview != null)
				{
					GXDVAttribute currentDVAtt = currentDataview.GetAttribute(kbIndexAttfromTblIndex.Attribute.Name);
					if (currentDVAtt != null) 
					{
						dvgIndexAtt.attributeName = currentDVAtt.ExtName;
					}
					else
					{
						dvgIndexAtt.attributeName = kbIndexAttfromTblIndex.Attribute.Name;
					}
				}
				else
				{
					dvgIndexAtt.attributeName = kbIndexAttfromTblIndex.Attribute.Name;
				}
						
				if (Log.IsDebugEnabled) 
				{
					Log.Debug("Reading index attribute " + dvgIndexAtt.attributeName);
				}

				dvgDBIndexAtt.attributeName = dvgIndexAtt.attributeName;
				dvgIndexAtt.order = kb.GetIndexAttOrderString(kbIndexAttfromTblIndex);
				dvgDBIndexAtt.order = dvgIndexAtt.order;

				dvgIndex.AddAttribute(dvgIndexAtt);
				dvgDBIndex.AddAttribute(dvgDBIndexAtt);

			}
		}
		
		#endregion

		#region Logger
		
		/// <summary>
		/// Forwards the text as a progress notice without a progress value, the same call
		/// LoadKBInformation uses for its table-reading message.
		/// </summary>
		public void UpdateMessage(string message) 
		{
			DVGSystemClass.Instance.NotifyProcessNoProgress(message);
		}

		#endregion
		
	}
}
