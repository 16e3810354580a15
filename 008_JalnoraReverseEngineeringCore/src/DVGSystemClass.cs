using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml;

using Jalnora.ReverseEngineering.Config.Util;

using Jalnora.ReverseEngineering.Core.Actions;
using Jalnora.ReverseEngineering.Core.DB;
using Jalnora.ReverseEngineering.Core.GX;
using Jalnora.ReverseEngineering.Core.Helpers;
using Jalnora.ReverseEngineering.Core.Prolog;
using Jalnora.ReverseEngineering.Core.Rules;
using Jalnora.ReverseEngineering.Core.Warnings;
using Jalnora.ReverseEngineering.Core.XPZ;

using Action = Jalnora.ReverseEngineering.Core.Actions.Action;

namespace Jalnora.ReverseEngineering.Core
{
	/// <summary>
	/// The state of a reverse engineering session and the steps the wizard runs on it: load the
	/// metadata, select objects, analyze them, build the knowledge base objects, write the export
	/// file and consolidate it. Progress and errors go to the registered runtime listeners.
	/// </summary>
	public class DVGSystemClass : Jalnora.ReverseEngineering.KBase.IKBErrorListener
	{
		/// <summary>
		/// The products the program runs as, chosen by the "app.Product" setting: "GX" (the
		/// default), "DK" or "GXQ". Elderen is another name for ELDEREN.
		/// </summary>
		public enum Products
		{
			ELDEREN = 1,
			VALLEVAN = 2,
			GXQUERY = 3,
			DOORKEEPER = 4,
			GXW = 5,
			NET_Manager = 6,
			OpenEdge = 7,
			Studio = 8,
			AlmResolver = 9,
			Widen = 10,
			Jalnora = 11,
			Elderen = ELDEREN
		}

		/// <summary>
		/// How far the session got; one more than the index of the wizard page that shows it.
		/// </summary>
		public enum SituationStates
		{
			INITIAL = 1,
			AFTER_CONNECT = 2,
			AFTER_SELECT = 3,
			AFTER_ANALISYS = 4
		}

		/// <summary>
		/// The naming rule under which equal attribute names are one attribute.
		/// </summary>
		public const int AutoNamming = (int)UserSettings.Rules.SameNameSameThing;

		private static DVGSystemClass instance = null;
		private static Products product = ReadProduct();
		private static SituationStates state = SituationStates.INITIAL;

		private ArrayList listeners = new ArrayList();

		private string dbms = "";
		private string databaseName = "";
		private string odbcDatasource = "";
		private string metadataPath = "";
		private string kbPath = "";
		private bool kbConnected = false;
		private bool redoAnalysisFlag = false;
		private bool reAnalyzing = false;
		private int errorsReported = 0;

		private DBObjectCollection dbObjects = new DBObjectCollection();
		private DBObjectCollection selectedObjects = new DBObjectCollection();
		private DBObjectCollection dbObjectsFromKB = new DBObjectCollection();
		private GXObjectCollection gxObjects = new GXObjectCollection();
		private GXObjectCollection gxObjectsFromKB = new GXObjectCollection();
		private GXAttributeCollection gxAttributes = new GXAttributeCollection();
		private ActionCollection actions = new ActionCollection();
		private WarningFixCollection warningFixes = new WarningFixCollection();
		private RuleCollection globalRules = new RuleCollection();
		private RuleCollection attributeRules = new RuleCollection();
		private RuleCollection indexRules = new RuleCollection();
		private RuleCollection tableRules = new RuleCollection();

		private UserSettings settings;
		private UserSettings temporarySettings;
		/// <summary>
		/// The settings the last analysis ran with.
		/// </summary>
		private UserSettings analyzedSettings;

		private PrologRuntime runtime;
		private IGXKnowledgeBaseLoader kbLoader;
		private FilesManager filesManager;

		private DVGSystemClass()
		{
			runtime = new CSharpRuntime();
			kbLoader = new GXKnowledgeBaseLoader();
			filesManager = new FilesManager();
			Jalnora.ReverseEngineering.KBase.KBErrorHandler.Instance.AddListener(this);
		}

		public static DVGSystemClass Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new DVGSystemClass();
					// Settings are built once the instance exists, since they read it.
					instance.settings = new UserSettings();
					instance.temporarySettings = new UserSettings(instance.settings);
				}
				return instance;
			}
		}

		private static Products ReadProduct()
		{
			string str = Jalnora.ReverseEngineering.Config.Config.Get("app", "Product").Trim();
			if (str.Equals("DK"))
				return Products.VALLEVAN;
			if (str.Equals("GXQ"))
				return Products.GXQUERY;
			return Products.ELDEREN;
		}

		#region Static properties
		public static Products Product
		{
			get { return product; }
			set { product = value; }
		}

		public static SituationStates State
		{
			get { return state; }
			set { state = value; }
		}

		public static string AppName
		{
			get { return "Reverse Engineering"; }
		}

		public static string AppVersion
		{
			get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
		}
		#endregion

		#region Properties
		public string DBMS
		{
			get { return dbms; }
			set { dbms = value; }
		}

		public string DatabaseName
		{
			get { return databaseName; }
			set { databaseName = value; }
		}

		public string ODBCDatasource
		{
			get { return odbcDatasource; }
			set { odbcDatasource = value; }
		}

		public string MetadataPath
		{
			get { return metadataPath; }
			set { metadataPath = value; }
		}

		public string KBPath
		{
			get { return kbPath; }
			set { kbPath = value; }
		}

		public bool KBConnected
		{
			get { return kbConnected; }
			set { kbConnected = value; }
		}

		/// <summary>
		/// Set when rules or settings changed since the last analysis.
		/// </summary>
		public bool RedoAnalysisFlag
		{
			get { return redoAnalysisFlag; }
			set { redoAnalysisFlag = value; }
		}

		/// <summary>
		/// True while ReAnalyze refreshes the listeners.
		/// </summary>
		public bool ReAnalyzing
		{
			get { return reAnalyzing; }
		}

		public DBObjectCollection DBObjects
		{
			get { return dbObjects; }
		}

		public DBObjectCollection SelectedObjects
		{
			get { return selectedObjects; }
		}

		public DBObjectCollection DBObjectsFromKB
		{
			get { return dbObjectsFromKB; }
		}

		public GXObjectCollection GXObjects
		{
			get { return gxObjects; }
		}

		public GXObjectCollection GXObjectsFromKB
		{
			get { return gxObjectsFromKB; }
		}

		public GXAttributeCollection GXAttributes
		{
			get { return gxAttributes; }
		}

		public ActionCollection Actions
		{
			get { return actions; }
		}

		public WarningFixCollection WarningFixes
		{
			get { return warningFixes; }
		}

		public RuleCollection GlobalRules
		{
			get { return globalRules; }
		}

		public RuleCollection AttributeRules
		{
			get { return attributeRules; }
		}

		public RuleCollection IndexRules
		{
			get { return indexRules; }
		}

		public RuleCollection TableRules
		{
			get { return tableRules; }
		}

		public UserSettings Settings
		{
			get { return settings; }
		}

		/// <summary>
		/// Settings being edited; SaveTemporarySettings makes them the settings.
		/// </summary>
		public UserSettings TemporarySettings
		{
			get { return temporarySettings; }
			set { temporarySettings = value; }
		}

		public PrologRuntime Runtime
		{
			get { return runtime; }
		}

		public IGXKnowledgeBaseLoader KBLoader
		{
			get { return kbLoader; }
		}

		public FilesManager FilesManager
		{
			get { return filesManager; }
		}
		#endregion

		#region Settings
		public void SetSettings(UserSettings newSettings)
		{
			if (newSettings != null)
				settings = newSettings;
		}

		public void SaveTemporarySettings()
		{
			settings = new UserSettings(temporarySettings);
		}

		public void UpdateRedoAnalysisFlag()
		{
			redoAnalysisFlag = analyzedSettings != null && !settings.Equals(analyzedSettings);
		}

		/// <summary>
		/// Gives the data views the datastore of the settings.
		/// </summary>
		public void UpdateGXObjectsProperties()
		{
			foreach (GXObject obj in gxObjects)
			{
				if (obj.IsDataView())
					((GXDataView)obj).Datastore = settings.Datastore;
			}
		}

		/// <summary>
		/// Names are cut to the significant lengths when they go to a knowledge base.
		/// </summary>
		public bool MustTruncateNames()
		{
			return kbConnected;
		}
		#endregion

		#region Listeners
		public void AddRuntimeListener(IRuntimeListener listener)
		{
			listeners.Add(listener);
		}

		public void StartListeners()
		{
			foreach (IRuntimeListener listener in listeners)
				listener.Start();
		}

		public void StopListeners()
		{
			foreach (IRuntimeListener listener in listeners)
				listener.Stop();
		}

		public void NotifyProcessName(string processName)
		{
			foreach (IRuntimeListener listener in listeners)
				listener.SetProcessName(processName);
		}

		public void NotifyProcessNoProgress(string processName)
		{
			foreach (IRuntimeListener listener in listeners)
				listener.SetProcessNoProgress(processName);
		}

		public void NotifyObjectsQuantity(int quantity)
		{
			foreach (IRuntimeListener listener in listeners)
				listener.SetObjectsQuantity(quantity);
		}

		public void NotifyListenersAboutObject(string message)
		{
			foreach (IRuntimeListener listener in listeners)
				listener.UpdateObject(message);
		}

		public void NotifyStateChange()
		{
			foreach (IRuntimeListener listener in listeners)
				listener.UpdateSystemState();
		}

		public void NotifyObjectSelectedForReport(string objPreffix, string objName)
		{
			foreach (IRuntimeListener listener in listeners)
				listener.ObjectSelectedForReport(objPreffix, objName);
		}

		public void NotifyAttributeSelectedForReport(string attName)
		{
			foreach (IRuntimeListener listener in listeners)
				listener.AttributeSelectedForReport(attName);
		}

		public void HandleError(string errorMessage)
		{
			errorsReported++;
			foreach (IRuntimeListener listener in listeners)
				listener.HandleError(errorMessage);
		}

		public void HandleError(string errorMessage, Exception innerException)
		{
			errorsReported++;
			foreach (IRuntimeListener listener in listeners)
				listener.HandleError(errorMessage, innerException);
		}
		#endregion

		#region Steps
		/// <summary>
		/// Opens the knowledge base at KBPath and reads its tables; false when the folder holds no
		/// knowledge base. Errors opening it are reported to the listeners, and leave KBConnected
		/// unset.
		/// </summary>
		public bool KBPathOK()
		{
			kbConnected = false;
			if (!Jalnora.KnowledgeBase.KnowledgeBase.KnowledgeBaseExistsIn(kbPath))
				return false;
			filesManager.AddRecentKBase(kbPath);
			dbObjectsFromKB.Clear();
			gxObjectsFromKB.Clear();
			int errors = errorsReported;
			kbLoader.OpenKB(kbPath);
			kbConnected = errorsReported == errors;
			if (kbConnected)
				kbLoader.LoadKBInformation();
			return true;
		}

		/// <summary>
		/// Reads the metadata file at MetadataPath into DBObjects; the selection starts empty.
		/// </summary>
		public void LoadMetadata()
		{
			try
			{
				selectedObjects.Clear();
				ResetAnalisis();
				new MetadataLoader(dbObjects).Load(metadataPath);
				filesManager.AddRecentMetadata(metadataPath);
				state = SituationStates.AFTER_CONNECT;
			}
			catch (Exception ex)
			{
				HandleError("Error loading metadata", ex);
			}
		}

		/// <summary>
		/// Analyzes the selected objects into Actions, starting from the objects as read and
		/// applying the rules and settings in force.
		/// </summary>
		public void Analyze()
		{
			ResetAnalisis();
			analyzedSettings = new UserSettings(settings);
			state = SituationStates.AFTER_SELECT;
			new ConflictAnalyzer(selectedObjects, actions).Analyze();
			if (actions.Count > 0)
				state = SituationStates.AFTER_ANALISYS;
		}

		/// <summary>
		/// Builds the knowledge base objects and attributes from the Actions: first the objects,
		/// then their attributes and indexes, last the transactions.
		/// </summary>
		public void ConvertMetadata()
		{
			try
			{
				gxObjects.Clear();
				gxAttributes.Clear();
				for (int phase = 1; phase <= 3; phase++)
				{
					foreach (Action action in actions)
					{
						if (action.Phase == phase)
							action.Execute();
					}
				}
				UpdateGXObjectsProperties();
			}
			catch (Exception ex)
			{
				HandleError("Error generating objects", ex);
			}
		}

		/// <summary>
		/// Takes the edited settings, analyzes again and lets the listeners show the new result.
		/// </summary>
		public void ReAnalyze()
		{
			SaveTemporarySettings();
			Analyze();
			ConvertMetadata();
			redoAnalysisFlag = false;
			reAnalyzing = true;
			try
			{
				foreach (IRuntimeListener listener in listeners)
					listener.UpdateAfterReAnalysis();
			}
			finally
			{
				reAnalyzing = false;
			}
		}

		/// <summary>
		/// Forgets everything read and analyzed; the rules and settings stay.
		/// </summary>
		public void ResetSituation()
		{
			ResetAnalisis();
			dbObjects.Clear();
			selectedObjects.Clear();
			dbObjectsFromKB.Clear();
			gxObjectsFromKB.Clear();
			state = SituationStates.INITIAL;
		}

		/// <summary>
		/// Forgets the analysis: the steps, objects and fixes, and what the analysis and the rules
		/// changed in the selected objects.
		/// </summary>
		public void ResetAnalisis()
		{
			actions.Clear();
			gxObjects.Clear();
			gxAttributes.Clear();
			warningFixes.Clear();
			runtime.Reset();
			foreach (DBObject obj in selectedObjects)
			{
				if (obj.LoadedFormKB)
					continue;
				obj.Name = obj.ExternalName;
				obj.Warnings = new WarningCollection();
				obj.Actions = new ActionCollection();
				obj.AvoidChangesInAnalysis = false;
				foreach (DBAttribute att in obj.Attributes)
				{
					att.Name = att.ExternalName;
					att.AnalysisKeyName = "";
					if (att.ForcedPrimaryKey)
					{
						att.IsPrimaryKey = false;
						att.ForcedPrimaryKey = false;
					}
				}
				if (obj.IsTable())
				{
					foreach (DBIndex index in ((DBTable)obj).Indexes)
						index.Name = index.ExternalName;
				}
			}
			// Tables the last analysis took from the knowledge base leave the selection.
			for (int i = selectedObjects.Count - 1; i >= 0; i--)
			{
				if (selectedObjects[i].LoadedFormKB)
					selectedObjects.RemoveAt(i);
			}
			if (state > SituationStates.AFTER_SELECT)
				state = SituationStates.AFTER_SELECT;
		}

		/// <summary>
		/// Writes the knowledge base objects and attributes built by the analysis to the export
		/// file; objects read from the knowledge base are not written.
		/// </summary>
		public void GenerateXPZ(string xpzFileName)
		{
			try
			{
				NotifyProcessNoProgress("Writing " + Path.GetFileName(xpzFileName) + "...");
				XPZDocument xpz = new XPZDocument(xpzFileName);
				xpz.WriteSource(product.ToString(), dbms, databaseName);
				xpz.StartObjects();
				foreach (GXObject obj in gxObjects)
				{
					if (!obj.LoadedFormKB)
						xpz.WriteObject(obj, settings.Folder);
				}
				xpz.EndList();
				xpz.StartAttributes();
				foreach (GXAttribute att in gxAttributes)
				{
					if (!att.LoadedFormKB)
						xpz.WriteAttribute(att);
				}
				xpz.EndList();
				xpz.Close();
				StopListeners();
			}
			catch (Exception ex)
			{
				HandleError("Error generating the export file", ex);
			}
		}

		/// <summary>
		/// Imports the export file into the connected knowledge base, which takes the significant
		/// name lengths of the settings.
		/// </summary>
		public void ConsolidateXPZ(string xpzFileName)
		{
			if (kbConnected)
				kbLoader.Consolidate(xpzFileName, settings.AttributesName, settings.TablesName, settings.ObjectsName);
		}
		#endregion

		#region Lookups
		/// <summary>
		/// The selected object with that database name, in any letter case; null when not selected.
		/// </summary>
		public DBObject GetSelectedObject(string externalName)
		{
			return Find(selectedObjects, externalName);
		}

		/// <summary>
		/// The object of the metadata with that database name; null when there is none.
		/// </summary>
		public DBObject GetDBObject(string externalName)
		{
			return Find(dbObjects, externalName);
		}

		private static DBObject Find(DBObjectCollection objs, string externalName)
		{
			foreach (DBObject obj in objs)
			{
				if (StringUtil.EqualsIgnoreCase(obj.ExternalName, externalName))
					return obj;
			}
			return null;
		}

		public GXObject GetGXObject(string objPreffix, string objName)
		{
			foreach (GXObject obj in gxObjects)
			{
				if (obj.ObjPreffix.Equals(objPreffix) && StringUtil.EqualsIgnoreCase(obj.Name, objName))
					return obj;
			}
			return null;
		}

		public GXObjectCollection GetGXObjectsWithAttribute(string attName)
		{
			GXObjectCollection result = new GXObjectCollection();
			foreach (GXObject obj in gxObjects)
			{
				GXObjectWAttributes withAtts = obj as GXObjectWAttributes;
				if (withAtts != null && withAtts.GetAttribute(attName) != null)
					result.Add(obj);
				GXSubTypeGroup group = obj as GXSubTypeGroup;
				if (group != null && (group.GetAttribute(attName) != null || group.IsSupertype(attName)))
					result.Add(obj);
			}
			return result;
		}

		/// <summary>
		/// The tables of searchIn that the foreign keys of table point at, added to related; with
		/// recursive, also the tables those point at, and so on.
		/// </summary>
		public void LoadRelated(DBTable table, DBObjectCollection searchIn, DBObjectCollection related, bool recursive)
		{
			foreach (DBForeignKey fk in table.ForeignKeys)
			{
				DBObject target = Find(searchIn, fk.FKTableName);
				if (target != null && target != table && !related.Contains(target))
				{
					related.Add(target);
					if (recursive && target.IsTable())
						LoadRelated((DBTable)target, searchIn, related, true);
				}
			}
		}

		/// <summary>
		/// The objects given, with every object of the metadata related to them by a foreign key
		/// in either direction, less those already selected.
		/// </summary>
		public DBObjectCollection GetRelatedObjects(DBObjectCollection objs)
		{
			DBObjectCollection result = new DBObjectCollection();
			foreach (DBObject obj in objs)
			{
				if (!selectedObjects.Contains(obj) && !result.Contains(obj))
					result.Add(obj);
				DBObjectCollection related = new DBObjectCollection();
				if (obj.IsTable())
					LoadRelated((DBTable)obj, dbObjects, related, false);
				foreach (DBObject other in dbObjects)
				{
					if (other.IsTable() && other != obj)
					{
						foreach (DBForeignKey fk in ((DBTable)other).ForeignKeys)
						{
							if (StringUtil.EqualsIgnoreCase(fk.FKTableName, obj.ExternalName) && !related.Contains(other))
								related.Add(other);
						}
					}
				}
				foreach (DBObject other in related)
				{
					if (!selectedObjects.Contains(other) && !result.Contains(other))
						result.Add(other);
				}
			}
			return result;
		}
		#endregion

		#region Selection and rules files
		/// <summary>
		/// Writes the database names of the selected objects, one a line.
		/// </summary>
		public void SelectionToFile(string fileName)
		{
			try
			{
				using (StreamWriter writer = new StreamWriter(fileName))
				{
					foreach (DBObject obj in selectedObjects)
						writer.WriteLine(obj.ExternalName);
				}
			}
			catch (Exception ex)
			{
				HandleError("Error saving selection", ex);
			}
		}

		/// <summary>
		/// The names a selection file holds.
		/// </summary>
		public ArrayList SelectionFromFile(string fileName)
		{
			ArrayList names = new ArrayList();
			try
			{
				foreach (string line in File.ReadAllLines(fileName))
				{
					if (!line.Trim().Equals(""))
						names.Add(line.Trim());
				}
			}
			catch (Exception ex)
			{
				HandleError("Error loading selection", ex);
			}
			return names;
		}

		/// <summary>
		/// Files the rule under its scope: any, attribute, index or table.
		/// </summary>
		public void AddRule(Rule rule)
		{
			switch ((Jalnora.ReverseEngineering.Config.ReverseConfiguration.RuleScopes)rule.RuleScope)
			{
				case Jalnora.ReverseEngineering.Config.ReverseConfiguration.RuleScopes.ATTRIBUTE:
					attributeRules.Add(rule);
					break;
				case Jalnora.ReverseEngineering.Config.ReverseConfiguration.RuleScopes.INDEX:
					indexRules.Add(rule);
					break;
				case Jalnora.ReverseEngineering.Config.ReverseConfiguration.RuleScopes.TABLE:
					tableRules.Add(rule);
					break;
				default:
					globalRules.Add(rule);
					break;
			}
		}

		public void DeleteAndUndoRules(RuleCollection rules)
		{
			foreach (Rule rule in rules)
			{
				globalRules.Remove(rule);
				attributeRules.Remove(rule);
				indexRules.Remove(rule);
				tableRules.Remove(rule);
				foreach (DBObject obj in selectedObjects)
					rule.Undo(obj, obj.ExternalName);
			}
		}

		public void SaveRulesToFile(string fileName)
		{
			try
			{
				XmlTextWriter writer = new XmlTextWriter(fileName, System.Text.Encoding.UTF8);
				writer.Formatting = Formatting.Indented;
				writer.WriteStartDocument();
				writer.WriteStartElement("Rules");
				foreach (RuleCollection rules in new RuleCollection[] {globalRules, attributeRules, indexRules, tableRules})
				{
					foreach (Rule rule in rules)
						rule.ToXml(writer);
				}
				writer.WriteEndElement();
				writer.WriteEndDocument();
				writer.Close();
			}
			catch (Exception ex)
			{
				HandleError("Error saving rules", ex);
			}
		}

		/// <summary>
		/// Adds the rules of the file to those in force.
		/// </summary>
		public void LoadRulesFromFile(string fileName)
		{
			try
			{
				XmlTextReader reader = new XmlTextReader(fileName);
				reader.XmlResolver = null;
				while (reader.Read())
				{
					if (reader.NodeType != XmlNodeType.Element)
						continue;
					Rule rule = null;
					if (reader.Name.Equals("RenameRule"))
						rule = Rule.NewRule(Rule.RENAME);
					else if (reader.Name.Equals("ReplaceRule"))
						rule = Rule.NewRule(Rule.REPLACE);
					else if (reader.Name.Equals("ChangeTypeRule"))
						rule = Rule.NewRule(Rule.CHANGE_TYPE);
					else if (reader.Name.Equals("AddRelationRule"))
						rule = Rule.NewRule(Rule.ADD_RELATION);
					if (rule != null)
					{
						rule.FromXml(reader);
						AddRule(rule);
					}
				}
				reader.Close();
				redoAnalysisFlag = true;
			}
			catch (Exception ex)
			{
				HandleError("Error loading rules", ex);
			}
		}
		#endregion
	}
}
