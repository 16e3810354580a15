/*
 * Builds, from a selection of database tables and views, the ordered list of actions that create
 * objects, transactions, attributes, indexes, sublevels and subtype groups, adding warnings to
 * objects along the way. The constructor reads the transaction flags from the Prolog runtime, or
 * from the settings for a CSharpRuntime. Analyze seeds the runtime, may merge KB tables into the
 * selection and applies rules, then walks the selection, calling the per-object steps in a fixed
 * order. Sublevel and subtype group actions are settled after the loop. Index and group name
 * counters persist on the instance until ResetAnalysis clears them.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Jalnora.ReverseEngineering.Core.DB;
using Jalnora.ReverseEngineering.Core.Prolog;
using Jalnora.ReverseEngineering.Core.Actions;
using Jalnora.ReverseEngineering.Core.Warnings;
using Jalnora.ReverseEngineering.Core.Rules;

using Jalnora.ReverseEngineering.Config.Util;

using log4net;
using Jalnora.ReverseEngineering.Core.Util;

using Action = Jalnora.ReverseEngineering.Core.Actions.Action;
using Logger = Jalnora.ReverseEngineering.Config.Logger;
using Messages = Jalnora.ReverseEngineering.Config.Util.Resources.Messages;

namespace Jalnora.ReverseEngineering.Core.Helpers
{
	/// <summary>
	/// Description of ConflictAnalyzer.
	/// </summary>
	public class ConflictAnalyzer
	{
		#region fields
		/// <summary>
		/// Working list the main loop walks; MergeSelectedObjectsWithKBObjects appends KB tables to
		/// it, so it can grow before the loop starts.
		/// </summary>
		private DBObjectCollection	selectedObjects;
		/// <summary>
		/// Output list supplied by the caller; every action built here is added to it and also
		/// attached to the Actions of the object it concerns.
		/// </summary>
		private ActionCollection 	actions;
		/// <summary>
		/// Filled only on the non-CSharpRuntime path, when the Prolog runtime gives an attribute a
		/// name with a "Sub" prefix.
		/// </summary>
		private ActionCollection	subtypeActions;
		/// <summary>
		/// Conditional sublevel actions gathered during the loop; they reach the output list only
		/// in UpdateSublevelActions, after every table's attributes have their AnalysisKeyName.
		/// </summary>
		private ActionCollection	sublevelActions;
		
		/// <summary>
		/// Cache built by LoadSelectionExtendedTable; null means not built yet, and ResetAnalysis
		/// sets it back to null.
		/// </summary>
		private DBObjectCollection  selectionExtendedTable;
		
		/// <summary>
		/// Taken from the shared system instance; its concrete type chooses, throughout the class,
		/// between building actions in C# and driving the analysis through Prolog commands.
		/// </summary>
		private PrologRuntime   		prologRuntime;

		
		/// <summary>
		/// When true, tables that pass CanCreateTransaction get transaction actions.
		/// </summary>
		private bool				genTRNs;	
		/// <summary>
		/// When true, a table whose key extends another selected table's key is first proposed as a
		/// sublevel of that table instead of getting its own structure-only transaction.
		/// </summary>
		private bool				identMLevelTrns;
		
		//Used to check if the transaction was created
		private bool				trnCreated;	
		
		//Temporal Data
		private Hashtable			gxIndexesNames;		/* Indexes Names Hash Table */
		private Hashtable			gxGroupsNames;		/* Subtype Creation Actions Groups Names Hash Table */
		/// <summary>
		/// Name separator from the settings; set in CreateIndexesActions and read later by
		/// CreateSubtypeActionsAux when it joins table names into group names.
		/// </summary>
		private string				sep;
		/// <summary>
		/// Running count of attributes visited by AnalyzeAttributesCreation, skipped timestamp
		/// columns included; reset before the main loop and printed after it.
		/// </summary>
		private int					atts;
		
		//Variable to know the current object been analyzed, used in ObjNames
		private DBObject			cDBObject;
		/// <summary>
		/// Name under which the current object's actions are filed; taken from the object's Name
		/// right after ObjName is called for it.
		/// </summary>
		private string				currObjectAnalysisName;
		#endregion fields

		#region constructors

		/// <summary>
		/// Creates a new ConflictAnalyzer object.
		/// </summary>
		/// <param name="selObjects">List of selected objects.
		/// </param><param name="acts">List of actions to fill.
		/// </param><returns>
		/// Void.
		/// </returns>
		public ConflictAnalyzer(DBObjectCollection selObjects, ActionCollection acts)
		{
			selectedObjects  = selObjects;
			actions = acts;
			
			subtypeActions = new ActionCollection();
			sublevelActions = new ActionCollection();
			prologRuntime    = DVGSystemClass.Instance.Runtime;
			
			genTRNs  = false;
			identMLevelTrns = false;
			
			selectionExtendedTable=null;

			gxIndexesNames = new Hashtable();
			gxGroupsNames  = new Hashtable();
		
			currObjectAnalysisName = "";
	
			// A reply of YES or BIND turns the flag on; any other reply leaves it false. The
			// multi-level query below follows the same rule.
			prologRuntime.ExecuteCommand("generate_trns.");
			if (prologRuntime.GetResponse().Equals("YES") ||
				prologRuntime.GetResponse().Equals("BIND"))
			{
				genTRNs = true;
			}
			
			prologRuntime.ExecuteCommand("identify_mlevel_trns.");
			if (prologRuntime.GetResponse().Equals("YES") ||
				prologRuntime.GetResponse().Equals("BIND"))
			{
				identMLevelTrns = true;
			}
			
			// For a CSharpRuntime the user settings replace both answers, so the two queries above
			// decide the flags only for other runtimes.
			if (prologRuntime.GetType().Equals(typeof(CSharpRuntime)))
			{
				genTRNs = DVGSystemClass.Instance.Settings.GenerateTrns;
				identMLevelTrns = DVGSystemClass.Instance.Settings.IdentifyMLevelTrns;
			}
		}
		#endregion constructors
		
		#region public methods

		/// <summary>
		/// Analyzes the selected objects conflicts.
		/// </summary>
		/// <returns>
		/// Void.
		/// </returns>
		public void Analyze()
		{

			int currIndex = 0;

			Action		action = null;
			DBObject	currObject = null;

			DateTime start;				/* For checking how many time took the convertion */
			DateTime end;				/* For checking how many time took the convertion */
			start = DateTime.Now;
			
			// Seeds the runtime with empty gx_atts, gx_tables and gx_subtype_groups lists before
			// any object is analyzed.
			prologRuntime.ExecuteCommand("assert( gx_atts( [] ) ).");
			prologRuntime.ExecuteCommand("assert( gx_tables( [] ) ).");
			prologRuntime.ExecuteCommand("assert( gx_subtype_groups( [] ) ).");

			try
			{
				if (Logger.Log.IsDebugEnabled)
				{
					Logger.Log.Debug("Starting Objects Analysis");				
				}

				// KB tables are merged only with a KB connection; those that must not change are
				// flagged so both the rule pass and the loop skip them.
				if (DVGSystemClass.Instance.KBConnected)
				{
					MergeSelectedObjectsWithKBObjects();
				}
				
				DVGSystemClass.Instance.StartListeners	();
				DVGSystemClass.Instance.NotifyProcessName(Messages.Get("msganaobjs"));
				
				DVGSystemClass.Instance.NotifyObjectsQuantity(selectedObjects.Count);
				
	
 				// Rules run over the whole selection before any action is built, so every action
 				// reads names and types already adjusted by the rules.
 				ApplyRulesForAllObjects();

				IEnumerator enumerator = selectedObjects.GetEnumerator();
				enumerator.Reset();
				atts = 0;
				
				while (enumerator.MoveNext())
				{
					currIndex++;					
					currObject   = (DBObject)enumerator.Current;
					cDBObject	=	currObject;

					// Objects flagged by AvoidChangesInAnalysis, such as KB tables merged in
					// without changes, get no actions at all.
					if (!currObject.AvoidChangesInAnalysis)
					{
						if (Logger.Log.IsDebugEnabled && currObject.IsTable())
						{
							Logger.Log.Debug("Analyzing Table " + currObject.Name);				
						}
						if (Logger.Log.IsDebugEnabled && currObject.IsView())
						{
							Logger.Log.Debug("Analyzing View " + currObject.Name);				
						}
	
						DVGSystemClass.Instance.NotifyListenersAboutObject(Messages.Get("msganaobj", currObject.Name));
						
	
						// Any runtime other than AmziRuntime has its actions built in this class;
						// an AmziRuntime is handed the object through the Prolog commands in the
						// else branch.
						if (!prologRuntime.GetType().Equals(typeof(AmziRuntime)))
						{
							if (prologRuntime.GetType().Equals(typeof(CSharpRuntime)))
							{
								((CSharpRuntime)DVGSystemClass.Instance.Runtime).ObjName(currObject);
							}
							
							currObjectAnalysisName = currObject.Name;
							
							// The create action is added with position 0, as transaction and
							// subtype group actions are, while attribute and index actions pass
							// -1.
							action = Action.NewAction(Action.CREATE);
	
							//CreateAction
							((CreateAction)action).ObjectName = currObjectAnalysisName;
							// Views get an empty associated table name; tables name themselves by
							// their analysis name.
							if (currObject.IsView())
							{
								((CreateAction)action).AssocTableName = "";
							}
							else if (currObject.IsTable())
							{
								((CreateAction)action).AssocTableName = currObjectAnalysisName;
							}
							((CreateAction)action).ExternalName   = currObject.ExternalName;
							((CreateAction)action).ExternalSchema = currObject.Schema;
							((CreateAction)action).RecordFormat   = currObject.RecordFormat;
							
							// Cleared here and set by AnalyzeTransactionCreation when it builds a
							// transaction action.
							trnCreated = false;
							actions.Add(action, 0);
							currObject.Actions.Add(action);
	
							// Transaction analysis runs before key reordering because
							// CanCreateTransaction can promote a unique index or autonumber column
							// to the key, and FixPrimaryKeyOrder works from that key.
							if (currObject.IsTable())
							{
								AnalyzeTransactionCreation(currObject);
								FixPrimaryKeyOrder(currObject);
							}
							
							// When a transaction action exists it already carries the object's
							// warnings, so the create action gets them only when there is none.
							if (!trnCreated)
							{
								((CreateAction)action).Warnings = currObject.Warnings;
							}
							
							// Attributes are analyzed before indexes because, on the CSharpRuntime
							// path, CreateIndexesActions names index columns by the
							// AnalysisKeyName set during attribute analysis.
							AnalyzeAttributesCreation(currObject);
							
							if (currObject.IsTable())							
							{ 
								CreateIndexesActions(currObject);
							}
							
						}
						else
						{
							// Schema and name go in as quoted atoms with quotes doubled; the four
							// commands run in this order for each object.
							prologRuntime.ExecuteCommand( "start_object( '" + EscapePrologAtom(currObject.Schema) + "', '" + EscapePrologAtom(currObject.Name) + "' ).");
							prologRuntime.ExecuteCommand( "analyze_attributes." );
							prologRuntime.ExecuteCommand( "analyze_indexes." );
							prologRuntime.ExecuteCommand( "end_object." );
						}
					}
				}
				Console.WriteLine("# of attributes = " + atts);
				
				// Sublevels wait until now because AreSameAttributeAfterAnalisys compares
				// AnalysisKeyName values of parent and child, which exist only after every table's
				// attributes are analyzed.
				if (identMLevelTrns)
				{
					UpdateSublevelActions();
				}
				
				// Subtype groups are built after the loop from the foreign keys of all selected
				// tables.
				CreateSubtypeActionsAux();

				DVGSystemClass.Instance.StopListeners();
				
				end = DateTime.Now;
				Console.WriteLine("Convertion Took: " + (end - start));
				
			}
			catch (Exception exc)
			{
				// The error is logged only when debug logging is on; ResetSituation and
				// HandleError then run in every case, and the exception is not rethrown.
				if (Logger.Log.IsDebugEnabled)
				{
					Logger.Log.Error("Error in Objects Analysis", exc);
				}
				
				DVGSystemClass.Instance.ResetSituation();
				DVGSystemClass.Instance.HandleError("Error in Objects Analysis", exc);
			}
		}
		
		/// <summary>
		/// This method updates the sublevelActions collection.
		/// </summary>
		/// <returns>Void.</returns>
		private void UpdateSublevelActions()
		{
			// currIndex ends as the number of leading actions whose type is exactly CreateAction;
			// the first action of any other type stops the count.
			int currIndex = 0; 
			
			foreach (Action action in actions)
			{
				if (!action.GetType().Equals(typeof(CreateAction)))
				{
					break;
				}
				currIndex++;
			}
			
			int quant = 0;
			
			// Kept sublevels are inserted one after another from that position, quant shifting
			// each so they keep their gathered order. Example: three leading CreateActions and two
			// kept sublevels go to positions 3 and 4.
			foreach (Action currAction in sublevelActions)
			{
				// A kept sublevel has its ObjectName switched from the parent's external name to
				// the selected parent's Name before insertion.
				if (AreSameAttributeAfterAnalisys((AddSublevelAction)currAction))
				{
					
					//*** Modify the object name in order to create the Sublevel
					((AddSublevelAction)currAction).ObjectName = 
						DVGSystemClass.Instance.GetSelectedObject(((AddSublevelAction)currAction).ObjectName).Name;
					
					actions.Add(currAction, currIndex + quant);
					quant++;
				}
				else
				{
					// A rejected sublevel falls back to a structure-only transaction for the child
					// table, found by its external name.
					DBObject tableOrView = DVGSystemClass.Instance.GetSelectedObject(((AddSublevelAction)currAction).ObjectExternalName);
					
					AddTransactionAction(tableOrView);
				}
			}
		}
		
		/// <summary>
		/// Searches for other AddSublevelAction and if there are the same ones means that
		/// it is an identified Multi Level Transaction.
		/// </summary>
		/// <returns>If it is an identified Multi Level Transaction.</returns>
		private bool AreSameAttributeAfterAnalisys(AddSublevelAction action)
		{
			// Both lookups are cast to DBTable, so both names must belong to selected tables.
			DBTable parentTable   = (DBTable)DVGSystemClass.Instance.GetSelectedObject(action.ObjectName);
			DBTable childTable    = (DBTable)DVGSystemClass.Instance.GetSelectedObject(action.ObjectExternalName);
			
			parentTable.GetKey();					
			DBAttributeCollection childAtts	= childTable.GetKey();
			
			// The first child key attribute with a foreign key into the parent decides: its
			// AnalysisKeyName must equal that of the parent attribute it references. Example:
			// child ORDER_ID analyzed as OrderId against parent ID analyzed as OrderId gives true;
			// against Id it gives false.
			foreach (DBAttribute currAtt in childAtts)
			{
				if (currAtt.IsForeignKey)
				{
					DBForeignKeyCollection fks = childTable.GetFKsForAttribute((DBFKAttribute)currAtt);
					foreach (DBForeignKey fk in fks)
					{
						if (fk.FKTableName.Equals(parentTable.ExternalName))
						{
							DBAttribute attFK = parentTable.GetAttribute(((DBFKAttribute)currAtt).ForeignKeys.GetById(fk.DBFKId).FKAttributeName);
							
							bool isSame = attFK.AnalysisKeyName.Equals(currAtt.AnalysisKeyName);
							return isSame;
						}
					}
				}
			}
			
			// A child with no key attribute referencing the parent counts as a match.
			return true;
		}
		
		/// <summary>
		/// This method merge the objects that user selected with the tables that already
		/// exist in the KB, but user didn't selected them.
		/// </summary>
		/// <returns>Void.</returns>
		private  void MergeSelectedObjectsWithKBObjects()
		{
			if (Logger.Log.IsDebugEnabled)
			{
				Logger.Log.Debug("Analyzing " + ProductData.Project + " Tables");
			}

			// Every KB object is cast to DBTable.
			IEnumerator enumerator = DVGSystemClass.Instance.DBObjectsFromKB.GetEnumerator();

			DBTable dbTable;
			DBObject selTable;
			DBObject allTable;
			Warning warning;

			while (enumerator.MoveNext())
			{
				dbTable = (DBTable)enumerator.Current;
				// A KB table without a dataview gets no actions and is not added to the selection;
				// its object, attribute and index names are reserved so generated names avoid
				// them.
				if (dbTable.HasDataviewInKB == false)
				{
					if (Logger.Log.IsDebugEnabled)
					{
						Logger.Log.Debug(dbTable.ExternalName + " is an internal table in the " + ProductData.Project + " it will not be changed");
					}
					AvoidChangesInAnalysis(dbTable, true, true);
					continue;
				}
				
				// Looked up by external name among the user's selection.
				selTable = DVGSystemClass.Instance.GetSelectedObject(dbTable.ExternalName);
				if (selTable == null)
				{
					if (Logger.Log.IsDebugEnabled)
					{
						Logger.Log.Debug(dbTable.ExternalName + " is in the " + ProductData.Project + " and not selected");
					}

					// Looked up among the objects read from the database.
					allTable = DVGSystemClass.Instance.GetDBObject(dbTable.ExternalName);
					if (allTable != null)
					{
						if (!RelatedToAnySelectedObject(dbTable, allTable))
						{
							if (Logger.Log.IsDebugEnabled)
							{
								Logger.Log.Debug(dbTable.ExternalName + " is in the " + ProductData.Project + " but has no relation with any selected table");
							}
							// An unrelated table is kept out of changes; only its object and index
							// names are reserved, since addAttributes is false.
							AvoidChangesInAnalysis(dbTable, false, true);
						}
						else
						{
							if (Logger.Log.IsDebugEnabled)
							{
								Logger.Log.Debug(dbTable.ExternalName + " is in the " + ProductData.Project + " and in the database");
							}
							
							if (allTable.IsTable())
							{
								if (Logger.Log.IsDebugEnabled)
								{
									Logger.Log.Debug("Loading " + dbTable.ExternalName + " relations and indexes from database");
								}
								// A related table takes its attributes, relations and indexes from
								// the database copy before joining the analysis unflagged.
								dbTable.CopyAttsAndRelationsFrom((DBTable)allTable);							
								dbTable.CopyIndexesFrom((DBTable)allTable);
							}
							
							dbTable.Warnings.Add(new Warning(Messages.Get("wrntblfromkb", ProductData.Project)));
						}
					}
					else
					{
						if (Logger.Log.IsDebugEnabled)
						{
							Logger.Log.Debug(dbTable.ExternalName + " is in the " + ProductData.Project + " and not in the database");
						}
						// A table missing from the database is reserved the same way as an
						// unrelated one.
						AvoidChangesInAnalysis(dbTable, false, true);
					}
					// Every KB table that was not selected ends up in selectedObjects, flagged or
					// not, so the rule pass and the loop see it.
					selectedObjects.Add(dbTable);
				}
				else
				{
					if (Logger.Log.IsDebugEnabled)
					{
						Logger.Log.Debug(dbTable.ExternalName + " is in the " + ProductData.Project + " and it was also selected.");
					}

					// A table both in the KB and selected stays as selected, with a warning added
					// to the selected copy.
					warning = new Warning(Messages.Get("wrntblkbdb", ProductData.Project));					
					selTable.Warnings.Add(warning);
				}
			}
		}

		/// <summary>
		/// Decides whether a KB table the user did not select joins the analysis unflagged: yes
		/// when its external name is in the selection's extended table, or when any foreign key
		/// attribute of its database copy references a selected object by external name.
		/// </summary>
		private bool RelatedToAnySelectedObject(DBTable dbTable, DBObject notSelectedObject)
		{
			LoadSelectionExtendedTable();
			DBObjectCollection tableExtendedTable = new DBObjectCollection();
			// This table's own extended table is built from KB objects and listed in the debug
			// log.
			DVGSystemClass.Instance.LoadRelated(dbTable, DVGSystemClass.Instance.DBObjectsFromKB, tableExtendedTable, true);
			if (Logger.Log.IsDebugEnabled)
			{
				Logger.Log.Debug(" *** " + dbTable.ExternalName + " extended table ***");
				foreach (DBObject temp in tableExtendedTable)
				{
					Logger.Log.Debug(temp.ExternalName);
				}
				Logger.Log.Debug(" ********************************");					
			}

			foreach (DBObject temp in selectionExtendedTable)
			{
				if (temp.ExternalName.Equals(dbTable.ExternalName))
				{
					return true;
				}
			}
			
			DBObject tempSelectedObject;
			foreach (DBObject tempSelectedObject_loopVariable in DVGSystemClass.Instance.SelectedObjects)
			{
				tempSelectedObject = tempSelectedObject_loopVariable;
				foreach (DBAttribute attkb in notSelectedObject.Attributes)
				{
					if (attkb.IsForeignKey)
					{
						if (((DBFKAttribute)attkb).ForeignKeys.RelatedTables.Contains(tempSelectedObject.ExternalName))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Builds the cache once: for every selected table it loads related objects from the
		/// selection and appends them, so an object can appear more than once; only membership by
		/// external name is read from it.
		/// </summary>
		private void LoadSelectionExtendedTable()
		{
			if (selectionExtendedTable == null)
			{
				selectionExtendedTable = new DBObjectCollection();
				DBObjectCollection tableExtendedTable;
				foreach (DBObject currTable in DVGSystemClass.Instance.SelectedObjects)
				{
					if (currTable.IsTable())
					{
						tableExtendedTable = new DBObjectCollection();
						DVGSystemClass.Instance.LoadRelated((DBTable)currTable, DVGSystemClass.Instance.SelectedObjects, tableExtendedTable, false);
						selectionExtendedTable.AddRange(tableExtendedTable);
					}
				}
				if (Logger.Log.IsDebugEnabled)
				{
					Logger.Log.Debug(" *** Selection extended table ***");
					foreach (DBObject temp in selectionExtendedTable)
					{
						Logger.Log.Debug(temp.ExternalName);
					}
					Logger.Log.Debug(" ********************************");						
				}
			}			
		}

		/// <summary>
		/// Flags a table so ApplyRulesForAllObjects and Analyze skip it, and reserves its
		/// lower-cased names with a count of 1 in the tables used when new names are generated;
		/// object names always, attribute and index names only when asked.
		/// </summary>
		private void AvoidChangesInAnalysis(DBTable dbTable, bool addAttributes, bool addIndexes)
		{
			dbTable.AvoidChangesInAnalysis = true;
			
			// The runtime must be a CSharpRuntime, since the cast throws otherwise; an existing
			// entry keeps its count.
			if (((CSharpRuntime)DVGSystemClass.Instance.Runtime).gxObjectsNames[dbTable.Name.ToLower()] == null)
			{
				((CSharpRuntime)DVGSystemClass.Instance.Runtime).gxObjectsNames.Add(dbTable.Name.ToLower(), 1);
			}
			
			if (addAttributes)
			{
				foreach (DBAttribute attribute in dbTable.Attributes)
				{
					if (((CSharpRuntime)DVGSystemClass.Instance.Runtime).gxAttributesNames[attribute.Name.ToLower()] == null)
					{
						((CSharpRuntime)DVGSystemClass.Instance.Runtime).gxAttributesNames.Add(attribute.Name.ToLower(), 1);
					}					
				}
			}
			
			if (addIndexes)
			{
				foreach (DBIndex index in dbTable.Indexes)
				{
					// Index names go into this class's own table, so SetIndexCorrectName numbers a
					// new index that shares a lower-cased name with a reserved one.
					if (gxIndexesNames[index.Name.ToLower()] == null)
					{
						gxIndexesNames.Add(index.Name.ToLower(), 1);
					}									
				}
			}
		}

		/// <summary>
		/// Creates Transaction Creation Actions.
		/// </summary>
		/// <returns>Void.</returns>
		private	void AnalyzeTransactionCreation(DBObject currObject)
		{
			trnCreated=false;
			// The VALLEVAN product always gets transactions, whatever genTRNs says.
			if (genTRNs || DVGSystemClass.Product==(DVGSystemClass.Products.VALLEVAN))
			{
				// CanCreateTransaction can change the table first, promoting key attributes or
				// adding an index, and adds a warning when it fails.
				if (currObject.IsTable() && CanCreateTransaction(currObject))
				{
					trnCreated=true;
					
					Action	action = null;
					// Without multi-level detection every qualifying table gets a structure-only
					// transaction at once.
					if (!identMLevelTrns)
					{
						AddTransactionAction(currObject);
					}
					else
					{
						// With detection, a table with no selected parent gets its structure-only
						// transaction now; one with parents gets one conditional sublevel action
						// per parent, settled later by UpdateSublevelActions.
						DBObjectCollection parents = GetParentTables(currObject);
						if (parents.Count == 0)
						{
							AddTransactionAction(currObject);
						}
						else
						{
							foreach (DBObject parent in parents)
							{
								//*** Creates a Sublevel Action
								action = Action.NewAction(Action.SUBLEVEL_CONDITIONALLY);
	
								//SublevelAction
								((AddSublevelAction)action).ExternalObjectName = parent.ExternalName;							
								((AddSublevelAction)action).ObjectName = parent.ExternalName;
								((AddSublevelAction)action).BaseTableName = currObjectAnalysisName;
								((AddSublevelAction)action).ObjectExternalName = currObject.ExternalName;
								
								// Kept aside rather than added to the output, and attached to the
								// parent, not the child.
								sublevelActions.Add(action);
								parent.Actions.Add(action);
							}
						}
					}

					// Every qualifying table also gets a full transaction action carrying its
					// warnings, whichever path above was taken.
					action = Action.NewAction(Action.CREATE_TRANSACTION);

					//TransactionAction				
					((CreateAction)action).DBObjectName = currObject.ExternalName;				
					((CreateAction)action).ObjectName = currObjectAnalysisName;
					((CreateAction)action).Warnings = currObject.Warnings;

					actions.Add(action, 0);
					currObject.Actions.Add(action);				
				}
			}
		}
		
		/// <summary>
		/// Adds a structure-only transaction named by the object's AnalysisKeyName at position 0
		/// and attaches it to the object; used for tables without parents and by
		/// UpdateSublevelActions for rejected sublevels.
		/// </summary>
		private void AddTransactionAction(DBObject currObject)
		{
			Action action = Action.NewAction(Action.CREATE_TRANSACTION_STRUCTURE_ONLY);
			
			//TransactionAction				
			((CreateAction)action).ObjectName = currObject.AnalysisKeyName;
			
			actions.Add(action, 0);
			currObject.Actions.Add(action);					
		}

		/// <summary>
		/// Gathers every other selected table, compared by external name to skip the table itself,
		/// that IsParentTable accepts; several parents yield several sublevel actions.
		/// </summary>
		private DBObjectCollection GetParentTables(DBObject currObject)
		{
			DBObjectCollection parents = new DBObjectCollection();

			foreach (DBObject conObj in DVGSystemClass.Instance.SelectedObjects)
			{
				if (conObj.IsTable() && !conObj.ExternalName.Equals(currObject.ExternalName))
				{
					if (IsParentTable((DBTable)conObj, (DBTable)currObject))
					{
						parents.Add(conObj);
						
						if (Logger.Log.IsDebugEnabled)
						{
							Logger.Log.Debug("The table " + currObject.ExternalName + " is sublevel of the table " + conObj.ExternalName);
						}
					}
				}
			}

			return parents;
		}
		
		/// <summary>Identify if the table is a parent of another.</summary>
		/// <param name="parentTable">Object Table.</param>
		/// <param name="childTable">Object Table.</param>
		/// <returns>If the table is a parent of another.</returns>
		private bool IsParentTable(DBTable parentTable, DBTable childTable)
		{
			DBAttributeCollection  parentKey = parentTable.GetKey();
			DBAttributeCollection  childKey = childTable.GetKey();
			
			// The child key must be strictly longer than a non-empty parent key, so tables with
			// equal key lengths never form a sublevel.
			if (childKey.Count <= parentKey.Count || parentKey.Count==0)
			{
				return false;
			}

			//** Check the first attributes of the child
			int	auxIndex;
			
			// Unless auto naming is on, matching goes by foreign keys and position.
			if (DVGSystemClass.Instance.Settings.NammingRule!=(DVGSystemClass.AutoNamming))
			{
				auxIndex = 0;
				// Each parent key attribute must match the child key attribute at the same
				// position, which must be a foreign key whose columns into the parent include the
				// parent attribute's external name. Example: parent key (ORDER_ID), child key
				// (ORDER_ID, LINE_NO) with ORDER_ID referencing the parent passes.
				foreach (DBAttribute parentAtt in parentKey)
				{
					DBAttribute childAtt = childKey[auxIndex++];
					if (childAtt.IsForeignKey)
					{
						DBAttributeFKCollection fksAtt = ((DBFKAttribute)childAtt).ForeignKeys[parentTable.ExternalName];
						
						bool found=false;
						foreach (DBAttributeFK fkAtt in fksAtt)
						{
							if (fkAtt.FKAttributeName.Equals(parentAtt.ExternalName))
							{
								found = true;
								break;
							}
						}
						
						if (!found)
						{
							return false;
						}
						else
						{
							continue;
						}
					}
					return false;
				}
					
				
				//** Check the foreign keys
				auxIndex = 0;
				// Then child key attributes having any foreign key to the parent are counted, and
				// the count must equal the parent key length; in the example only ORDER_ID counts,
				// giving 1 = 1.
				foreach (DBAttribute childAtt in childKey)
				{
					if (childAtt.IsForeignKey)
					{
						bool isParent = false;
						DBForeignKeyCollection fks = childTable.GetFKsForAttribute((DBFKAttribute)childAtt);
						foreach (DBForeignKey fk in fks)
						{
							if (fk.FKTableName.Equals(parentTable.ExternalName))
							{
								isParent = true;
							}
						}
						if (isParent)
						{
							auxIndex++;
						}
					}
				}
				
				return auxIndex == parentKey.Count;
			}
				
			// With auto naming, each parent key attribute's Name must appear among the child key
			// Names, in any position.
			foreach (DBAttribute parentAtt in parentKey)
			{
				//*** Check that the child key contains each parent key attribute
				bool found=false;
				foreach (DBAttribute childAtt in childKey)
				{
					if (childAtt.Name.Equals(parentAtt.Name))
					{
						found=true;						
					}
				}
				
				if (!found)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Determine whether a transaction should be created for the current object.
		/// </summary>
		/// <returns>Wheter a transaction should be created.</returns>
		private bool CanCreateTransaction(DBObject currObject)
		{
			// The checks run in this order and stop at the first success; the second and third
			// change the table by promoting a unique index or an autonumber column to the key.
			if (HasPrimaryKey(currObject))
			{
				return true;
			}
			if (HasUniqueIndex(currObject))
			{
				return true;
			}
			if (HasAutonumberAttribute(currObject))
			{
				return true;
			}

			// With none, the table gets a warning whose fix lets the user choose a key; the fix is
			// also registered with the system.
			Warning warning = new Warning(Messages.Get("wrnnotblpk"), WarningConstants.CHOOSEPRIMARYKEY);
			WarningFix fix = new ChoosePrimaryKeyFix(currObject.ExternalName);
			warning.Fixes.Add(fix);
			DVGSystemClass.Instance.WarningFixes.Add(fix);
			
			currObject.Warnings.Add(warning);
			return false;
		}

		/// <summary>
		/// Returns whether the specified table has a primary key.
		/// </summary>
		/// <param name="currObject">The current table object.
		/// </param><returns>Whether the table object has a primary key.</returns>
		private bool HasPrimaryKey(DBObject currObject)
		{
			DBAttribute currAtt = null;
			foreach (DBAttribute currAtt_loopVariable in currObject.Attributes)
			{
				currAtt = currAtt_loopVariable;
				if (currAtt.IsPrimaryKey)
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Fix primary key attributes order on a transaction.
		/// </summary>
		/// <returns>Void.</returns>
		private void FixPrimaryKeyOrder( DBObject currObject)
		{
			// Finds the first unique index whose attributes all exist and form exactly the key
			// set, then moves them to the front in index order. Example: attributes (NAME, B, A),
			// key {A, B}, unique index (A, B) give (A, B, NAME). Without such an index the order
			// stays.
			foreach (DBIndex currIndex in ((DBTable)currObject).Indexes)
			{
				if (currIndex.UniqueDuplicate.Equals("Unique"))
				{
					DBAttributeCollection indexDBAtts = new DBAttributeCollection();
					DBAttribute dbAtt;
					foreach (AttributeOrder attOrder in currIndex.Attributes)
					{
						// An index that names a missing attribute is not the key's index.
						dbAtt = currObject.GetAttribute(attOrder.attributeName);
						if (dbAtt == null)
						{
							indexDBAtts = null;
							break;
						}
						indexDBAtts.Add(dbAtt);						
					}
					if (indexDBAtts != null && IsPKIndex(currObject, currIndex, indexDBAtts))
					{
						int idx = 0;
						foreach (DBAttribute currAtt in indexDBAtts)
						{
							currObject.Attributes.Remove(currAtt);
							// Each attribute is removed and reinserted at the next front slot, so
							// the rest keep their relative order.
							currObject.Attributes.Insert(idx++, currAtt);
						}					
						return;
					}
				}
			}
		}

		/// <summary>
		/// Read all indexes to find one that has same attributes as the given ones.
		/// </summary>
		/// <param name="atts">Attributes.
		/// </param><param name="currObject">Table.
		/// </param><param name="partialMatching">Whether or not to accept partial coincidences when looking for attributes.
		/// </param><returns>The entry where the attributes were found or null if none is found.</returns>
		private DBIndex GetIndexForAttributes(DBTable   currObject, DBAttributeCollection atts, bool partialMatching)
		{
			// Returns the first index matching the attributes by position; here it is called with
			// partialMatching true, from AnalyzeAttributesCreation.
			int    indexAttIndex     = 0;   
			int    attIndex          = 0;    
			int    matchedAttIndex   = 0;
			bool   foundIndex        = false;
			AttributeOrder	currIndexAtt;

			int fkAttQty = atts.Count;

			foreach (DBIndex index in ((DBTable)currObject).Indexes)
			{            
				indexAttIndex = index.Attributes.Count;
				// Without partial matching the column counts must be equal.
				if (!partialMatching && fkAttQty != indexAttIndex)
					continue;
				
				// For several attributes the shorter list sets how many leading positions are
				// compared by external name, so index (A) matches attributes (A, B), and index (A,
				// B, C) matches them too.
				if (fkAttQty > 1)
				{	
					if (fkAttQty < indexAttIndex)
					{						
						indexAttIndex = fkAttQty;
					}
	
					foundIndex      = true;
					for (attIndex = 0; attIndex < indexAttIndex; attIndex++)
					{
						currIndexAtt = (AttributeOrder)index.Attributes[attIndex];
						if ( !currIndexAtt.attributeName.Equals(atts[attIndex].ExternalName) )
						{
							foundIndex = false;
						}
						
						if (!foundIndex)
						{
							break;
						}			
					}
	
					if (!foundIndex)					
						continue;
					
					return index;
				}
				// For one attribute, any index containing it in any position matches; an empty
				// attribute list takes neither branch and yields null.
				if (fkAttQty == 1)
				{			
					//*** read in order to find at least one of the current index.
					for (matchedAttIndex = 0; matchedAttIndex < indexAttIndex; matchedAttIndex++)
					{ 
						currIndexAtt = (AttributeOrder)index.Attributes[matchedAttIndex];
						if (currIndexAtt.attributeName.Equals(atts[0].ExternalName))
						{
							return index;
						}						
					} 
				}
			}
			return null;
		}
		
		/// <summary>
		/// See if an index matches the conditions to be posible to be set a Primary Key index.
		/// </summary>
		/// <param name="currObject">Table that the index belongs.
		/// </param><param name="currIndex">Object Index.
		/// </param><param name="indexDBAtts">Attributes List.
		/// </param><returns>Return if the index matches the conditions to be a PK index.
		/// </returns>
		private bool  IsPKIndex(DBObject currObject, DBIndex currIndex, DBAttributeCollection indexDBAtts)
		{
			// True when index attributes and key form the same set, checked both ways with
			// Contains; order is ignored, so index (B, A) fits key (A, B).
			bool isPKIndex = true;
		      
			DBAttributeCollection  currKey = ((DBTable)currObject).GetKey();
			foreach (DBAttribute currKeyAtt in currKey)
			{
				if (!indexDBAtts.Contains(currKeyAtt))
				{
					isPKIndex = false;
					break;
				}
			}
			
			if (isPKIndex)
			{
				foreach (DBAttribute idxAtt in indexDBAtts)
				{
					if (!currKey.Contains(idxAtt))
					{
						isPKIndex = false;
						break;
					}
				}
			}
			return isPKIndex;
		}

		/// <summary>
		/// See if the table has an index that can be converted to a PK one.
		/// </summary>
		/// <param name="currObject">Table Object..
		/// </param><returns>Return if the table has a PK index.
		/// </returns>
		private bool  HasUniqueIndex(DBObject currObject)
		{
			// Pasa los indices a primary key
			foreach (DBIndex currIndex in ((DBTable)currObject).Indexes)
			{
				if (currIndex.UniqueDuplicate.Equals("Unique"))
				{
					// An index that names a missing attribute is left out, and the next unique
					// index is tried; CreateIndexesActions warns of it.
					bool allFound = true;
					foreach (AttributeOrder attOrder in currIndex.Attributes)
					{
						if (currObject.GetAttribute(attOrder.attributeName) == null)
							allFound = false;
					}
					if (!allFound)
						continue;

					// The first usable unique index becomes the key: each of its attributes is
					// flagged as primary key and as forced, and a warning lists them. Example:
					// columns A and B give the text "A, B".
					string strNames = "";
					int count = 0;
					foreach (AttributeOrder attOrder in currIndex.Attributes)
					{
						currObject.GetAttribute(attOrder.attributeName).IsPrimaryKey = true;
						currObject.GetAttribute(attOrder.attributeName).ForcedPrimaryKey=true;
						if (count == 0)
						{
							strNames = attOrder.attributeName;
						}
						else
						{
							strNames = strNames + ", " + attOrder.attributeName;
						}
						count++;
					}
					
					currObject.Warnings.Add(new Warning(Messages.Get("wrnattaspk", strNames)));
					
					return true;
				}
			}
			
			return false;

		}

		/// <summary>
		/// Determine whether an Autonumbered Attribute can be converted to a Primary Key one.
		/// </summary>
		/// <param name="currObject">Table Object.
		/// </param><returns>Return if the table has an Autonumber Attribute.
		/// </returns>
		private bool  HasAutonumberAttribute(DBObject currObject)
		{
			Warning		warning;
			DBAttribute currAtt = null;

			// Only the first autonumber attribute becomes the key, even if there are several.
			foreach (DBAttribute currAtt_loopVariable in currObject.Attributes)
			{
				currAtt = currAtt_loopVariable;
				if (currAtt.Autonumber)
				{
					// sets the attribute as primary key
					currAtt.IsPrimaryKey = true;

					// adds a UNIQUE index based on the attribute
					CheckAddUniqueIndex(currObject, currAtt);

					currAtt.ForcedPrimaryKey=true;
					
					// The warning carries IGNORE as its kind.
					warning = new Warning(Messages.Get("wrnautnumpk", currAtt.ExternalName), WarningConstants.IGNORE);
					currObject.Warnings.Add(warning);
					
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Add an unique index for the attribute if it doesn't exist.
		/// </summary>
		/// <param name="currObject">Table Object.
		/// </param><param name="attribute">The attribute to add as Unique Index
		/// </param><returns>Void.</returns>
		private void  CheckAddUniqueIndex(DBObject currObject, DBAttribute attribute)
		{
			DBAttributeCollection indexDBAtts = new DBAttributeCollection();
			indexDBAtts.Add(attribute);
			DBIndex index = null;

			// An index on exactly this one attribute is reused only if it is unique and ascending;
			// otherwise a new unique index is added beside it and the old one stays.
			if (HasAnIndex((DBTable)currObject, indexDBAtts, out index))
			{
				if (!index.UniqueDuplicate.Equals("Unique") ||
					!((AttributeOrder)index.Attributes[0]).order.Equals("Ascending"))
				{
					index = GetNewUniqueIndex(currObject, attribute);
					((DBTable)currObject).Indexes.Add(index);
				}
			}
			else
			{
				index = GetNewUniqueIndex(currObject, attribute);
				((DBTable)currObject).Indexes.Add(index);
			}
		}

		/// <summary>
		/// Get a Unique Index custom.
		/// </summary>
		/// <param name="currObject">Table Object
		/// </param><param name="attribute">Attribute to add as an index.
		/// </param><returns>Returns a new DBIndex.</returns>
		private DBIndex GetNewUniqueIndex(DBObject currObject, DBAttribute attribute)
		{
			DBIndex index = new DBIndex();
			// Named IPK_ plus the table's external name, for example IPK_CUSTOMERS, with one
			// ascending column.
			index.Name = "IPK_" + currObject.ExternalName;
			index.ExternalName = index.Name;
			index.UniqueDuplicate = "Unique";

			AttributeOrder attributeOrder = new AttributeOrder();
			attributeOrder.attributeName = attribute.ExternalName;
			attributeOrder.order = "Ascending";
			index.AddAttribute(attributeOrder);
			
			return index;
		}
		#endregion public methods		

		#region private methods

		/// <summary>
		/// Creates Attributes Creation Actions.
		/// </summary>
		/// <returns>Void.</returns>
		private void  AnalyzeAttributesCreation( DBObject  currObject)
		{
			DBAttribute	currAtt = null;
			foreach (DBAttribute currAtt_loopVariable in currObject.Attributes)
			{
				currAtt = currAtt_loopVariable;
				// Counted before the timestamp filter below.
				atts++;

					
				// Every attribute is processed except timestamp columns when the DBMS is SQL
				// Server, which get no action.
				if (!DVGSystemClass.Instance.DBMS.Equals("SQL Server")
					|| !currAtt.Type.Name.Equals("timestamp"))
				{
					if (Logger.Log.IsDebugEnabled)
					{
						Logger.Log.Debug("Analyzing Attribute: " + currAtt.ExternalName);
					}

					if (currAtt.IsForeignKey)
					{
						// Each foreign key into an unselected table adds a warning whose fix
						// selects that table; the fix is also registered with the system.
						DBForeignKeyCollection fks = ((DBTable)currObject).GetFKsForAttribute((DBFKAttribute)currAtt);
						
						Warning warning;
						WarningFix fix;
						foreach (DBForeignKey fk in fks)
						{
							if (DVGSystemClass.Instance.GetSelectedObject(fk.FKTableName) == null)
							{
								warning = new Warning(Messages.Get("wrnfknosel", currAtt.ExternalName, fk.FKTableName));					
								fix = new SelectObjectFix(fk.FKTableName);
								warning.Fixes.Add(fix);
								DVGSystemClass.Instance.WarningFixes.Add(fix);
											    
								currObject.Warnings.Add(warning);
							}
							else if (currObject.IsTable())
							{
								DBIndex index  = null;
								// For a selected target, the missing-index warning is added only
								// when no index matches the FK columns exactly and none matches
								// partially through GetIndexForAttributes.
								if (!HasAnIndex((DBTable)currObject, fk.FKAttributes, out index))
								{
									DBIndex fkIndex = GetIndexForAttributes((DBTable)currObject, fk.FKAttributes, true);
									if (fkIndex == null)
									{
										currObject.Warnings.Add(
												new Warning(Messages.Get("wrnnofkidx", AttributesToString(fk.FKAttributes))));
									}
								}
							}
						}
					}

					string	attName = currAtt.ExternalName;
					string  tableName = currObject.ExternalName;
					
					Action action = null;
					
					if (!prologRuntime.GetType().Equals(typeof(CSharpRuntime)))
					{
						// Asks the Prolog runtime for the column's new name, type, length and
						// decimals; without a BIND reply the attribute gets no action.
						prologRuntime.ExecuteCommand("attribute('" + EscapePrologAtom(tableName) + "', '" + EscapePrologAtom(attName) + "', N, T, L, D).");
						string retResult = prologRuntime.GetResponse();
						if (retResult.Equals("BIND"))
						{
							// Bindings come back as text; length and decimals are parsed below,
							// and a non-numeric value throws, ending the analysis through the
							// handler in Analyze.
							string newAttName		= prologRuntime.GetBinding("N");
							string attType				= prologRuntime.GetBinding("T");
							string attLength 		= prologRuntime.GetBinding("L");
							string attDecimals 	= prologRuntime.GetBinding("D");

							// Names starting with "Sub" become subtype actions, also kept in
							// subtypeActions; the rest become plain attribute actions.
							if (newAttName.StartsWith("Sub"))
							{
								action = Action.NewAction(Action.SUBTYPE);
							}
							else
							{
								action = Action.NewAction(Action.ADD_ATTRIBUTE);
							}
							
							// AddAttributeAction
							((AddAttributeAction)action).ExternalObjectName = currObject.ExternalName;
							((AddAttributeAction)action).ObjectName = currObjectAnalysisName;
							((AddAttributeAction)action).ExternalName = attName;
							((AddAttributeAction)action).AttributeName = DVGUtilities.ReplaceInvalidCharacters(newAttName);
                           
							((AddAttributeAction)action).ColumnHeading = currAtt.ColumnHeading;
							((AddAttributeAction)action).ColumnText = currAtt.ColumnText;

							((AddAttributeAction)action).AttributeLength = Int64.Parse(attLength);
							((AddAttributeAction)action).AttributeDecimals = int.Parse(attDecimals);
							((AddAttributeAction)action).AttributeType = attType;
							((AddAttributeAction)action).AllowNulls = currAtt.AllowNulls;
							((AddAttributeAction)action).IsPrimaryKey = currAtt.IsPrimaryKey;
							((AddAttributeAction)action).IsForeignKey = currAtt.IsForeignKey;
							actions.Add(action, -1);
							currObject.Actions.Add(action);
							if (newAttName.StartsWith("Sub"))
							{
								subtypeActions.Add(action);
							}								
						}
					}
					else
					{							
						// Starts from the database values; AttName and AttType may rewrite them
						// through their ref parameters.
						string newAttName = attName;
						string newAttLength = currAtt.Type.Length.ToString();
						string newAttDecimals =	currAtt.Type.Decimals.ToString();
						string newAttType =	currAtt.Type.Name;
						
						((CSharpRuntime)DVGSystemClass.Instance.Runtime).AttName(currObject, currAtt, ref newAttName);
						((CSharpRuntime)DVGSystemClass.Instance.Runtime).AttType(currObject, currAtt, ref newAttType, ref newAttLength, ref newAttDecimals);
						
						// An empty name from AttName drops the attribute: no action and no
						// AnalysisKeyName.
						if (!newAttName.Equals(""))
						{
							action = Action.NewAction(Action.ADD_ATTRIBUTE);
							
							// AddAttributeAction
							((AddAttributeAction)action).ExternalObjectName = currObject.ExternalName;
							((AddAttributeAction)action).ObjectName = currObjectAnalysisName;
							((AddAttributeAction)action).ExternalName = attName;
                           
							((AddAttributeAction)action).AttributeName = newAttName;
							((AddAttributeAction)action).ColumnHeading = currAtt.ColumnHeading;
							((AddAttributeAction)action).ColumnText = currAtt.ColumnText;
							((AddAttributeAction)action).AttributeDescription = currAtt.Description;
							
							// Stored on the attribute for later steps; index actions, sublevel
							// checks and subtype actions all read it.
							currAtt.AnalysisKeyName = ((AddAttributeAction)action).AttributeName;
							
							((AddAttributeAction)action).AttributeLength = Int64.Parse(newAttLength);
							((AddAttributeAction)action).AttributeDecimals = int.Parse(newAttDecimals);
							((AddAttributeAction)action).AttributeType = newAttType;
							((AddAttributeAction)action).AllowNulls = currAtt.AllowNulls;
							((AddAttributeAction)action).Autonumber = currAtt.Autonumber;
							((AddAttributeAction)action).Enumerated = currAtt.Enumerated;
							((AddAttributeAction)action).EnumValues = currAtt.EnumValues;
							((AddAttributeAction)action).IsPrimaryKey = currAtt.IsPrimaryKey;
							((AddAttributeAction)action).IsForeignKey = currAtt.IsForeignKey;
							((AddAttributeAction)action).AttributePosition = currAtt.Position;
							actions.Add(action, -1);
							currObject.Actions.Add(action);
						}
					}
				}
			}
		}

		/// <summary>
		/// Escapes single quotes so the value can be placed inside a quoted Prolog atom.
		/// </summary>
		/// <param name="value">The value to escape.
		/// </param><returns>The escaped value.</returns>
		private static string EscapePrologAtom(string value)
		{
			// Null comes back null, which string concatenation turns into an empty atom. Example:
			// O'Brien becomes O''Brien.
			if (value == null)
			{
				return null;
			}
			return value.Replace("'", "''");
		}

		/// <summary>
		/// Returns a string representation of the attribute names concatenated.
		/// </summary>
		/// <param name="attributes">The attributes to use to make the string.
		/// </param><returns>The concatenation of the attribute names.</returns>
		private string AttributesToString(DBAttributeCollection attributes)
		{
			// Joins external names with ", "; an empty collection gives "".
			string ret = "";
			for (int i = 0, l = attributes.Count; i < l; i++)
			{
				if (i == 0)
					ret = attributes[i].ExternalName;
				else
					ret = ret + ", " + attributes[i].ExternalName;
			}
			return ret;
		}

		/// <summary>
		/// Creates Indexes Actions.
		/// </summary>
		/// <returns>Void.</returns>
		private void CreateIndexesActions(DBObject currObject)
		{
			AttributeOrder	indexAtt;
			AttributeOrder	newIndexAtt;
			
			Action	action = null; 
			sep = DVGSystemClass.Instance.Settings.NameSeparator;

			// Indexes already turned into actions for this table; an index equivalent to one of
			// them yields no second action.
			DBIndexCollection addedIndexes = new DBIndexCollection();
			
			foreach (DBIndex index_loopVariable in ((DBTable)currObject).Indexes)
			{
				DBIndex index = index_loopVariable;
				DBIndex equivIndex = HasEquivalentIndex(((DBTable)currObject), index, addedIndexes);
								
				if (!equivIndex.Equals(index))
				{
					Warning warning = new Warning(Messages.Get("wrnidxigno", index.Name, equivIndex.ExternalName));
					currObject.Warnings.Add(warning);					
				}
			
				index = equivIndex;
				
				if (!addedIndexes.Contains(index))
				{
					// Recorded before its columns are checked, so an index dropped below is not
					// retried through an equivalent.
					addedIndexes.Add(index);
					
					bool created = true;
					// The index name is made unique while building the action, before its columns
					// are checked, so a dropped index still takes its name.
					action = Action.NewAction(Action.INDEX);

					//*** AddIndexAction							
					((AddIndexAction)action).ExternalObjectName = currObject.ExternalName;
					((AddIndexAction)action).ObjectName = currObjectAnalysisName;
					((AddIndexAction)action).IndexName = SetIndexCorrectName(index.Name);
					((AddIndexAction)action).ExternalName = index.ExternalName;
					((AddIndexAction)action).RecordFormat = index.RecordFormat;

					DBAttributeCollection indexDBAtts = new DBAttributeCollection();

					foreach (AttributeOrder attOrder in index.Attributes)
					{
						newIndexAtt = new AttributeOrder();
						DBAttribute dbAtt = currObject.GetAttribute(attOrder.attributeName);
						
						// A column missing from the table drops the whole index action, with a
						// warning.
						if (dbAtt == null)
						{	
							Warning warning = new Warning(Messages.Get("wrnidxattnfd", attOrder.attributeName, index.Name));
							currObject.Warnings.Add(warning);
							
							created = false;
							break;
						}
						indexDBAtts.Add(dbAtt);
				
						// Index columns use the analyzed attribute name, keeping the external name
						// and sort order.
						newIndexAtt.attributeName = dbAtt.AnalysisKeyName;
						newIndexAtt.externalAttributeName = dbAtt.ExternalName;
						newIndexAtt.order = attOrder.order;
						((AddIndexAction)action).AddAttribute(newIndexAtt);
					}
					if (created)
					{
						// PK and FK flags, and any forced uniqueness, are settled just before
						// being copied to the action.
						MarkIndexProperties(currObject, index, indexDBAtts);
						((AddIndexAction)action).UniqueDuplicate = index.UniqueDuplicate;
						((AddIndexAction)action).IsPKIndex = index.IsPKIndex;
						((AddIndexAction)action).IsFKIndex = index.IsFKIndex;
					
						actions.Add(action, -1);
						currObject.Actions.Add(action);
					}
				}
			}
		}
	
		/// <summary>
		/// Picks the index that stands for currIndex among the table's indexes with the same
		/// columns and sort orders.
		/// </summary>
		private DBIndex HasEquivalentIndex(DBTable currObject, DBIndex currIndex, DBIndexCollection addedIndexes)
		{
			DBIndexCollection equivalentIndexes = new DBIndexCollection();

			foreach (DBIndex index in currObject.Indexes)
			{
				if (!index.Equals(currIndex))
				{
					if (HaveSameComposition(index, currIndex))
					{
						// An equivalent already turned into an action wins at once.
						if (addedIndexes.Contains(index))
						{
							return index;
						}
						
						equivalentIndexes.Add(index);						
					}
				}
			}
			
			foreach (DBIndex index in equivalentIndexes)
			{
				// Otherwise a unique equivalent replaces a non-unique currIndex; with equal
				// uniqueness currIndex stays unless its name starts with "{". Example: duplicate
				// IX1 and unique UX1 on (A asc): IX1 resolves to UX1; later UX1 resolves to itself
				// and is skipped as already added.
				if (!currIndex.UniqueDuplicate.Equals("Unique") &&
					index.UniqueDuplicate.Equals("Unique"))
				{						
					return index;
				}
							
				if (currIndex.UniqueDuplicate.Equals(index.UniqueDuplicate))
				{
					if (!currIndex.Name.StartsWith("{"))
					{
						return currIndex;
					}
					
					return index;
				}
			}

			return currIndex;
		}

		/// <summary>
		/// Same composition means the same number of columns with equal names and equal sort orders
		/// at each position, compared case-sensitively; uniqueness is not compared.
		/// </summary>
		private bool HaveSameComposition(DBIndex index1, DBIndex index2)
		{
			int attLen = index1.Attributes.Count;
			
			if (index2.Attributes.Count == attLen)
			{
				bool canBeReplaced = true;
				for (int i = 0; i < attLen; i++)
				{
					string attName1 = ((AttributeOrder)index1.Attributes[i]).attributeName;
					string attName2 = ((AttributeOrder)index2.Attributes[i]).attributeName;
					
					string attOrd1 = ((AttributeOrder)index1.Attributes[i]).order;
					string attOrd2 = ((AttributeOrder)index2.Attributes[i]).order;
						
					if (!attName1.Equals(attName2) || !attOrd1.Equals(attOrd2))
					{
						canBeReplaced = false;
						break;
					}
				}
				
				if (canBeReplaced)
				{
					return true;
				}
			}
			
			return false;
		}

		/// <summary>
		/// Update properties of the given DBIndex so the actual action
		/// is created with the information from the properties.
		/// </summary>
		/// <param name="currObject">The table the indexes.
		/// </param><param name="currIndex">Current Index.
		/// </param><param name="indexDBAtts">Attributes List.
		/// </param><returns>Void.</returns>
		private void  MarkIndexProperties(DBObject currObject, DBIndex currIndex, DBAttributeCollection indexDBAtts)
		{
			bool isPKIndex = true;
			
			// Align Primary Keys
			int    indexAttributesCount = indexDBAtts.Count;	// the number of attributes
			
			DBAttributeCollection  currKey = ((DBTable)currObject).GetKey();
			
			// A PK index lists the key columns in key order, compared case-insensitively by
			// external name, each ascending. Example: key (A, B) with index (A asc, B asc) passes;
			// (B, A) or (A asc, B desc) fails.
			if (currKey.Count == indexAttributesCount)
			{
				for (int i = 0 ; i < indexAttributesCount; i++)
				{
					if (!StringUtil.EqualsIgnoreCase(currKey[i].ExternalName, indexDBAtts[i].ExternalName))
					{
						isPKIndex = false;
						break;
					}

					if (!currIndex.GetAttributeOrder(currKey[i].ExternalName).Equals("Ascending"))
					{
						isPKIndex = false;
						break;
					}
				}
			}
			else
			{
				isPKIndex = false;
			}

			// A PK index that was not unique is made unique, with a warning on cDBObject, the
			// object the main loop is analyzing.
			if (isPKIndex && !currIndex.UniqueDuplicate.Equals("Unique"))
			{
				currIndex.UniqueDuplicate = "Unique";					
				cDBObject.Warnings.Add(new Warning(Messages.Get("wrnunqidx", currIndex.Name)));
			}
						
			currIndex.IsPKIndex = isPKIndex;
			
            // Align Foreign Keys
            bool isFKIndex = false;

			// An FK index needs an FK with the same column count into a selected table whose key
			// has that count, where index column j is the FK column paired with parent key column
			// j, ascending. Example: FK CUST_ID to CUSTOMERS key ID makes index (CUST_ID asc) an
			// FK index.
			foreach (DBForeignKey fk in ((DBTable)currObject).ForeignKeys)
            {
                if (fk.FKAttributes.Count == indexAttributesCount)
                {
                    DBObject relatedObject = DVGSystemClass.Instance.GetSelectedObject(fk.FKTableName);
                    if (relatedObject != null)
                    {
                        DBAttributeCollection parentKey = ((DBTable)relatedObject).GetKey();
                        if (parentKey.Count == indexAttributesCount)
                        {
                            isFKIndex = true;
                            int j;

                            for (j = 0; j < indexAttributesCount; j++)
                            {
                                string attParKey = fk.AttNameForFKAttribute(parentKey[j].ExternalName);

                                if (!StringUtil.EqualsIgnoreCase(indexDBAtts[j].ExternalName, attParKey))
                                {
                                    isFKIndex = false;
                                    break;
                                }

                                if (!currIndex.GetAttributeOrder(attParKey).Equals("Ascending"))
                                {
                                    isFKIndex = false;
                                    break;
                                }
                            }

                            if (isFKIndex)
                            {
                                // The first FK that fits ends the search.
                                break;
                            }
                        }
                    }
                }
            }

            currIndex.IsFKIndex = isFKIndex;
		}
			
		/// <summary>
		/// Creates Subtype Actions.
		/// </summary>
		/// <returns>Void.</returns>
		private void CreateSubtypeActionsAux()
		{		
			Action		action;			
			DBObject	currObject;
			DBTable		currTable;	

			// Walks the system's selected objects with no check of AvoidChangesInAnalysis; each
			// subtype-group FK whose target is selected yields one group action and subtype
			// actions for its columns.
			foreach (DBObject currObject_loopVariable in DVGSystemClass.Instance.SelectedObjects)
			{
				currObject = currObject_loopVariable;
				if (currObject.IsTable())
				{
					currTable = (DBTable)currObject;
					// Get the FKs of each DBTable that is a supertype group
					foreach (DBForeignKey dbFK in currTable.ForeignKeys)
					{
						if (dbFK.IsSubtypeGroup)
						{
							DBTable supertype = (DBTable)DVGSystemClass.Instance.GetSelectedObject(dbFK.FKTableName);
							
							if (supertype != null)
							{
								action = Action.NewAction(Action.SUBTYPE_GROUP);
								// The group name joins the table's Name, the separator and the
								// target's name, made unique by SetSTGroupCorrectName. Example:
								// with "_" INVOICES and DOCUMENTS give INVOICES_DOCUMENTS.
								string objName = SetSTGroupCorrectName(currObject.Name + sep + dbFK.FKTableName);
								((CreateAction)action).ExternalName = objName;
								((CreateAction)action).ObjectName = objName;
								((CreateAction)action).GroupAssocTable = currObject.ExternalName;
								// The group action goes in at position 0; the subtype actions
								// below use the single-argument Add.
								actions.Add(action, 0);

								currObject.Actions.Add(action);
								
								// Se recorre la lista de atributos del subtipo -> se pregunta si existe el atributo asociado en el supertipo
								// si existe -> creo el atributo: subtipo correspondiente.
								foreach (DBFKAttribute dbFKAtt in dbFK.FKAttributes)
								{
									// Creo la accion de AddSubtypeAction con los datos que necesito.
									DBAttribute dbSupertypeAtt = supertype.GetAttribute(dbFKAtt.ForeignKeys.GetById(dbFK.DBFKId).FKAttributeName);
									// Each FK column must map to a supertype attribute; the
									// subtype action links the column's analyzed name to that
									// attribute's analyzed name.
									if (dbSupertypeAtt != null)
									{
										if (Logger.Log.IsDebugEnabled)
										{
											Logger.Log.Debug("Creating subtype from " + currObject.ExternalName + "." + dbFKAtt.ExternalName + " to " + dbFK.FKTableName + "." + dbSupertypeAtt.ExternalName);
										}

										Action subtypeAction = Action.NewAction(Action.SUBTYPE);
										((AddSubtypeAttributeAction)subtypeAction).ExternalName = dbFKAtt.ExternalName;
										((AddSubtypeAttributeAction)subtypeAction).AttributeDecimals = dbFKAtt.Type.Decimals;
										((AddSubtypeAttributeAction)subtypeAction).AttributeLength = dbFKAtt.Type.Length;
										((AddSubtypeAttributeAction)subtypeAction).AttributePosition = dbFKAtt.Position;
										((AddSubtypeAttributeAction)subtypeAction).AttributeType = dbFKAtt.Type.Name;										

										((AddSubtypeAttributeAction)subtypeAction).AttributeName = dbFKAtt.AnalysisKeyName;										
										((AddSubtypeAttributeAction)subtypeAction).AllowNulls = dbFKAtt.AllowNulls;
										((AddSubtypeAttributeAction)subtypeAction).IsForeignKey = true;
										((AddSubtypeAttributeAction)subtypeAction).IsPrimaryKey = dbFKAtt.IsPrimaryKey;

										((AddSubtypeAttributeAction)subtypeAction).ExternalObjectName = currObject.ExternalName;
										((AddSubtypeAttributeAction)subtypeAction).ObjectName = currObject.Name;										
										((AddSubtypeAttributeAction)subtypeAction).SubtypeGroupName = objName;
										
										((AddSubtypeAttributeAction)subtypeAction).SupertypeName = dbSupertypeAtt.AnalysisKeyName;
										((AddSubtypeAttributeAction)subtypeAction).SupertypeTableName = supertype.ExternalName;

										((AddSubtypeAttributeAction)subtypeAction).AddOnlySubtype = true;

										actions.Add(subtypeAction);								
										currObject.Actions.Add(subtypeAction);
									}										
									else
									{
										// Missing pieces are written only to the debug log; no
										// warning is added.
										if (Logger.Log.IsDebugEnabled)
										{
											Logger.Log.Debug("ERROR: Foreign key from " + currObject.ExternalName + "." + dbFKAtt.ExternalName + " to " + dbFK.FKTableName + " not found");
										}
									}
								}
							}
							else
							{
								if (Logger.Log.IsDebugEnabled)
								{
									Logger.Log.Debug("ERROR: " + dbFK.FKTableName + " not found as selected object");
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets an unique and valid name for an Index.
		/// </summary>
		/// <param name="givenName">String with the default Name.
		/// </param><returns>
		/// String with a valid and unique name for the Index.
		/// </returns>
		private string SetIndexCorrectName(string givenName)
		{
			// Invalid characters are replaced first; uniqueness is then checked case-insensitively
			// against gxIndexesNames.
			string temp = DVGUtilities.ReplaceInvalidCharacters(givenName);

			// With truncation, the limit is the TablesName length from the settings.
			if (DVGSystemClass.Instance.MustTruncateNames() || DVGSystemClass.Instance.Settings.TablesName!=UserSettings.DEFAULT_TBL_LEN)
			{
				int    dbmaxlen = DVGSystemClass.Instance.Settings.TablesName;
				string tst = temp;
				if (tst.Length > dbmaxlen)
				{
					tst = tst.Substring(0, dbmaxlen);
				}
			
				// A seen name has its count raised and its base cut just enough to append the
				// count within the limit. Example: limit 8, IX_ORDERS is cut to IX_ORDER; the
				// first use returns IX_ORDER, the second gets count 2, dif 1, giving IX_ORDE2.
				object cant = gxIndexesNames[tst.ToLower()];
				if (cant != null)
				{
					int cantInt = int.Parse(cant.ToString());
					cantInt++;
					gxIndexesNames[tst.ToLower()] = cantInt;				
					
					string newNum = cantInt.ToString();
					int newlen = newNum.Length;
					int dif = tst.Length + newlen - dbmaxlen;				
					if (dif > 0)
					{
						temp = tst.Substring(0, tst.Length - dif);
					}
					temp = temp + cantInt;
				}
				else
				{
					gxIndexesNames.Add(tst.ToLower(), 1);
					temp = tst;
				}
			}
			else
			{
				// Without truncation the count is just appended: a second IX becomes IX2.
				object cant = gxIndexesNames[temp.ToLower()];
				if (cant != null)
				{
					int cantInt = int.Parse(cant.ToString());
					cantInt++;
					gxIndexesNames[temp.ToLower()] = cantInt;				
					temp = temp + cantInt;
				}
				else
				{					
					gxIndexesNames.Add(temp.ToLower(), 1);					
				}
			}
			// The final name is reserved too, so an index literally named IX2 later becomes IX22.
			if (gxIndexesNames[temp.ToLower()] == null)
			{
				gxIndexesNames.Add(temp.ToLower(), 1);				
			}
			return temp;
		}

		/// <summary>
		/// Sets an unique and valid name for an Subtype Group.
		/// </summary>
		/// <param name="givenName">String with the default Name.
		/// </param><returns>
		/// String with a valid and unique name for the Subtype Group.
		/// </returns>
		private string SetSTGroupCorrectName(string givenName)
		{
			// Same scheme as SetIndexCorrectName, with the ObjectsName length and gxGroupsNames,
			// so group names are counted apart from index names.
			string temp = DVGUtilities.ReplaceInvalidCharacters(givenName);
			
			if (DVGSystemClass.Instance.MustTruncateNames() || DVGSystemClass.Instance.Settings.ObjectsName != UserSettings.DEFAULT_OBJ_LEN)
			{
				int    dbmaxlen = DVGSystemClass.Instance.Settings.ObjectsName;
				string tst = temp;
				if (tst.Length > dbmaxlen)
				{
					tst = tst.Substring(0, dbmaxlen);
				}
				
				object cant = gxGroupsNames[tst.ToLower()];
				if (cant != null)
				{
					int cantInt = int.Parse(cant.ToString());
					cantInt++;
					gxGroupsNames[tst.ToLower()] = cantInt;		
					
					string newNum = cantInt.ToString();
					int newlen = newNum.Length;
					int dif = tst.Length + newlen - dbmaxlen;			
					if (dif > 0)
					{
						temp = tst.Substring(0, tst.Length - dif);
					}
					temp = temp + cantInt;
				}
				else
				{
					gxGroupsNames.Add(tst.ToLower(), 1);		
					temp = tst;
				}
			}
			else
			{
				object cant = gxGroupsNames[temp.ToLower()];
				if (cant != null)
				{
					int cantInt = int.Parse(cant.ToString());
					cantInt++;
					gxGroupsNames[temp.ToLower()] = cantInt;					
					temp = temp + cantInt;
				}
				else
				{					
					gxGroupsNames.Add(temp.ToLower(), 1);					
				}
			}
			if (gxGroupsNames[temp.ToLower()] == null)
			{
				gxGroupsNames.Add(temp.ToLower(), 1);				
			}
			return temp;
		}

		/// <summary>
		/// Applies the different rules to all the selected objects.
		/// </summary>
		/// <returns>
		/// Void.
		/// </returns>
		private void ApplyRulesForAllObjects()
		{
			// For each unflagged object, rules run on the object, then each attribute, then, for
			// tables, each index; each call gets the object's external name.
			foreach (DBObject currObject in selectedObjects)
			{
				if (!currObject.AvoidChangesInAnalysis)
				{
					ApplyRules(currObject, currObject.ExternalName);
	
					foreach (DBAttribute currAtt in currObject.Attributes)
					{
						ApplyRules(currAtt, currObject.ExternalName);
					}
	
					if (currObject.IsTable())
					{
						foreach (DBIndex dbIndex in ((DBTable)currObject).Indexes)
						{
							ApplyRules(dbIndex, currObject.ExternalName);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Applies the global, attribute, index and table rules.
		/// </summary>
		/// <param name="obj">Loaded object.
		/// </param><param name="tableName">Table Name.
		/// </param><returns>
		/// Void.
		/// </returns>
		private void ApplyRules(object obj, string tableName)
		{
			// Global rules run first, on anything passed in.
			foreach (Rule rule in DVGSystemClass.Instance.GlobalRules)
			{
				rule.Apply(obj, tableName);
			}
	
			// Type-specific rules match exact runtime types: only DBAttribute and DBFKAttribute
			// get attribute rules, only DBIndex index rules, only DBTable and DBView table rules.
			if (obj.GetType().Equals(typeof(DBAttribute)) || obj.GetType().Equals(typeof(DBFKAttribute)))
			{
				foreach (Rule rule in DVGSystemClass.Instance.AttributeRules)
				{
					rule.Apply(obj, tableName);
				}
			}
	
			if (obj.GetType().Equals(typeof(DBIndex)))
			{
				foreach (Rule rule in DVGSystemClass.Instance.IndexRules)
				{
					rule.Apply(obj, tableName);
				}
			}
	
			if (obj.GetType().Equals(typeof(DBTable)) || obj.GetType().Equals(typeof(DBView)))
			{
				foreach (Rule rule in DVGSystemClass.Instance.TableRules)
				{
					rule.Apply(obj, tableName);
				}
			}
		}
		
		/// <summary>
		/// Returns whether the current table has the specified index already, considering that indexes that don't match
		/// exactly can still match partially and thus still be considered the same index.
		/// </summary>
		/// <param name="currTable">The table to search this index in.
		/// </param><param name="attributes">The attributes to check for.
		/// </param><returns>If the index attributes to search exactly matches the attributes of this index, or if the current index
		///  contains the given index.
		///  </returns>
		private bool HasAnIndex(DBTable currTable, DBAttributeCollection attributes, out DBIndex index)
		{
			// Returns the first index whose columns equal the attributes in count and position, by
			// external name and case-sensitively; sort order and uniqueness are not checked, and
			// index is null when false.
			index = null;
			int fkAttQty = attributes.Count;
			int matchedAttIndex = 0;
			bool foundIndex      = false;
			AttributeOrder	currIndexAtt;
	
			DBIndex currIndex;
			
			foreach (DBIndex index_loopVariable in currTable.Indexes)
			{
				
				foundIndex      = true;
				currIndex = index_loopVariable;
				if (currIndex.Attributes.Count != fkAttQty)
				{
					foundIndex = false;
				}
				else
				{
					for (matchedAttIndex = 0; matchedAttIndex < fkAttQty; matchedAttIndex++)
					{
						currIndexAtt = (AttributeOrder)currIndex.Attributes[matchedAttIndex];
						if ( !currIndexAtt.attributeName.Equals(attributes[matchedAttIndex].ExternalName) )
						{
							foundIndex = false;
						}
						
						if (!foundIndex)
						{
							break;
						}			
					}
				}
	
				if (foundIndex)
				{
					index = currIndex;
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Resets all the stored analysis results.
		/// </summary>
		public void ResetAnalysis()
		{
			// Clears the cached extended table and both name counters and resets the runtime; the
			// flags read by the constructor are kept.
			selectionExtendedTable = null;
			
			gxIndexesNames.Clear();
			gxGroupsNames.Clear();
			
			prologRuntime.Reset();
		}
		#endregion private methods
	}
}
