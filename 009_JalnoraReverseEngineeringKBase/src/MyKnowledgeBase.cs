/*
 * Extends the library KnowledgeBase so it can read table, index, subordination and dataview
 * metadata. It does this by running queries whose text comes from a GXPublicHelper. The
 * constructor stores the path and reads the product from configuration. Open then opens the base
 * with that stored path and sets the KB type. Most loaders cache their result in a field or a
 * per-table Hashtable, so each query runs once per instance. GetTables fills the subordinations
 * field that GetTableSubordinations reads, so it must run first. Loading steps report progress to
 * the registered IRuntimeListener instances through NotifyListeners.
 */
using System;
using System.Collections;
using Jalnora.KnowledgeBase;
using Jalnora.KnowledgeBase.Objects;
using Jalnora.KnowledgeBase.Collections;
using Jalnora.ReverseEngineering.Config;
using Logger = Jalnora.ReverseEngineering.Config.Logger;

namespace Jalnora.ReverseEngineering.KBase
{
	public class MyKnowledgeBase : Jalnora.KnowledgeBase.KnowledgeBase
	{
		/// <summary>
		/// ReadProductFromConfig chooses the value from the "Product" configuration setting, and
		/// Provider uses it to decide where the provider string comes from.
		/// </summary>
		public enum Products
		{
			ELDEREN = 1,
			VALLEVAN = 2,
			GXQUERY = 3
		}

		/// <summary>
		/// Chosen by SetKBType from the "KBType" property, where "1" gives Trial and every other
		/// value gives Full.
		/// </summary>
		public enum KnowledgeBaseTypes
		{
			Full,
			Trial
		}

		private string kbPath;
		private KnowledgeBaseTypes kbType;
		private GXPublicHelper helper;
		/// <summary>
		/// These four fields stay null until GetDataViews or GetTables first runs, and that null is
		/// what marks them as not yet loaded.
		/// </summary>
		private ArrayList dataviews;
		private GxObjectCollection tables;
		private GXSubordinationCollection subordinations;
		private GXSubordinationCollection superordinations;
		/// <summary>
		/// Per-table caches keyed by the GXTable object, each holding the ArrayList built the first
		/// time that table is asked for.
		/// </summary>
		private Hashtable tableAttributes;
		private Hashtable tableIndexes;
		private RuntimeListenerCollection runtimeListeners;
		private Products product;
		/// <summary>
		/// An empty string means "not resolved yet", so Provider keeps trying to resolve it while
		/// the value stays empty.
		/// </summary>
		private string gxPubProvider;

		public MyKnowledgeBase(string path) : base()
		{
			//We must store the path here because we can't access the filename when opening the KB
			this.kbPath = path;
			this.helper = new GXPublicHelper();
			product = ReadProductFromConfig();

			this.gxPubProvider = "";
			this.dataviews = null;
			this.tables = null;
			this.subordinations = null;
			this.superordinations = null;
			tableAttributes = new Hashtable();
			tableIndexes = new Hashtable();
			runtimeListeners = new RuntimeListenerCollection();
		}

		public string InternalKBPath
		{
			get { return this.kbPath; }
		}

		public KnowledgeBaseTypes KBType
		{
			get { return this.kbType; }
		}

		#region KB Configurations
		/// <summary>
		/// Resolved on first access and cached. VALLEVAN reads "DKGXPubProvider" from the "app"
		/// configuration section, and every other product asks the helper with the stored path. If
		/// resolution yields "", the next access tries again.
		/// </summary>
		public override string Provider
		{
			get
			{
				if (gxPubProvider.Equals(""))
				{
					switch (product)
					{
						case Products.ELDEREN:
							gxPubProvider = helper.GetProvider(kbPath);
							break;
						case Products.GXQUERY:
							gxPubProvider = helper.GetProvider(kbPath);
							break;
						case Products.VALLEVAN:
							// The VALLEVAN provider comes from configuration rather than from the
							// knowledge base path.
							gxPubProvider = Config.Config.Get("app", "DKGXPubProvider");
							break;
						default:
							gxPubProvider = helper.GetProvider(kbPath);
							break;
					}
				}
				return gxPubProvider;
			}
		}

		public Products Product
		{
			get { return product; }
		}

		/// <summary>
		/// Reading Provider here triggers its lazy resolution, and the result is true only when
		/// that resolution produced a non-empty string.
		/// </summary>
		public bool TestProvider()
		{
			string provider = this.Provider;
			return (!provider.Equals(""));
		}

		/// <summary>
		/// Starts from the system default Windows code page and replaces it with the KB "Codepage"
		/// property when that property is non-blank and parses as an int. A non-numeric value
		/// raises FormatException, which is swallowed so the default is kept. For example, "936"
		/// gives true, "1252" gives false, and a blank value falls back to the system code page.
		/// Only the three listed code pages return true.
		/// </summary>
		public bool HasAsianCodepage()
		{
			int windowsCodePage = System.Text.Encoding.Default.WindowsCodePage;
			try
			{
				string codepage = this.GetKBProperty("Codepage");
				if (codepage.Trim().Length > 0) windowsCodePage = int.Parse(codepage);
			}
			catch (FormatException)
			{
			}
			switch (windowsCodePage)
			{
				case 932:
				case 936:
				case 950:
					return true;
				default:
					return false;
			}
		}


		/// <summary>
		/// Reads every row of the properties query and compares PropId case-insensitively,
		/// returning the PropValue of the first match. The result is "" when nothing matches or
		/// when any exception occurs, and that exception is logged only when debug logging is on.
		/// </summary>
		public string GetKBProperty(string propName)
		{
			string str = "";
			try
			{
				KnowledgeBaseQuery qry = this.ExecuteQuery(this.helper.GetKBPropertiesQueryString());
				while (qry.Read())
				{
					string id = qry["PropId"].ToString();
					if (Jalnora.ReverseEngineering.Config.Util.StringUtil.EqualsIgnoreCase(id, propName))
					{
						str = (string) qry["PropValue"];
						break;
					}
				}
			}
			catch (Exception ex)
			{
				if (Logger.Log.IsDebugEnabled) Logger.Log.Error("Error reading KB property", ex);
			}
			return str;
		}
		#endregion

		/// <summary>
		/// The argument is ignored, so the KB opened is always the path given to the constructor.
		/// </summary>
		public void Open(string kbPath)
		{
			this.Open();
		}

		public void Open()
		{
			// The base must be open before SetKBType runs, because SetKBType queries the KB for
			// its properties.
			base.Open(this.kbPath);
			this.SetKBType();
		}

		private void SetKBType()
		{
			string str = this.GetKBProperty("KBType");
			switch (str)
			{
				case "0":
					this.kbType = KnowledgeBaseTypes.Full;
					break;
				case "1":
					this.kbType = KnowledgeBaseTypes.Trial;
					break;
				default:
					this.kbType = KnowledgeBaseTypes.Full;
					break;
			}
		}

		#region Public methods
		/// <summary>
		/// The first call builds the table list and both subordination lists in one pass over the
		/// tables query. Later calls return the cached list without querying again.
		/// </summary>
		public GxObjectCollection GetTables()
		{
			if (this.tables == null)
			{
				this.tables = new GxObjectCollection();
				this.subordinations = new GXSubordinationCollection();
				this.superordinations = new GXSubordinationCollection();
				KnowledgeBaseQuery qry = this.ExecuteQuery(helper.GetTablesQueryString());
				while (qry.Read())
				{
					GXTable table = (GXTable)ObjectFactory.CreateObject(base.DesignModel, GXClass.Table, (int)qry["TblId"], (string)qry["TblNam"]);
					table.Description = (string)qry["TblDsc"];
					tables.Add(table);

					//Retriving subordinations
					this.NotifyListeners("Loading " + table.Name + " subordinations...");
					GXSubordinationCollection localSubordinations = this.GetTableSubordinationsInternal(table);
					foreach (GXSubordination localSub in localSubordinations)
					{
						subordinations.Add(localSub);
					}

					GXSubordinationCollection localSuperordinations = this.GetTableSuperordinationsInternal(table);
					foreach (GXSubordination localSuper in localSuperordinations)
					{
						superordinations.Add(localSuper);
					}
				}

				// This runs only after the loop, because the validity check needs the
				// superordinations of every table already loaded.
				FixSubordinations();
			}
			return tables;
		}

		/// <summary>
		/// These four limits are read and written through the DesignModel property loader and
		/// manager under fixed property names, with no local caching.
		/// </summary>
		public int MaxNumericLength
		{
			get { return base.DesignModel.PropertyLoader.GetNumericProperty("MAX_NUMERIC_LEN"); }
			set { base.DesignModel.PropertyManager.SetProperty("MAX_NUMERIC_LEN", value); }
		}

		public int AttributeNameLength
		{
			get { return base.DesignModel.PropertyLoader.GetNumericProperty("ATTNAME_LEN"); }
			set { base.DesignModel.PropertyManager.SetProperty("ATTNAME_LEN", value); }
		}

		public int TableNameLength
		{
			get { return base.DesignModel.PropertyLoader.GetNumericProperty("TBLNAME_LEN"); }
			set { base.DesignModel.PropertyManager.SetProperty("TBLNAME_LEN", value); }
		}

		public int ObjectNameLength
		{
			get { return base.DesignModel.PropertyLoader.GetNumericProperty("OBJNAME_LEN"); }
			set { base.DesignModel.PropertyManager.SetProperty("OBJNAME_LEN", value); }
		}

		public void ConsolidateFile(string file, bool doBackup)
		{
			// With a backup requested, a CONSOLIDATE statement with MakeBackup=1 is sent as a
			// query and the method returns. Without one, the base consolidation is used.
			if (doBackup)
			{
				this.ExecuteQuery(String.Format("CONSOLIDATE @\"{0}\" With(MakeBackup=1)",file));
				return;
			}
			
			base.ConsolidateFile(file);
		}

		#endregion

		#region Runtime Listeners
		public RuntimeListenerCollection RuntimeListeners
		{
			get { return runtimeListeners; }
		}

		/// <summary>
		/// Listeners are called synchronously, so an exception thrown by one listener ends the
		/// loading call that raised the message.
		/// </summary>
		public void NotifyListeners(string message)
		{
			foreach (IRuntimeListener listener in this.runtimeListeners)
			{
				listener.UpdateMessage(message);
			}
		}
		#endregion

		#region Needed for tuning
		/// <summary>
		/// Builds one subordination for each row where the given table is the super table. The sub
		/// table is looked up by TblSubId. Every result is named "FK_" plus the super table name,
		/// so the subordinations of one table share a name.
		/// </summary>
		internal GXSubordinationCollection GetTableSubordinationsInternal(GXTable table)
		{
			if (Logger.Log.IsDebugEnabled) Logger.Log.Debug("Loading " + table.Name + " subordinations...");
			this.NotifyListeners("Loading " + table.Name + " subordinations...");
			GXSubordination subord;
			GXSubordinationCollection cltSubord = new GXSubordinationCollection();

			// Asking for SubTable data
			KnowledgeBaseQuery subordQuery = this.ExecuteQuery(helper.GetSubordinationsQueryString(table.Id));

			while (subordQuery.Read())
			{
				subord = new GXSubordination("FK_" + table.Name);
				subord.SubordId = (int)subordQuery["TblSubId"];
				subord.SubordPos = (int)subordQuery["TblSubPos"];

				subord.SuperTable = table;
				subord.SubTable = this.GetTable(subord.SubordId);

				// Attribute pairs are keyed by the super table id and the subordination position.
				// AttId1 is the super-side attribute and AttId2 is the sub-side attribute.
				KnowledgeBaseQuery detailQuery = this.ExecuteQuery(helper.GetSubordinationDetailQueryString(table.Id, subord.SubordPos));
				while (detailQuery.Read())
				{
					GXSubordinationAttribute subAtt = new GXSubordinationAttribute();
					subAtt.SuperAttribute = this.GetAttribute((int)detailQuery["AttId1"]);
					subAtt.SubAttribute = this.GetAttribute((int)detailQuery["AttId2"]);
					subord.Attributes.Add(subAtt);
				}
				cltSubord.Add(subord);
			}
			return cltSubord;
		}

		/// <summary>
		/// Builds reverse links where SuperTable is the given table and SubTable comes from TblId,
		/// with an empty name and no attributes. GetTables only uses them for FixSubordinations'
		/// cross-check.
		/// </summary>
		internal GXSubordinationCollection GetTableSuperordinationsInternal(GXTable table)
		{
			if (Logger.Log.IsDebugEnabled) Logger.Log.Debug("Loading " + table.Name + " superordinations...");
			this.NotifyListeners("Loading " + table.Name + " superordinations...");
			// Asking for SubTable data
			GXSubordinationCollection cltSuperord = new GXSubordinationCollection();
			KnowledgeBaseQuery subordQuery = this.ExecuteQuery(helper.GetSuperordinationsQueryString(table.Id));
			while (subordQuery.Read())
			{
				GXSubordination subord = new GXSubordination("");
				subord.SubordId = (int)subordQuery["TblId"];
				subord.SubordPos = (int)subordQuery["TblSubPos"];

				subord.SuperTable = table;
				subord.SubTable = this.GetTable(subord.SubordId);

				cltSuperord.Add(subord);
			}
			return cltSuperord;
		}

		/// <summary>
		/// Delete all subordinations which no longer exists relating to their superordinations
		/// </summary>
		private void FixSubordinations()
		{
			// Removals go to a copy, so the collection being enumerated below is never modified
			// during the loop.
			GXSubordinationCollection validSubordinations = new GXSubordinationCollection();
			validSubordinations.AddRange(this.subordinations);

			foreach (GXSubordination currSubord in this.subordinations)
			{
				if (!this.IsValidSubordination(currSubord))
				{
					validSubordinations.Remove(currSubord);
				}
			}
			// The cleared field is refilled in place, so anyone already holding this collection
			// object sees the filtered contents.
			this.subordinations.Clear();
			this.subordinations.AddRange(validSubordinations);
		}

		/// <summary>
		/// A subordination is kept only if some superordination mirrors it, with both table names
		/// swapped and compared case-sensitively. For example, (Super A, Sub B) survives only if
		/// the superordinations loaded for table B include one whose SubTable is A.
		/// </summary>
		private bool IsValidSubordination(GXSubordination currSubord)
		{
			foreach (GXSubordination currSuper in this.superordinations)
			{
				if (currSubord.SubTable.Name.Equals(currSuper.SuperTable.Name) && currSubord.SuperTable.Name.Equals(currSuper.SubTable.Name))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Each flag column is an int where only 1 means true, so a TblAttIsKey of 0 or 2 gives
		/// IsKey false. The cache entry is added after the query finishes.
		/// </summary>
		public ArrayList GetTableAttributes(GXTable table)
		{
			ArrayList attributes = (ArrayList) this.tableAttributes[table];
			if (attributes == null)
			{
				attributes = new ArrayList();
				KnowledgeBaseQuery qry = this.ExecuteQuery(helper.GetTableAttributesQueryString(table.Id));
				while (qry.Read())
				{
					GXAttribute attribute = this.GetAttribute((int)qry["AttId"]);
					GXTableAttribute dvAttribute = new GXTableAttribute(attribute);
					dvAttribute.IsStored = (((int)qry["TblAttStd"]) == 1);
					dvAttribute.IsKey = (((int)qry["TblAttIsKey"]) == 1);
					dvAttribute.IsRedundant = (((int)qry["TblAttRed"]) == 1);
					dvAttribute.AllowNull = (((int)qry["TblAttAllowNulls"]) == 1);
					attributes.Add(dvAttribute);
				}
				tableAttributes.Add(table, attributes);
			}
			return attributes;
		}

		/// <summary>
		/// IdxTyp and IdxSrc are cast straight to the enums, so their stored numbers must match the
		/// enum values. Results are cached per table like attributes.
		/// </summary>
		public ArrayList GetTableIndexes(GXTable table)
		{
			ArrayList indexes = (ArrayList) this.tableIndexes[table];
			if (indexes == null)
			{
				indexes = new ArrayList();
				KnowledgeBaseQuery qry = this.ExecuteQuery(helper.GetTableIndexesQueryString(table.Id));
				while (qry.Read())
				{
					GXTableIndex index = new GXTableIndex();
					index.Id = (int)qry["IdxId"];
					index.Name = (string)qry["IdxNam"];
					index.Type = (GXTableIndex.IndexType)qry["IdxTyp"];
					index.Source = (GXTableIndex.IndexSource)qry["IdxSrc"];

					indexes.Add(index);
				}
				tableIndexes.Add(table, indexes);
			}
			return indexes;
		}

		/// <summary>
		/// This one is not cached, so the query runs on every call. It uses the helper overload
		/// that narrows the result to one index id.
		/// </summary>
		public ArrayList GetTableIndexAttributes(GXTable table, GXTableIndex tableIndex)
		{
			ArrayList atts = new ArrayList();
			KnowledgeBaseQuery qry = this.ExecuteQuery(helper.GetTableIndexesQueryString(table.Id, tableIndex.Id));
			while (qry.Read())
			{
				GXTableIndexAttribute attribute = new GXTableIndexAttribute();
				attribute.Attribute = this.GetAttribute((int)qry["AttId"]);
				attribute.Order = (GXTableIndexAttribute.AttributeOrder)qry["IdxOrder"];
				atts.Add(attribute);
			}
			return atts;
		}

		/// <summary>
		/// Loaded once, and for each dataview it reads NAME and SCHEMA from the platform query and
		/// resolves the associated table. It then loads the dataview's attributes and indexes
		/// before adding it.
		/// </summary>
		public ArrayList GetDataViews()
		{
			if (dataviews == null)
			{
				dataviews = new ArrayList();
				string sql = helper.GetDataviewsQueryString();
				if (Logger.Log.IsDebugEnabled) Logger.Log.Debug("Executing Query...");
				KnowledgeBaseQuery qry = this.ExecuteQuery(sql);
				while (qry.Read())
				{
					GXDataView dataview = new GXDataView();
					dataview.Id = (int)qry["ObjId"];
					dataview.Name = (string)qry["ObjNam"];
                    if (Logger.Log.IsDebugEnabled) Logger.Log.Debug("Dataview: " + dataview.Name);

					this.NotifyListeners("Loading dataview " + dataview.Name + "...");
					string platformsql = helper.GetDataviewPlatformQueryString(dataview.Id);
					KnowledgeBaseQuery platformqry = this.ExecuteQuery(platformsql);
					bool bName = false;
					bool bSchema = false;
					while (platformqry.Read())
					{
						if (((string)platformqry[4]).Equals("NAME"))
						{
							dataview.ExternalName = (string)platformqry["PropValue"];
							bName = true;
						}

						if (((string)platformqry[4]).Equals("SCHEMA"))
						{
							dataview.ExternalSchema = (string)platformqry["PropValue"];
							bSchema = true;
						}

						// The loop stops as soon as both properties are found, so any later NAME
						// or SCHEMA rows are not read.
						if (bName && bSchema)
							break;
					}

					// A property that is missing is stored as "" instead of null, so callers can
					// compare these values without null checks.
					if (dataview.ExternalName == null)
						dataview.ExternalName = "";
					if (dataview.ExternalSchema == null)
						dataview.ExternalSchema = "";

					// When the associated table id resolves to no table, the name becomes "".
					// GetDataviewForTable then cannot match that dataview to any table.
					GXTable gxTable =  this.GetTable((int)qry["ObjTblAssc"]);
					if (gxTable != null) 
						dataview.AssociatedTableName = gxTable.Name;
					else
						dataview.AssociatedTableName = "";
					this.GetDataviewAttributes(dataview);
					this.GetDataviewIndexes(dataview);
					dataviews.Add(dataview);
				}
			}
			return dataviews;
		}

		private void GetDataviewAttributes(GXDataView dataview)
		{
            if (Logger.Log.IsDebugEnabled) Logger.Log.Debug("Reading attributes for: " + dataview.Name);
			string sql = helper.GetDataviewsAttributesQueryString(dataview.Id);
			KnowledgeBaseQuery qryAttributes = this.ExecuteQuery(sql);
			while (qryAttributes.Read())
			{
				GXDVAttribute attribute = new GXDVAttribute();
				attribute.Id = (int)qryAttributes["AttId"];
				// The display name comes from the attribute model, while ExtName comes from the
				// dataview row itself.
				attribute.Name = this.GetAttribute(attribute.Id).Name;
                if (Logger.Log.IsDebugEnabled) Logger.Log.Debug("Attribute: " + attribute.Name);
				attribute.ExtName = (string)qryAttributes["AttExtNam"];
				dataview.Attributes.Add(attribute);
			}
		}

		/// <summary>
		/// An index is added only when its platform properties contain a NAME entry, and indexes
		/// without one are left out. The index name comes from the outer row and the external name
		/// comes from PropValue.
		/// </summary>
		private void GetDataviewIndexes(GXDataView dataview)
		{
			string sql = helper.GetDataviewIndexesQueryString(dataview.Id);
			KnowledgeBaseQuery qryIndexes = this.ExecuteQuery(sql);
			while (qryIndexes.Read())
			{
				int idxId = (int)qryIndexes["IdxId"];
				string platformsql = helper.GetDataviewIndexesPlatformQueryString(dataview.Id, idxId);
				KnowledgeBaseQuery platformqry = this.ExecuteQuery(platformsql);
				while (platformqry.Read())
				{
					if (((string)platformqry["PropId"]).Equals("NAME"))
					{
						GXIndex index = new GXIndex();
						index.Id = idxId;
						index.Name = (string)qryIndexes["IdxNam"];
						index.ExternalName = (string)platformqry["PropValue"];
						dataview.Indexes.Add(index);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Triggers GetDataViews loading and returns the first dataview whose associated table name
		/// matches exactly, including case. It returns null otherwise, and that warning is logged
		/// only when debug logging is enabled.
		/// </summary>
		public GXDataView GetDataviewForTable(string tableName)
		{
			GXDataView currDataView = null;
            foreach (GXDataView dataView in this.GetDataViews())
            {
                currDataView = dataView;
                if (currDataView.AssociatedTableName.Equals(tableName))
                {
                    return currDataView;
                }
            }
            if (Logger.Log.IsDebugEnabled) Logger.Log.Warn("Can't find Dataview for: " + tableName);
            return null;
        }

		/// <summary>
		/// Most names equal the DataType member, except DateTime, which becomes "TimeDate", and
		/// UniqueIdentifier, which becomes "GUID". Any type not listed gives "UnknownType".
		/// </summary>
		public string GetGXStringType(GXAttribute att)
		{
			if (att.Type == DataType.Character)
				return "Character";
			if (att.Type == DataType.ShortVarChar)
				return "ShortVarChar";
			if (att.Type == DataType.VarChar)
				return "VarChar";
			if (att.Type == DataType.Date)
				return "Date";
			if (att.Type == DataType.DateTime)
				return "TimeDate";
			if (att.Type == DataType.Numeric)
				return "Numeric";
			if (att.Type == DataType.Blob)
				return "Blob";
			if (att.Type == DataType.Boolean)
				return "Boolean";
			if (att.Type == DataType.UniqueIdentifier)
				return "GUID";
			return "UnknownType";
		}

		/// <summary>
		/// Only Unique maps to "Unique", and every other index type is reported as "Duplicate".
		/// </summary>
		public string GetIndexStringType(GXTableIndex index)
		{
			if (index.Type.Equals(GXTableIndex.IndexType.Unique))
				return "Unique";		
			return "Duplicate";
		}

		
		/// <summary>
		/// Only Ascending maps to "Ascending", and every other order is reported as "Descending".
		/// </summary>
		public string GetIndexAttOrderString(GXTableIndexAttribute attribute)
		{
			if (attribute.Order.Equals(GXTableIndexAttribute.AttributeOrder.Ascending))
				return "Ascending";
			return "Descending";
		}

		/// <summary>
		/// Returns the subordinations in which the table is the sub side. For example, (Super A,
		/// Sub B) is returned for B but not for A. It reads the field that GetTables fills.
		/// </summary>
		public GXSubordinationCollection GetTableSubordinations(GXTable gxTable)
		{
			GXSubordinationCollection col = new GXSubordinationCollection();
			foreach (GXSubordination subord in subordinations)
			{
				if (subord.SubTable.Name.Equals(gxTable.Name))
				{
					col.Add(subord);
				}
			}
			return col;
		}

        public bool IsFormulaAttribute(GXTableAttribute attribute)
        {
            // Only the first row is examined, and a missing row counts as not a formula.
            KnowledgeBaseQuery qry = this.ExecuteQuery(helper.GetAttributeInfo(attribute.Attribute.Id));
            if (qry.Read())
            {
                string formula = qry["AttFrml"].ToString();
                return (!formula.Equals(""));

            }
            return false;
        }
		#endregion

		
		/// <summary>
		/// An unrecognised or blank Product setting defaults to ELDEREN.
		/// </summary>
		internal static Products ReadProductFromConfig()
		{
			// The comparisons are exact and case-sensitive after trimming. For example, " DK "
			// gives VALLEVAN, while "dk" falls through to ELDEREN.
			string str = Config.Config.Get("app", "Product");
			if (str.Trim().Equals("GX")) return Products.ELDEREN;
			if (str.Trim().Equals("DK")) return Products.VALLEVAN;
			if (str.Trim().Equals("GXQ")) return Products.GXQUERY;
			return Products.ELDEREN;
			
		}


	}

}
