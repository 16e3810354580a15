/*
 * Holds the user's generation options and mirrors them into a CustomPropertyCollection for
 * editing. The fields are the working values. InitializeProperties builds the property list,
 * ObjectToProperties copies the fields into it, and PropertiesToObject parses the edited strings
 * back, so those methods must agree on every property key and display text. RefreshProperties
 * changes visibility depending on whether a KB is connected. Under the VALLEVAN product one shared
 * name length drives objects, tables and attributes, and several options are hidden.
 */
using System;
using System.Xml;
using System.ComponentModel;
using Jalnora.ReverseEngineering.Config;
using Jalnora.ReverseEngineering.Config.Properties;
using Jalnora.ReverseEngineering.Config.Logger;

namespace Jalnora.ReverseEngineering.Core
{
	/// <summary>
	/// Definition of settings the user can alter to customize his results 
	/// </summary>
	public class UserSettings : UIBindableObject
	{
		/// <summary>
		/// Stored in nammingRule as its int value (PreffixAllways 0, PreffixNeeded 1,
		/// SameNameSameThing 2); the user-facing texts are mapped to these values by string, not by
		/// position.
		/// </summary>
		public enum Rules {PreffixAllways, PreffixNeeded, SameNameSameThing};

		public const string DEFAULT_DATASTORE = "Default";
		public const int DEFAULT_ATT_LEN = 60;
		public const int DEFAULT_OBJ_LEN = 60;
		public const int DEFAULT_TBL_LEN = 60;

		#region Fields
		private bool generateTrns;
		private bool identifyMLevelTrns;
		private bool generateSchema;
		/// <summary>
		/// attributesName, tablesName and objectsName hold the significant name lengths labelled
		/// AttNames, TblNames and ObjNames in InitializeProperties.
		/// </summary>
		private int attributesName;
		private int tablesName;
		private int objectsName;
		private int vallevanLength;
		/// <summary>
		/// Starts at int.MaxValue; no editable property maps to it, so within this class only
		/// ReadGXQuerySettings and the copy constructor change it.
		/// </summary>
		private int maxTablePreffix;
		private int nammingRule;
		private string nameSeparator;
		private string datastore;
		private string folder;
		/// <summary>
		/// analysisDebug has no entry in the property list and is carried over only by the copy
		/// constructor and its public property.
		/// </summary>
		private bool analysisDebug;
		private bool backupBeforeConsolidate;
		private bool useDatabaseDescriptions;
		private bool generateViewsAsTransactions;
		#endregion
	
		#region Constructor

		public UserSettings()
		{
			this.generateTrns = true;
			this.identifyMLevelTrns = false;
			this.generateSchema = true;
			this.attributesName = DEFAULT_ATT_LEN;
			this.tablesName = DEFAULT_TBL_LEN;
			this.objectsName = DEFAULT_OBJ_LEN;
			// Used in place of the three separate name lengths when running as VALLEVAN.
			this.vallevanLength = DEFAULT_OBJ_LEN;
			this.maxTablePreffix = int.MaxValue;
			this.nammingRule = (int) Rules.PreffixNeeded;
			this.nameSeparator = "";
			this.datastore = DEFAULT_DATASTORE;
			this.folder = "";
			if(DVGSystemClass.Product == DVGSystemClass.Products.VALLEVAN)
			{
				this.folder = "BusinessComponents";
			}
			this.analysisDebug = false;
			this.backupBeforeConsolidate = true;
			this.useDatabaseDescriptions = true;
			this.generateViewsAsTransactions = false;

			// Unlike the copy constructor, this does not call ObjectToProperties, so the property
			// values are not filled from the defaults just set.
			InitializeProperties();
		}

		/// <summary>
		/// Copies every field of settings, then rebuilds the property list and fills it from the
		/// copied values; settings must not be null.
		/// </summary>
		public UserSettings(UserSettings settings)
		{
			this.generateTrns = settings.generateTrns;
			this.identifyMLevelTrns = settings.identifyMLevelTrns;
			this.objectsName = settings.objectsName;
			this.tablesName = settings.tablesName;
			this.attributesName = settings.attributesName;
			this.vallevanLength = settings.vallevanLength;
			this.maxTablePreffix = settings.maxTablePreffix;
			this.nammingRule = settings.nammingRule;
			this.nameSeparator = settings.nameSeparator;
			this.generateSchema = settings.generateSchema;
			this.datastore = settings.datastore;
			this.folder = settings.folder;
			this.analysisDebug = settings.analysisDebug;
			this.backupBeforeConsolidate = settings.backupBeforeConsolidate;
			this.useDatabaseDescriptions = settings.useDatabaseDescriptions;
			this.generateViewsAsTransactions = settings.generateViewsAsTransactions;
			
			InitializeProperties();
			ObjectToProperties();
		}
		#endregion

		#region Properties
	
		public bool GenerateTrns
		{
			get{return this.generateTrns;}
			set{this.generateTrns = value;}
		}

		public bool IdentifyMLevelTrns
		{
			get{return this.identifyMLevelTrns;}
			set{this.identifyMLevelTrns = value;}
		}

		public bool GenerateSchema
		{
			get{return this.generateSchema;}
			set{this.generateSchema = value;}
		}

		public int AttributesName
		{
			get{return this.attributesName;}
			set{this.attributesName = value;}
		}

		public int TablesName
		{
			get{return this.tablesName;}
			set{this.tablesName = value;}
		}

		public int ObjectsName
		{
			get{return this.objectsName;}
			set{this.objectsName = value;}
		}

		public int MaxTablePreffix
		{
			get{return this.maxTablePreffix;}
			set{this.maxTablePreffix = value;}
		}

		public int NammingRule
		{
			get{return this.nammingRule;}
			set{this.nammingRule = value;}
		}

		public string NameSeparator
		{
			get{return this.nameSeparator;}
			set{this.nameSeparator = value;}
		}

		public string Folder
		{
			get{return this.folder;}
			set{this.folder = value;}
		}

		public string Datastore
		{
			get{return this.datastore;}
			set{this.datastore = value;}
		}

		public bool AnalysisDebug
		{
			get{return this.analysisDebug;}
			set{this.analysisDebug = value;}
		}

		public bool BackupBeforeConsolidate
		{
			get{return this.backupBeforeConsolidate;}
			set{this.backupBeforeConsolidate = value;}
		}
		public bool UseDatabaseDescriptions
		{
			get{return this.useDatabaseDescriptions;}
			set{this.useDatabaseDescriptions = value;}
		}
		public bool GenerateViewsAsTransactions
		{
			get{return this.generateViewsAsTransactions;}
			set{this.generateViewsAsTransactions = value;}
		}
		/// <summary>
		/// Scans the file at QuerySettingsPath for NamingRule and MaxTablePreffix elements and
		/// stops at the first closing DBRet tag, so elements after it are ignored.
		/// </summary>
		public void ReadGXQuerySettings()
		{
			try
			{
				XmlTextReader reader = new XmlTextReader(DVGSystemClass.Instance.FilesManager.QuerySettingsPath);
				// A null resolver keeps the reader from fetching external resources referenced by
				// the document.
				reader.XmlResolver = null;

				while(reader.Read())
				{
					XmlNodeType nType = reader.NodeType;
					string name;
					if(nType == XmlNodeType.Element)
					{
						name = reader.Name;
						if(name.Equals("NamingRule"))
						{
							// ReadString returns the element's text, so "2" sets
							// SameNameSameThing; non-numeric text throws and ends the scan.
							this.nammingRule = Int32.Parse(reader.ReadString());
						}
						if(name.Equals("MaxTablePreffix"))
						{
							this.maxTablePreffix = Int32.Parse(reader.ReadString());
						}
					}
					if(nType == XmlNodeType.EndElement)
					{
						name = reader.Name;
						if(name.Equals("DBRet"))
							break;
					}
				}

				reader.Close();
			}
			catch(Exception ex)
			{
				// A file or parse error keeps any value already read, is logged only when debug
				// logging is on, and is never passed to the caller.
				if(Log.IsDebugEnabled)
				{
					Log.Error("Error reading GXQuery settings", ex);
				}
			}
		}

		public void WriteToProlog()
		{
		}
		#endregion

		#region Methods
		/// <summary>
		/// Compares nine settings only: GenerateSchema, MaxTablePreffix, Datastore, Folder,
		/// AnalysisDebug, BackupBeforeConsolidate and the VALLEVAN length do not affect equality.
		/// obj must be exactly a UserSettings, not a subclass.
		/// </summary>
		public override bool Equals(object obj)
		{
			if(typeof(UserSettings).Equals(obj.GetType()))
			{
				UserSettings objToCompare = (UserSettings) obj;
				return(objToCompare.GenerateTrns == this.GenerateTrns
					&& objToCompare.IdentifyMLevelTrns == this.IdentifyMLevelTrns
					&& objToCompare.NammingRule == this.NammingRule
					&& objToCompare.NameSeparator.Equals(this.NameSeparator)
					&& objToCompare.AttributesName == this.AttributesName
					&& objToCompare.ObjectsName == this.ObjectsName
					&& objToCompare.TablesName == this.TablesName
					&& objToCompare.UseDatabaseDescriptions == this.UseDatabaseDescriptions
					&& objToCompare.GenerateViewsAsTransactions == this.GenerateViewsAsTransactions);
			}
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		
		#region NamingRuleConverter
		/// <summary>
		/// These three texts are the exact strings matched in PropertiesToObject and
		/// ObjectToProperties, so changing one here means changing both; their order differs from
		/// the Rules enum and does not matter.
		/// </summary>
		public class NammingRuleConverter : CustomStringConverter
		{
			public NammingRuleConverter()
			{
				this.valuesArray = new string[]{"Prefix only when needed", "Prefix always", "Same name - Same thing"};
			}
		}
		#endregion

		#region IUIBindableObject

		/// <summary>
		/// Keys such as IdentMLevelTrns, UseDBDescriptions, ViewsAsTransactions, BackupModel,
		/// AttNames, TblNames, ObjNames and VallevanLength differ from the field names and must
		/// match the GetProperty lookups in the other methods exactly.
		/// </summary>
		public override void InitializeProperties()
		{
			CustomProperty tempProp = null;

			// Replaces any earlier collection, which is why the copy constructor calls
			// ObjectToProperties only after this.
			this.properties = new CustomPropertyCollection();
			
			tempProp = new CustomProperty("GenerateTrns", "Generate " + Util.ProductData.Transaction + "s", "Choose if you want to generate " + Util.ProductData.Transaction + "s", "Settings", "", false, true);
			tempProp.Converter = new TrueFalseConverter ();
			this.properties.Add(tempProp);

			tempProp = new CustomProperty("IdentMLevelTrns", "Identify multilevel " + Util.ProductData.Transaction + "s", "Choose if you want to identify multilevel " + Util.ProductData.Transaction + "s", "Settings", "", false, true);
			tempProp.Converter = new TrueFalseConverter ();
			this.properties.Add(tempProp);
			
			tempProp = new CustomProperty("GenerateSchema", "Generate Schema", "Choose if you want to generate schema information", "Settings", "", false, true);
			tempProp.Converter = new TrueFalseConverter ();
			this.properties.Add(tempProp);
			
			tempProp = new CustomProperty("NammingRule", "Naming rule", "Choose the rule you want to use to rename attributes", "Settings", "", false, true);
			tempProp.Converter = new NammingRuleConverter ();
			this.properties.Add(tempProp);
			
			tempProp = new CustomProperty("NameSeparator", "Names separator", "Enter the separator you want to use in the objects/attributes names", "Settings", "", false, true);
			this.properties.Add(tempProp);
			
			tempProp = new CustomProperty("Datastore", "Datastore", "Enter the name of the datastore that will be used by the generated dataviews", "Settings", "", false, true);
			this.properties.Add(tempProp);
			
			tempProp = new CustomProperty("Folder", "Folder", "Enter the name of the folder where the generated objects will be created", "Settings", "", false, true);
			this.properties.Add(tempProp);
			
			tempProp = new CustomProperty("UseDBDescriptions", "Use database descriptions", "Choose if you want to use database descriptions or if they should be automatically generated", "Settings", "", false, true);
			tempProp.Converter = new TrueFalseConverter ();
			this.properties.Add(tempProp);

			tempProp = new CustomProperty("ViewsAsTransactions", "Generate Views as " + Util.ProductData.Transaction + "s", "Choose if you want Views to be generated as " + Util.ProductData.Transaction + "s", "Settings", "", false, true);
			tempProp.Converter = new TrueFalseConverter ();
			this.properties.Add(tempProp);

			tempProp = new CustomProperty("BackupModel", "Backup model before consolidate", "Choose if you want to do a Backup Model before consolidate", "Settings", "", false, true);
			tempProp.Converter = new TrueFalseConverter ();
			this.properties.Add(tempProp);

			tempProp = new CustomProperty("AttNames", "Significant attribute name length", "Enter the value of the significant attribute name length", "Settings", "", false, true);
			this.properties.Add(tempProp);
			
			tempProp = new CustomProperty("TblNames", "Significant table name length", "Enter the value of the significant table name length", "Settings", "", false, true);
			this.properties.Add(tempProp);

			tempProp = new CustomProperty("ObjNames", "Significant object name length", "Enter the value of the significant object name length", "Settings", "", false, true);
			this.properties.Add(tempProp);

			tempProp = new CustomProperty("VallevanLength", "Significant name length", "Enter the value of the significant name length", "Settings", "", false, true);
			this.properties.Add(tempProp);

			// VALLEVAN shows one shared name length and always generates transactions; other
			// products show the three separate lengths instead.
			if(DVGSystemClass.Product == DVGSystemClass.Products.VALLEVAN)
			{
				this.properties.GetProperty("GenerateTrns").Visible = false;
				// Given "True" while hidden, since the user cannot edit it; ObjectToProperties
				// later overwrites it from generateTrns.
				this.properties.GetProperty("GenerateTrns").Value = "True";
				this.properties.GetProperty("ObjNames").Visible = false;
				this.properties.GetProperty("TblNames").Visible = false;
				this.properties.GetProperty("AttNames").Visible = false;
				this.properties.GetProperty("Datastore").Visible = false;
				this.properties.GetProperty("BackupModel").Visible = false;
			}
			else
			{
				this.properties.GetProperty("VallevanLength").Visible = false;
			}
		}

		/// <summary>
		/// Every value is read back as text: booleans through bool.Parse of "True"/"False", the
		/// naming rule by exact display text, and lengths through Int32.Parse.
		/// </summary>
		public override void PropertiesToObject()
		{
			string rule;
			
			this.generateTrns = bool.Parse(this.properties.GetProperty("GenerateTrns").Value.ToString());
			this.identifyMLevelTrns = bool.Parse(this.properties.GetProperty("IdentMLevelTrns").Value.ToString());
			this.generateSchema = bool.Parse(this.properties.GetProperty("GenerateSchema").Value.ToString());
			// Text matching none of the three display strings leaves nammingRule at its previous
			// value.
			rule = this.properties.GetProperty("NammingRule").Value.ToString();
			if(rule.Equals("Prefix always"))
				this.nammingRule = (int) Rules.PreffixAllways;
			if(rule.Equals("Prefix only when needed"))
				this.nammingRule = (int) Rules.PreffixNeeded;
			if(rule.Equals("Same name - Same thing"))
				this.nammingRule = (int) Rules.SameNameSameThing;
			this.nameSeparator = this.properties.GetProperty("NameSeparator").Value.ToString();
			this.datastore = this.properties.GetProperty("Datastore").Value.ToString();
			this.folder = this.properties.GetProperty("Folder").Value.ToString();
			this.backupBeforeConsolidate = bool.Parse(this.properties.GetProperty("BackupModel").Value.ToString());
			this.useDatabaseDescriptions = bool.Parse(this.properties.GetProperty("UseDBDescriptions").Value.ToString());
			this.generateViewsAsTransactions = bool.Parse(this.properties.GetProperty("ViewsAsTransactions").Value.ToString());
			// Only the length parsing is guarded: a bad number stops at that line, e.g. ObjNames
			// "40" and TblNames "abc" give objectsName 40 with tablesName and attributesName
			// unchanged; a bad boolean above still throws FormatException.
			try
			{
				if(DVGSystemClass.Product == DVGSystemClass.Products.VALLEVAN)
				{
					this.vallevanLength = Int32.Parse(this.properties.GetProperty("VallevanLength").Value.ToString());
					// In VALLEVAN the single length drives all three, e.g. 40 sets objects, tables
					// and attributes to 40.
					this.objectsName = this.vallevanLength;
					this.tablesName = this.vallevanLength;
					this.attributesName = this.vallevanLength;
				}
				else
				{
					// Outside VALLEVAN the VallevanLength property is not read and vallevanLength
					// keeps its previous value.
					this.objectsName = Int32.Parse(this.properties.GetProperty("ObjNames").Value.ToString());
					this.tablesName = Int32.Parse(this.properties.GetProperty("TblNames").Value.ToString());
					this.attributesName = Int32.Parse(this.properties.GetProperty("AttNames").Value.ToString());
				}
			}
			catch
			{
							
			}
		}

		/// <summary>
		/// Booleans go in as "True"/"False" so bool.Parse can read them back; lengths go in as
		/// ints, which PropertiesToObject turns into text with ToString before parsing.
		/// </summary>
		public override void ObjectToProperties()
		{
			this.properties.GetProperty("GenerateTrns").Value = this.generateTrns.ToString();
			this.properties.GetProperty("IdentMLevelTrns").Value = this.identifyMLevelTrns.ToString();
			this.properties.GetProperty("GenerateSchema").Value = this.generateSchema.ToString();
			// A rule value outside 0 to 2 matches none of these tests and leaves the property's
			// previous text.
			if(this.nammingRule == (int) Rules.PreffixAllways)
				this.properties.GetProperty("NammingRule").Value = "Prefix always";
			if(this.nammingRule == (int) Rules.PreffixNeeded)
				this.properties.GetProperty("NammingRule").Value = "Prefix only when needed";
			if(this.nammingRule == (int) Rules.SameNameSameThing)
				this.properties.GetProperty("NammingRule").Value = "Same name - Same thing";

			this.properties.GetProperty("NameSeparator").Value = this.nameSeparator;
			this.properties.GetProperty("Datastore").Value = this.datastore;
			this.properties.GetProperty("Folder").Value = this.folder;
			this.properties.GetProperty("BackupModel").Value = this.backupBeforeConsolidate.ToString();
			this.properties.GetProperty("UseDBDescriptions").Value = this.useDatabaseDescriptions.ToString();
			this.properties.GetProperty("ViewsAsTransactions").Value = this.generateViewsAsTransactions.ToString();

			if(DVGSystemClass.Product != DVGSystemClass.Products.VALLEVAN)
			{
				this.properties.GetProperty("ObjNames").Value = this.objectsName;
				this.properties.GetProperty("TblNames").Value = this.tablesName;
				this.properties.GetProperty("AttNames").Value = this.attributesName;
			}
			else
			{
				// The three separate lengths also get the shared VALLEVAN length, matching how
				// PropertiesToObject fans that one value out.
				this.properties.GetProperty("VallevanLength").Value = this.vallevanLength;
				this.properties.GetProperty("ObjNames").Value = this.vallevanLength;
				this.properties.GetProperty("TblNames").Value = this.vallevanLength;
				this.properties.GetProperty("AttNames").Value = this.vallevanLength;
			}
		}
	
		/// <summary>
		/// This method only ever hides BackupModel and never sets it back to visible.
		/// </summary>
		public override void RefreshProperties()
		{
			// Backup is hidden when no KB is connected and in VALLEVAN.
			if(!DVGSystemClass.Instance.KBConnected || DVGSystemClass.Product == DVGSystemClass.Products.VALLEVAN)
			{
				this.properties.GetProperty("BackupModel").Visible = false;
			}
			if(DVGSystemClass.Product != DVGSystemClass.Products.VALLEVAN)
			{
				// The lengths stay editable when no KB is connected or the connected KB reports
				// IsKBEmpty; a connected, non-empty KB hides them.
				bool visible = !DVGSystemClass.Instance.KBConnected || (DVGSystemClass.Instance.KBConnected && DVGSystemClass.Instance.KBLoader.IsKBEmpty());
				this.properties.GetProperty("ObjNames").Visible = visible;
				this.properties.GetProperty("TblNames").Visible = visible;
				this.properties.GetProperty("AttNames").Visible = visible;
			}
		}

		#endregion
		#region TrueFalseConverter
		/// <summary>
		/// Both texts equal the output of bool.ToString, which bool.Parse in PropertiesToObject
		/// accepts.
		/// </summary>
		public class TrueFalseConverter : CustomStringConverter
		{
			public TrueFalseConverter()
			{
				this.valuesArray = new String[]{"True", "False"};
			}
		}
		#endregion

		#endregion
	}
}
