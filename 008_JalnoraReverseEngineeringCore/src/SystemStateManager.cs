/*
 * Saves and restores the application's working state through one file. SaveState first copies the
 * state held by DVGSystemClass.Instance into this object's fields. It then serializes the object
 * to a temporary XML file beside the target, hands that file to FilesManager.CompressFile and
 * deletes the XML. RestoreState reverses the path: UncompressFile yields an XML path, a fresh
 * SystemStateManager is deserialized from it, and StateToSystem pushes its contents back into
 * DVGSystemClass.Instance, derives the situation state and reopens the KB when needed. Exceptions
 * in either direction go to HandleError and are not rethrown.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Jalnora.ReverseEngineering.Core.DB;
using Jalnora.ReverseEngineering.Core.GX;
using Jalnora.ReverseEngineering.Core.Actions;
using Jalnora.ReverseEngineering.Core.Rules;
using Jalnora.ReverseEngineering.Core.Warnings;

namespace Jalnora.ReverseEngineering.Core
{
	public class SystemStateManager
	{
		/// <summary>
		/// These fields mirror members of DVGSystemClass.Instance, and each has a public read/write
		/// property because XmlSerializer writes and reads only public members.
		/// </summary>
		private string dbms;
		private string databaseName;
		private string metadataPath;
		private string kbPath;
		private DBObjectCollection dbObjects;
		private GXObjectCollection gxObjects;
		private DBObjectCollection dbObjectsFromKB;
		private GXObjectCollection gxObjectsFromKB;
		private GXAttributeCollection gxAttributes;
		private DBObjectCollection selectedObjects;
		private ActionCollection actions;
		private UserSettings userSettings;
		private RuleCollection globalRules;
		private RuleCollection attributeRules;
		private RuleCollection indexRules;
		private RuleCollection tableRules;
		private WarningFixCollection warningFixes;
		private bool kbConnected;

		/// <summary>
		/// XmlSerializer needs a public parameterless constructor to build the instance in
		/// RestoreState; fields stay null until SystemToState or deserialization fills them.
		/// </summary>
		public SystemStateManager ()
		{

		}

		#region Properties

		public string DBMS
		{
			get{return this.dbms;}
			set{this.dbms = value;}
		}
		public string DatabaseName
		{
			get{return this.databaseName;}
			set{this.databaseName = value;}
		}
		public string MetadataPath
		{
			get{return this.metadataPath;}
			set{this.metadataPath = value;}
		}
		public string KBPath
			{
			get{return this.kbPath;}
			set{this.kbPath = value;}
		}
		public bool KBConnected
		{
			get{return this.kbConnected;}
			set{this.kbConnected = value;}
		}
		public DBObjectCollection DBObjects
		{
			get{return this.dbObjects;}
			set{this.dbObjects = value;}
		}
		public DBObjectCollection DBObjectsFromKB
		{
			get{return this.dbObjectsFromKB;}
			set{this.dbObjectsFromKB = value;}
		}

		public DBObjectCollection SelectedObjects
		{
			get{return this.selectedObjects;}
			set{this.selectedObjects = value;}
		}

		
		public GXObjectCollection GXObjects 
		{
			get{return this.gxObjects;}
			set{this.gxObjects = value;}
		}

		public GXObjectCollection GXObjectsFromKB 
		{
			get{return this.gxObjectsFromKB;}
			set{this.gxObjectsFromKB = value;}
		}

		public GXAttributeCollection GXAttributes 
		{
			get{return this.gxAttributes;}
			set{this.gxAttributes = value;}
		}
		
		public ActionCollection Actions
		{
			get{return this.actions;}
			set{this.actions = value;}
		}

		public UserSettings Settings
		{
			get{return this.userSettings;}
			set{this.userSettings = value;}
		}

		public WarningFixCollection WarningFixes
		{
			get{return this.warningFixes;}
			set{this.warningFixes = value;}
		}

		public RuleCollection GlobalRules 
		{
			get{return this.globalRules;}
			set{this.globalRules = value;}
		}
		public RuleCollection AttributeRules 
		{
			get{return this.attributeRules;}
			set{this.attributeRules = value;}
		}
		public RuleCollection IndexRules 
		{
			get{return this.indexRules;}
			set{this.indexRules = value;}
		}
		public RuleCollection TableRules 
		{
			get{return this.tableRules;}
			set{this.tableRules = value;}
		}

		#endregion

		#region Methods
		public void SaveState (string fileName)
		{
			try
			{
				// Must run before Serialize, because the fields are only snapshots taken here;
				// without it the file would hold whatever an earlier save left, or nulls.
				SystemToState ();
				// Builds the intermediate path by swapping the extension for .xml in the same
				// folder, e.g. "out/run.state" becomes "out/run.xml".
				string dicName = System.IO.Path.Combine (System.IO.Path.GetDirectoryName (fileName), System.IO.Path.GetFileNameWithoutExtension (fileName));
				string xmlFileName = dicName + ".xml";

				// The empty default namespace keeps elements unqualified; RestoreState builds its
				// serializer the same way so both sides read and write the same shape.
				XmlSerializer serializer = new XmlSerializer (typeof(SystemStateManager), "");
				TextWriter textWriter = new StreamWriter (xmlFileName);
				serializer.Serialize (textWriter, this);
				textWriter.Close ();
				// The XML is only an intermediate: the file at fileName is produced from it by
				// CompressFile, after which the XML is removed.
				DVGSystemClass.Instance.FilesManager.CompressFile (xmlFileName, fileName, 9);
				File.Delete (xmlFileName);
			}
			catch(Exception ex)
			{
				// Failures anywhere above, including in SystemToState, are reported here and
				// swallowed, so SaveState returns normally either way.
				DVGSystemClass.Instance.HandleError("Error saving system state", ex);
			}
		}

		public void RestoreState(string fileName)
		{
			try
			{
				// UncompressFile hands back the path of the extracted XML; an empty string is
				// treated as a file that is not saved state.
				string xmlFileName = DVGSystemClass.Instance.FilesManager.UncompressFile(fileName);
				if(!xmlFileName.Equals(""))
				{	
					XmlSerializer serializer = new XmlSerializer (typeof(SystemStateManager), "");
					TextReader textReader = new StreamReader (xmlFileName);
					// Deserializes into a separate instance, not into this one, so StateToSystem
					// reads every restored value from tempObj.
					SystemStateManager tempObj = (SystemStateManager) serializer.Deserialize (textReader);
					textReader.Close ();

					StateToSystem(tempObj);
				}
				else
				{
					DVGSystemClass.Instance.HandleError("System information is not in the correct format");
				}
			}
			catch(Exception ex)
			{
				DVGSystemClass.Instance.HandleError("Error restoring system state", ex);
			}
		}
		
		/// <summary>
		/// Copies each piece of live state from DVGSystemClass.Instance into the matching field so
		/// the public properties expose it to XmlSerializer.
		/// </summary>
		private void SystemToState()
		{		
			this.dbObjects = DVGSystemClass.Instance.DBObjects;
			this.gxObjects = DVGSystemClass.Instance.GXObjects;
			this.dbObjectsFromKB = DVGSystemClass.Instance.DBObjectsFromKB;
			this.gxObjectsFromKB = DVGSystemClass.Instance.GXObjectsFromKB;
			this.gxAttributes = DVGSystemClass.Instance.GXAttributes;
			this.selectedObjects = DVGSystemClass.Instance.SelectedObjects;
			this.actions = DVGSystemClass.Instance.Actions;
			this.userSettings = DVGSystemClass.Instance.Settings;
			this.globalRules = DVGSystemClass.Instance.GlobalRules;
			this.attributeRules = DVGSystemClass.Instance.AttributeRules;
			this.indexRules = DVGSystemClass.Instance.IndexRules;
			this.tableRules = DVGSystemClass.Instance.TableRules;
			this.warningFixes = DVGSystemClass.Instance.WarningFixes;
			this.kbConnected = DVGSystemClass.Instance.KBConnected;

			this.metadataPath = DVGSystemClass.Instance.MetadataPath;
			this.kbPath = DVGSystemClass.Instance.KBPath;
			this.databaseName = DVGSystemClass.Instance.DatabaseName;
			this.dbms = DVGSystemClass.Instance.DBMS;
		}
		private void StateToSystem(SystemStateManager tempObj)
		{
			// ResetSituation runs before any AddRange because the restored items are appended to
			// the live collections rather than replacing them.
			DVGSystemClass.Instance.ResetSituation();
			DVGSystemClass.Instance.DBObjects.AddRange(tempObj.dbObjects);
			DVGSystemClass.Instance.GXObjects.AddRange(tempObj.gxObjects);
			DVGSystemClass.Instance.DBObjectsFromKB.AddRange(tempObj.dbObjectsFromKB);
			DVGSystemClass.Instance.GXObjectsFromKB.AddRange(tempObj.gxObjectsFromKB);
			DVGSystemClass.Instance.GXAttributes.AddRange(tempObj.gxAttributes);
			DVGSystemClass.Instance.SelectedObjects.AddRange(tempObj.selectedObjects);
			DVGSystemClass.Instance.Actions.AddRange(tempObj.actions);
			// SetSettings receives the restored instance, while TemporarySettings gets a separate
			// object built by the copy constructor, so changing one does not change the other.
			DVGSystemClass.Instance.SetSettings(tempObj.userSettings);
			DVGSystemClass.Instance.TemporarySettings = new UserSettings(tempObj.userSettings);
			DVGSystemClass.Instance.GlobalRules.AddRange(tempObj.globalRules);
			DVGSystemClass.Instance.AttributeRules.AddRange(tempObj.attributeRules);
			DVGSystemClass.Instance.IndexRules.AddRange(tempObj.indexRules);
			DVGSystemClass.Instance.TableRules.AddRange(tempObj.tableRules);
			DVGSystemClass.Instance.WarningFixes.AddRange(tempObj.warningFixes);
			DVGSystemClass.Instance.KBConnected = tempObj.kbConnected;
			DVGSystemClass.Instance.MetadataPath = tempObj.metadataPath;
			DVGSystemClass.Instance.KBPath = tempObj.kbPath;
			DVGSystemClass.Instance.DatabaseName = tempObj.databaseName;
			DVGSystemClass.Instance.DBMS = tempObj.dbms;

			// The state is picked by the furthest stage that has data, tested in this order: e.g.
			// 0 GX objects, 3 selected and 10 DB objects give AFTER_SELECT, while any GX objects
			// give AFTER_ANALISYS whatever the other counts.
			if(tempObj.gxObjects.Count > 0)
			{
				DVGSystemClass.State = DVGSystemClass.SituationStates.AFTER_ANALISYS;
			}
			else if(tempObj.selectedObjects.Count > 0)
			{
				DVGSystemClass.State = DVGSystemClass.SituationStates.AFTER_SELECT;
			}
			else if(tempObj.dbObjects.Count > 0)
			{
				DVGSystemClass.State = DVGSystemClass.SituationStates.AFTER_CONNECT;
			}
			else
			{
				DVGSystemClass.State = DVGSystemClass.SituationStates.INITIAL;
			}

			// The >= compares enum values by order, so any state at or past AFTER_CONNECT
			// qualifies; the KB is reopened only if it was connected when saved, using the
			// restored KB path.
			if(DVGSystemClass.State >= DVGSystemClass.SituationStates.AFTER_CONNECT && tempObj.kbConnected)
			{
				DVGSystemClass.Instance.KBLoader.OpenKB(tempObj.kbPath);
			}
			// Called last so that listeners see the fully restored collections, settings, paths
			// and state.
			DVGSystemClass.Instance.NotifyStateChange();
		}
		#endregion
	}
}
