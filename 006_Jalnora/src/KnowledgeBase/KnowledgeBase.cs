using System;
using System.IO;
using System.Collections;
using System.Data;
using System.Text;
using System.Xml;
using Microsoft.Win32;
using System.Data.OleDb;
using Jalnora.Exceptions;
using Jalnora.Commands.Results;
using Jalnora.KnowledgeBase.Lookup;
using Jalnora.KnowledgeBase.Objects;
using Jalnora.KnowledgeBase.Collections;
using Jalnora.KnowledgeBase.Table;
using Jalnora.Enums;

namespace Jalnora.KnowledgeBase
{
    /// <summary>
	/// Methods for working with a EldeRen Knowledge Base.
	/// </summary>
	public class KnowledgeBase
	{
		
		/// <summary>
		/// Model id used as MdlId in every design-model query in this class, and the id DesignModel
		/// fetches.
		/// </summary>
		internal const int DESIGN_MODEL = 1;

		private OleDbConnection m_Connection;

		private bool		m_IsOpen=false;
		private string		m_Path="";

		private bool m_useListener = true;

		private GXAttributeLookup m_AttributeLookup;
		private GXDomainLookup m_DomainLookup;
		private GXTableLookup m_TableLookup;		
		private GXSubtypeGroupLookup m_SubtypeGroupLookup;
		private GXTransactionLookup m_TransactionLookup;
		private GXModelLookup m_ModelLookup;
		private GxObjectLookup m_ObjectLookup;
		private InferenceLookup m_InferenceLookup;		
		private SubordinationLookup m_SubordinationLookup;
		protected bool m_ModelIsLoaded = false;

		private static IKbHelper m_Helper = new KBHelper();

        //Keep last opened connection in order to prevent the .NET
        //framework from opening a connection on each query to the 
        //KB database (Microsoft bug).
        private static OleDbConnection m_LastOpened;
        /// <summary>
        /// Compared case-insensitively in InternalOpen. It is shared by all instances and is only
        /// updated after a connection opens and passes the lock check.
        /// </summary>
        private static string m_LastPath;

		/// <summary>
		/// Returns a new instance of KnowledgeBase.
		/// </summary>
		public KnowledgeBase()
		{
			// Every lookup receives this instance and queries through its connection, so a lookup
			// is only usable while this KnowledgeBase is open.
			m_AttributeLookup = new GXAttributeLookup(this);
			m_DomainLookup = new GXDomainLookup(this);
			m_TableLookup = new GXTableLookup(this);
			m_SubtypeGroupLookup = new GXSubtypeGroupLookup(this);
			m_TransactionLookup = new GXTransactionLookup(this);
			m_ModelLookup = new GXModelLookup(this);
			m_InferenceLookup = new InferenceLookup(this);
			m_SubordinationLookup = new SubordinationLookup(this);
			m_ObjectLookup = new GxObjectLookup(this);
		}

		/// <summary>
		/// Static, so setting it affects every KnowledgeBase instance.
		/// </summary>
		public static IKbHelper Helper
		{
			get { return m_Helper; }
			set { m_Helper = value; }
		}

		public bool UseListener
		{
			get { return m_useListener; }
			set { m_useListener = value; }
		}

		public GxObjectCollection Objects
		{
			get { return m_ObjectLookup.GetAll(); }
		}

		/// <summary>
		/// Returns the path of the open Knowledge Base.
		/// </summary>
		public string Path
		{
			get { return m_Path; }
		}
		
		/// <summary>
		/// Returns the specified attribute.
		/// </summary>
		/// <param name="id">The unique identifier of the attribute.</param>
		/// <returns></returns>
		public GXAttribute GetAttribute(int id)
		{
			return (GXAttribute)m_AttributeLookup.GetById(id);
		}

		/// <summary>
		/// Returns the specified attribute.
		/// </summary>
		/// <param name="name">The name of the attribute.</param>
		/// <returns></returns>
		public GXAttribute GetAttribute(string name)
		{
			return (GXAttribute)m_AttributeLookup.GetByName(name);
		}
		
		/// <summary>
		/// Returns the Knowledge Base current model.
		/// </summary>
		public GxModel DesignModel
		{
			get
			{
				// The first access fetches all models through GetAll. Later accesses skip that
				// until Open clears the flag.
				if(!m_ModelIsLoaded)
				{
					m_ModelLookup.GetAll();
					m_ModelIsLoaded = true;
				}

				return (m_ModelLookup.GetById(DESIGN_MODEL) as GxModel);
			}
		}

		/// <summary>
		/// Returns the model with the specified id.
		/// </summary>
		/// <param name="id">The unique identifier of the model.</param>
		/// <returns></returns>
		public GxModel GetModel(int id)
		{
			return m_ModelLookup.GetById(id) as GxModel;
		}

		/// <summary>
		/// Returns the model which has the specified name.
		/// </summary>
		/// <param name="name">The name of the model.</param>
		/// <returns>Null when the model does not exist.</returns>
		public GxModel GetModel(string name)
		{
			return m_ModelLookup.GetByName(name) as GxModel;
		}
		
		/// <summary>
		/// Returns the specified domain.
		/// </summary>
		/// <param name="id">The unique identifier of the domain.</param>
		/// <returns></returns>
		public GXDomain GetDomain(int id)
		{
			return (GXDomain)m_DomainLookup.GetById(id);
		}

		/// <summary>
		/// Returns the specified domain.
		/// </summary>
		/// <param name="name">The name of the domain.</param>
		/// <returns></returns>
		public GXDomain GetDomain(string name)
		{
			return (GXDomain)m_DomainLookup.GetByName(name);
		}

		/// <summary>
		/// Returns the specified table.
		/// </summary>
		/// <param name="id">The unique identifier of the table.</param>
		/// <returns></returns>
		public GXTable GetTable(int id)
		{
			return (GXTable)m_TableLookup.GetById(id);
		}

		/// <summary>
		/// Returns the specified table.
		/// </summary>
		/// <param name="name">The name of the table.</param>
		/// <returns></returns>
		public GXTable GetTable(string name)
		{
			return (GXTable)m_TableLookup.GetByName(name);
		}
		
		/// <summary>
		/// Returns the transaction with the specified id.
		/// </summary>
		/// <param name="id">The unique identifier of the transaction.</param>
		/// <returns>Null when the transaction does not exist.</returns>
		public GXTransaction GetTransaction(int id)
		{
			return (GXTransaction)TransactionLookup.GetById(id);
		}

		/// <summary>
		/// Returns the transaction which has the specified name.
		/// </summary>
		/// <param name="name">The name of the transaction.</param>
		/// <returns>Null when the transaction does not exist.</returns>
		public GXTransaction GetTransaction(string name)
		{
			return (GXTransaction)TransactionLookup.GetByName(name);	
		}

		/// <summary>
		/// Returns the super key of the specified transaction.
		/// </summary>
		/// <param name="trn">The transaction.</param>
		/// <returns></returns>
		internal AttriList GetTransactionSuperKey(GXTransaction trn)
		{
			int maxqty = 0;
			int qty;

			// Finds the superordinated table whose subordination attributes match the most PK
			// attributes by position. A table qualifies only if it has fewer such attributes than
			// the PK and more than the best count so far. Example: PK (A,B,C) and a superordinated
			// table on (A,B) give maxqty 2. A table on (A,B,C) is skipped.
			foreach(GXTableSubordination subord in trn.Table.SuperordinatedTables)
			{	
				//The super table can't have the same structure as the transaction.
				if(subord.SubordinationAttributes.Count < trn.PK.Count && 
					subord.SubordinationAttributes.Count > maxqty)
				{						
					qty=0;

					//Checks if the table subordination attributes are
					//the same attributes of the transaction.
					for(int i=0; i<subord.SubordinationAttributes.Count; i++)
					{
						if(subord.SubordinationAttributes[i].SubordinatedAttribute.IsEqual(trn.PK[i]))
							qty++;
					}

					if(qty > maxqty)
						maxqty = qty;

				}
			}
		
			AttriList attris = new AttriList();
			// Returns the first maxqty PK attributes, or an empty list when no superordinated
			// table qualifies.
			for(int i=0; i< maxqty; i++)
				attris.Add(trn.PK[i]);
			return attris;
		}

		/// <summary>
		/// Returns subordinated tables of the specified table.
		/// </summary>
		/// <param name="table">The table.</param>
		/// <returns></returns>
		internal GXTableSubordinations GetSubordinatedTables(GXTable table)
		{
			return m_SubordinationLookup.GetSubordinatedTables(table);
		}

		/// <summary>
		/// Returns superordinated tables of the specified table.
		/// </summary>
		/// <param name="table">The table.</param>
		/// <returns></returns>
		internal GXTableSubordinations GetSuperordinatedTables(GXTable table)
		{
			return m_SubordinationLookup.GetSuperordinatedTables(table);
		}

		/// <summary>
		/// Loads models into cache.
		/// It is not mandatory to call this method, since models are automatically
		/// loaded when needed.
		/// </summary>
		public void LoadModels()
		{
			m_ModelLookup.GetAll();

		}

		/// <summary>
		/// Indicates whether the specified path contains a EldeRen Knowledge Base.
		/// </summary>
		public static bool KnowledgeBaseExistsIn(string path)
		{
			// Only the top directory is searched. At least one file matching *.gxw must be
			// present.
			return Directory.Exists(path) && Directory.GetFiles(path, "*.gxw").Length>0;
		}

		public static bool IsGXVersionAvailable(GXSpecifierVersion version)
		{
			// Availability means the version's COM class id is registered under CLSID in
			// HKEY_CLASSES_ROOT.
			RegistryKey classesRoot = Registry.ClassesRoot.OpenSubKey("CLSID");						

			switch (version)
			{
				case GXSpecifierVersion.Version8:
					return classesRoot.OpenSubKey("{F3199021-91A6-4DC2-A756-8B7F1C93F3F3}") != null;
				case GXSpecifierVersion.Yi:
					return classesRoot.OpenSubKey("{C5E6610A-3A52-46E1-A6DB-57DFC964C27C}") != null;
				default:
					// Only the two versions above are recognised. Any other value is rejected the
					// same way as in GetSpecifierVersionId.
					throw new ArgumentException(string.Format("Unexpected GX Version: {0} ({1}).", version, (int)version), "version");
			}

		}

		/// <summary>
		/// Opens a Knowledge Base, so that objects can be retrieved and manipulated through this class.
		/// Note that objects have to be explicitly Specified (or Tasked) in order to show the new
		/// values in EldeRen.
		/// </summary>
		/// <param name="path">The path where the Knowledge Base is located. If
		/// empty, KnowledgeBase will be opened in simulation mode.</param>
		public void Open(string path)
		{
            // An empty path skips the existence check and opens in simulation mode.
            if(!KnowledgeBaseExistsIn(path) && path.Length>0)
				throw new KnowledgeBaseOpenException("The specified path does not exist, " +
					"or it doesn't contain a EldeRen Knowledge Base.");			

			// Must be set before InternalOpen, because CheckDesignModelLock reads Path to decide
			// whether to lock.
			m_Path = path;

			//Open connection.
			InternalOpen(path);

			// Reset after InternalOpen, so queries run while opening, such as the lock check, are
			// not counted.
			KnowledgeBaseQuery.QueryCount = 0;

			//Clear all caches.
			m_AttributeLookup.Clear();
			m_DomainLookup.Clear();
			m_TableLookup.Clear();
			m_SubtypeGroupLookup.Clear();
			m_TransactionLookup.Clear();
			m_ModelLookup.Clear();
			m_ObjectLookup.Clear();
			// Forces DesignModel to reload the model list from the new Knowledge Base.
			m_ModelIsLoaded = false;
		}

		/// <summary>
		/// Virtual so a subclass can change the OLE DB provider used in the connection string built
		/// in InternalOpen.
		/// </summary>
		public virtual string Provider
		{
			get { return "Vallevan.Core.5"; }
		}
		
		/// <summary>
		/// Indicates whether the Knowledge Base is open or not.
		/// </summary>
		public bool IsOpen
		{
			get{ return m_IsOpen;}			
		}

		internal GXSubtypeGroupLookup SubtypeGroupLookup
		{
			get { return m_SubtypeGroupLookup; }
		}
		
		internal GXTableLookup TableLookup
		{
			get { return m_TableLookup; }
		}

		internal GXTransactionLookup TransactionLookup
		{
			get { return m_TransactionLookup; }
		}

		internal InferenceLookup InferenceLookup
		{
			get { return m_InferenceLookup; }
		}

		/// <summary>
		/// Returns the transaction names list.
		/// </summary>
		public ArrayList GetTrnNames()
		{		
			return TransactionLookup.GetNames();
		}

		/// <summary>
		/// Returns the model names list.
		/// </summary>
		public ArrayList GetModels()
		{
			ArrayList names = new ArrayList();

			GxModel model;

			// First pass marks every model as Backup. Models with no MDLTYPE property keep that
			// type and are dropped in the second pass. The list holds GxModel instances, not
			// names.
			using(KnowledgeBaseQuery reader = ExecuteQuery("SELECT * FROM Model"))
			{
				while(reader.Read())
				{
					model = new GxModel(this, (int)reader["MdlId"]);
					model.Name = (string)reader["MdlNam"];
					model.Type = GxModel.ModelType.Backup;

					names.Add(model);
				}
			}

			ArrayList mdls = new ArrayList();
			foreach (GxModel m in names)
			{
				using(KnowledgeBaseQuery mdlReader = ExecuteQuery(string.Format(
					"SELECT * FROM Property WHERE MdlId={0} AND PropId=\"{1}\"",
					m.Id, "MDLTYPE")))
				{
					if (mdlReader.Read())
					{
						// PropValue must be a ModelType member name or number, otherwise
						// Enum.Parse throws.
						m.Type = (GxModel.ModelType)Enum.Parse(typeof(GxModel.ModelType), mdlReader["PropValue"].ToString());
					}

					if (m.Type != GxModel.ModelType.Backup)
					{
						mdls.Add(m);
					}
				}
			}

			return mdls;
		}	

		/// <summary>
		/// Returns the supertype of the specified attribute.
		/// </summary>
		/// <param name="attrName">The name of the attribute.</param>
		/// <returns>Null if attribute has no supertype.</returns>
		public string GetAttributeSupertype(string attrName)
		{
			GXAttribute attr =  GetAttribute(attrName);
			// A SupertypeId of 0 means the attribute has no supertype.
			if(attr != null && attr.SupertypeId != 0)
			{				
				GXAttribute superattr = GetAttribute(attr.SupertypeId);
				return superattr.Name;
			}
			return null;
		}

		/// <summary>
		/// Checks whether the first attribute is subtyped of the other.
		/// </summary>
		public bool IsSubtypeAndSupertype(string subAttr, string superAttr)
		{
			// The walk starts at subAttr itself, so an attribute counts as its own subtype. The
			// comparison is case-sensitive, although name lookups are not. The walk ends at an
			// attribute with no supertype or an unknown name.
			for(string temp = subAttr; temp!= null; temp = GetAttributeSupertype(temp))
			{
				if(temp == superAttr)
                    return true;
			}
			return false;
		}

		/// <summary>
		/// Returns all attributes of the specified subtype group attribute.
		/// </summary>
		/// <param name="subTypeGroupAttrName">The name of the subtype group.</param>
		public string[] GetSubtypeGroupAttributes(string subTypeGroupAttrName)
		{
			GXAttribute groupAttr = GetAttribute(subTypeGroupAttrName);
			if(groupAttr != null)
			{
				AttriList attrs = GetSubtypeGroupAttributes(groupAttr);
				// Null here means the attribute belongs to no subtype group.
				if(attrs == null)
					return new string[0];
				string[] ret = new string[attrs.Count];
				int i = 0;
				foreach(GXAttribute attr in attrs)
				{
					ret[i++] = attr.Name;
				}

				return ret;
			}
			else
				return new string[0];
		}
				
		public void Close()
		{
			InternalClose();
			m_Path = "";			
		}

		/// <summary>
		/// Returns the specified folder object.
		/// </summary>
		/// <param name="name">The name of the folder object.</param>
		/// <returns></returns>
		public GXFolder GetFolder(string name)
		{
			GXFolder folder = null;
			StringBuilder where = new StringBuilder();
			where.AppendFormat(@"MdlId = {0} and ObjCls = {1} and ObjNam = ""{2}""", DESIGN_MODEL, (int)GXClass.Folder, name);
			using(KnowledgeBaseQuery reader = ExecuteQuery("OBJECT", where.ToString()))
			{
				if(reader.Read())
				{
					folder = (GXFolder)ObjectFactory.CreateObject(DesignModel, GXClass.Folder, (int)reader["ObjId"], (string)reader["ObjNam"]);
					folder.ParentFolder = (int)reader["ObjOwner"];
				}
			}
			return folder;
		}

		/// <summary>
		/// Consolidates a file created with Distribute.
		/// </summary>
		/// <param name="file">The file path.</param>
		public GXConsolidationResults ConsolidateFile(string file)
		{
			GXConsolidationResults results = new GXConsolidationResults();

			// File path is embedded in the command text between quotes.
			using(KnowledgeBaseQuery reader = ExecuteQuery(string.Format("CONSOLIDATE @\"{0}\"", file)))
			{
				while(reader.Read())
				{
					GXClass cls = (GXClass)Enum.Parse(typeof(GXClass), reader["ObjCls"].ToString());
					int state = (int)reader["ObjState"];
					string path = (string)reader["ObjNavPth"];
					GXConsolidationResult.ResultType resultType = GXConsolidationResult.ResultType.Ok;
					// ObjState 0 means errors, negative means warnings, positive means Ok.
					// Example: -1 gives Warnings, 3 gives Ok.
					if(state == 0)
					{
						resultType = GXConsolidationResult.ResultType.Errors;
					}
					else if(state<0)
					{
						resultType = GXConsolidationResult.ResultType.Warnings;
					}

					GXConsolidationResult result = new GXConsolidationResult(cls, resultType, path);
					results.Add(result);

				}
			}
			return results;
		}

		/// <summary>
		/// Distributes the specified objects.
		/// </summary>
		/// <param name="objectNames">An IEnumerable collection with object names in the format
		/// [type:]name. (i.e. "trn:MyTrn" or "dlv:mydlv")</param>
		public XmlDocument DistributeObjects(IEnumerable objectNames)
		{
			// GetTempFileName creates an empty file. The finally block deletes it even if
			// distribution or XML loading fails.
			string tempFile = System.IO.Path.GetTempFileName();
			try
			{
				DistributeObjects(tempFile, objectNames);
				XmlDocument doc = new XmlDocument();
				doc.Load(tempFile);
				return doc;
			}
			finally
			{
                File.Delete(tempFile);
			}
		}

		internal void DistributeObjects(string filename, IEnumerable objectNames)
		{
			try
			{
				string objsParams = "";

				foreach(string obj in objectNames)
				{
					// Builds a comma list: ["trn:A","dlv:B"] gives "trn:A, dlv:B".
					objsParams = objsParams + (objsParams!="" ? ", " : "") + obj;
				}

				string distCommand = string.Format("DISTRIBUTE {0} WITH (OutputPath=\"{1}\", DistributionFlags=1)", objsParams, filename);
				using(KnowledgeBaseQuery distResults = ExecuteQuery(distCommand))
				{
					while(distResults.Read())
					{
						// Any row whose state is not 1 aborts the operation. The exception is
						// thrown inside the try, so it is rewrapped with the "Error distributing:"
						// prefix.
						if((int)distResults["ObjExpState"] != 1)
							throw new KnowledgeBaseException("Could not distribute some objects.");
					}
				}
			}
			catch (Exception e)
			{
                throw new KnowledgeBaseException("Error distributing:\n" + e.Message, e);
			}
		}
		
		/// <summary>
		/// Returns true when no reorganization is needed or a requested one succeeds. Returns false
		/// when the command returns no row, or when a reorganization is needed but not allowed.
		/// </summary>
		public bool ImpactModel(int modelId, bool reorgIfNeeded, GXSpecifierVersion version)
		{
			bool reorgNeeded = false;

			using(KnowledgeBaseQuery impResult = ExecuteQuery(
				string.Format("IMPACT ANALYSIS TO {0} WITH (GXVersion={1})", modelId.ToString(), GetSpecifierVersionId(version))))
			{
				if(impResult.Read())
				{
					// Upper-cased so the comparison with the expected texts ignores case.
					string result = ((string)impResult["ObjNavPth"]).ToUpper();

					switch(result)
					{
						case "NO REORG NEEDED":
							return true;
						case "NEEDS REORG":
							reorgNeeded = true;
							break;
						default:
							throw new KnowledgeBaseException("Unexpected result to IMPACT ANALYSYS command: " + result);
					}
				}
				else
				{
					return false;
				}
			}

			if(reorgNeeded)
			{
				if(reorgIfNeeded)
					return ExecuteReorganization(modelId, version);
				else
					return false;
			}

			return true;
		}

        public bool ExecuteReorganization(int modelId, GXSpecifierVersion version)
        {
            string
                command = string.Format("GENERATE REORG FROM 1 TO {0} WITH (Execution=0, GXVersion={1})",
                                        modelId,
                                        GetSpecifierVersionId(version));

            using (KnowledgeBaseQuery reader = ExecuteQuery(command))
            {
                int result = 0;

                while (reader.Read())
                {
                    // Only the last row's ObjState decides the outcome. With no rows the result
                    // stays 0 and the method returns false.
                    result = (int) reader["ObjState"];
                }

                return (result == 1);
            }
        }

        public static bool ObjectIsSpecifiable(GXClass gxClass)
		{
			switch(gxClass)
			{
				case GXClass.Transaction:
				case GXClass.Procedure:
				case GXClass.Report:				
				case GXClass.Menu:
				case GXClass.WorkPanel:
				case GXClass.DataView:
				case GXClass.Prompt:		
				case GXClass.WebPanel:	
				case GXClass.MenuBar:
				case GXClass.StyleTransaction:
				case GXClass.StyleProcedure:
				case GXClass.StyleReport:
				case GXClass.StyleWorkPanel:
				case GXClass.StylePrompt:		
				case GXClass.StyleWebPanel:	
				case GXClass.StyleMenuBar:
					return true;
				default:
					return false;
			}
		}

		public GXSpecificationResults SpecifyModelObjects(int modelId, string[] objNames, GXSpecificationType spec, GXSpecifierVersion version)
		{
			// An empty array produces an empty object list in the command.
			return SpecifyModelObjects(modelId, string.Join(", ", objNames), spec, version);
		}


		public GXSpecificationResults SpecifyModelObjects(int modelId, GXSpecificationType spec, GXSpecifierVersion version)
		{
			// "*" specifies all objects in the model.
			return SpecifyModelObjects(modelId, "*", spec, version);
		}

		private GXSpecificationResults SpecifyModelObjects(int modelId, string objNamesStr, GXSpecificationType spec
			, GXSpecifierVersion version)
		{
			string command = string.Format("SPECIFY FROM {0} {1} WITH (SpecificationType={2}, GXVersion={3})", 
				modelId, objNamesStr, (int)spec, GetSpecifierVersionId(version));

			using(KnowledgeBaseQuery reader = ExecuteQuery(command))
			{
				GXSpecificationResults results = new GXSpecificationResults();

				while(reader.Read())
				{
					GXSpecificationResult result = new GXSpecificationResult(this);
					result.ObjId = (int)reader["ObjId"];
					result.Result = (GXSpecificationResult.ResultType)Enum.Parse(typeof(GXSpecificationResult.ResultType)
						, reader["ObjState"].ToString());
					result.XmlFile = (string)reader["ObjNavPth"];

					results.Add(result);
				}

				return results;
			}
		}

		/// <summary>
		/// The numeric enum value itself is what the commands expect as GXVersion. The switch only
		/// restricts it to the two known versions.
		/// </summary>
		private int GetSpecifierVersionId(GXSpecifierVersion version)
		{
			switch(version)
			{
				case GXSpecifierVersion.Version8:
					return (int)GXSpecifierVersion.Version8;
				case GXSpecifierVersion.Yi:
					return (int)GXSpecifierVersion.Yi;
				default:
					throw new ArgumentException(string.Format("Unexpected GX Version: {0} ({1}).", version, (int)version), "version");
			}
		}

		public GXCompilationResults CompileModelObjects(int modelId)
		{
			// The query rows are not read. Results are loaded through GXCompilationResults.Load
			// using the Knowledge Base path.
			using(ExecuteQuery("COMPILE FROM " + modelId.ToString() + " *"))
			{
				GXCompilationResults results = GXCompilationResults.Load(Path);
                return results;
			}
		}

		public GxObject GetKBObject(GXClass objClass, int objId)
		{
			GxObject o = null;

			if(objClass == GXClass.Attribute)
			{
				o = GetAttribute(objId);
			}
			else if(objClass == GXClass.Domain)
			{
				o = GetDomain(objId);
			}
			else if(objClass == GXClass.Table)
			{
				o = GetTable(objId);
			}
			else if(objClass == GXClass.SubtypeGroup)
			{
				o = SubtypeGroupLookup.GetById(objId) as GxObject;
			}
			else
			{
				// Other classes are read from the OBJECT table of the design model and are not
				// cached. Returns null when no row matches.
				using (KnowledgeBaseQuery reader = ExecuteQuery("OBJECT", string.Format("MdlId = {0} AND ObjCls = {1} AND ObjId = {2}", DESIGN_MODEL, (int)objClass, objId)))
				{
					if (reader.Read())
					{
						// Unboxing to GXClass requires ObjCls to come back as the enum's
						// underlying integer type, otherwise InvalidCastException is thrown.
						o = new GxObject(this.DesignModel, (int)reader["ObjId"], (string)reader["ObjNam"], (GXClass)reader["ObjCls"]);
					} 
				}
			}
			
			return o;
		}

		public GxObject GetKBObject(GXClass objClass, string objName)
		{
			GxObject o = null;

			if(objClass == GXClass.Attribute)
			{
				o = GetAttribute(objName);
			}
			else if(objClass == GXClass.Domain)
			{
				o = GetDomain(objName);
			}
			else if(objClass == GXClass.Table)
			{
				o = GetTable(objName);
			}
			else if(objClass == GXClass.SubtypeGroup)
			{
				o = SubtypeGroupLookup.GetByName(objName) as GxObject;
			}
			else
			{
                using (KnowledgeBaseQuery reader = ExecuteQuery("OBJECT", string.Format("MdlId = {0} AND ObjCls = {1} AND ObjNam = \"{2}\"", DESIGN_MODEL, (int)objClass, objName)))
				{
				
					if(reader.Read())
					{
						o = new GxObject(this.DesignModel, (int)reader["ObjId"], (string)reader["ObjNam"], (GXClass)reader["ObjCls"]);
					}
				}
			}
			return o;
		}

		/// <summary>
		/// Executes a Knowledge Base query.
		/// </summary>
		/// <param name="cmdText">The KB SQL query.</param>
		/// <returns>A KnowledgeBaseQuery object, similar to a DataReader.</returns>
		public KnowledgeBaseQuery ExecuteQuery(string cmdText)
		{		
			// Every query requires an open connection. Close sets it to null again.
			if(m_Connection == null)
				throw new KnowledgeBaseException("Knowledge Base is not open.");

			return new KnowledgeBaseQuery(cmdText, m_Connection);					
		}

		internal KnowledgeBaseQuery ExecuteQuery(string table, string where)
		{
			return ExecuteQuery(string.Format("SELECT * FROM {0} WHERE {1}", table, where));
		}
		
		internal void LoadRelatedAttributes(GXTransaction trn, AttriList attris)
		{
			
		}

		/// <summary>
		/// Reopening the same non-empty path reuses the static connection and does not repeat the
		/// lock check.
		/// </summary>
		private void InternalOpen(string path)
		{
			try
			{
                if(path.Length>0 && string.Compare(path, m_LastPath, true)==0)
                {
                    m_Connection = m_LastOpened;
                }
                else
                {
                    // Closing the shared connection also affects any other instance that reused
                    // it.
                    if(m_LastOpened != null) m_LastOpened.Close();

                    m_Connection = new OleDbConnection();
                    StringBuilder connString = new StringBuilder();
                    connString.AppendFormat("Provider={0};Data Source={1}", Provider, path);
                    m_Connection.ConnectionString = connString.ToString();
                    m_Connection.Open();
                    // Recorded before the lock check. If the check fails, m_LastPath keeps its old
                    // value, so the next Open closes this connection instead of reusing it.
                    m_LastOpened = m_Connection;

                    CheckDesignModelLock();
                }
                

				// Set only after the connection opened and the lock check passed.
				m_IsOpen=true;

                m_LastPath = path;
			}
			catch(InvalidCastException e)
			{
                // A KnowledgeBaseOpenException from CheckDesignModelLock lands in the general
                // handler below and gets the "cannot be opened" prefix.
                throw new KnowledgeBaseOpenException("The Knowledge Base seems to be open in design mode.", e);
			}
			catch(Exception e)
			{
				throw new KnowledgeBaseOpenException("The Knowledge Base cannot be opened.\n"+e.Message, e);
			}
		}
		
		private void InternalClose()
		{	
			try
			{
				// Closing twice is harmless: the second call finds a null connection and only
				// resets the flag.
				if(m_Connection != null)
                {
					m_Connection.Close();
                    m_Connection = null;
                }
				
				m_IsOpen = false;
			}
			catch(Exception ex)
			{
				throw new KnowledgeBaseException("The Knowledge Base could not be closed: \r\n" + ex.Message, ex);
			}			
		}

        internal AttriList GetSubtypeGroupAttributes(GXAttribute groupAttr)
        {
            // Only the first GRPATT row is used. An attribute in several groups reports the first
            // group returned.
            using (KnowledgeBaseQuery reader = ExecuteQuery("GRPATT", string.Format("MdlId = {0} and AttId = {1}", KnowledgeBase.DESIGN_MODEL, groupAttr.Id)))
            {
                if (reader.Read())
				{
					GXSubtypeGroup subtGroup = (GXSubtypeGroup)SubtypeGroupLookup.GetById((int)reader["GrpId"]);
					return subtGroup.Attributes;
				}
				else
					return null;
			}
		}

        private void CheckDesignModelLock()
        {
            try
            {
                // Distributing an object name that cannot exist still makes the Knowledge Base
                // take the design-model lock. Any failure is reported as a lock failure.
                // Simulation mode skips this.
                if (Path.Length > 0)
                    this.DistributeObjects(new string[] { "att:-ThisCannotExist" });
            }   
            catch(Exception)
            {
                 throw new KnowledgeBaseOpenException("The design model could not be locked.");
            }
        }
    }

	/// <summary>
	/// Result of a Knowledge Base query, read row by row.
	/// </summary>
	public class KnowledgeBaseQuery : IDisposable
	{
		/// <summary>
		/// The whole result is read into memory at construction, so rows can be read after the
		/// command and adapter are disposed.
		/// </summary>
		private DataSet		m_DataSet;
		private static int	m_QueryCount=0;
		/// <summary>
		/// Starts before the first row, so the first Read moves to row 0.
		/// </summary>
		private int			m_CurrentRow=-1;		

		internal KnowledgeBaseQuery(string cmdText, OleDbConnection connection)
		{
			try
			{
				using(OleDbCommand command = new OleDbCommand(cmdText, connection))
				{
					using(OleDbDataAdapter da = new OleDbDataAdapter(command))
					{
						this.m_DataSet = new DataSet("KBQuery");
						da.Fill(m_DataSet);

						// Counted only after Fill succeeds. The counter is static and shared by
						// all instances.
						KnowledgeBaseQuery.QueryCount = KnowledgeBaseQuery.QueryCount + 1;
					}
				}
			}
			catch(OleDbException e)
			{
				// Only OleDbException is wrapped. Other exceptions propagate unchanged.
				this.Dispose();
                throw new KnowledgeBaseException(e.Message, e);
			}
		}

		public bool Read()
		{
			m_CurrentRow++;
			return m_CurrentRow < m_DataSet.Tables[0].Rows.Count;
		}

		/// <summary>
		/// Returns a column value, specifying the name of the column. Note that
		/// values are case-insensitive.
		/// </summary>
		public object this[string name]
		{
			get
			{
				// Valid only after Read has returned true. Before the first Read the row index is
				// -1 and this throws.
				return m_DataSet.Tables[0].Rows[m_CurrentRow][name];
			}
		}

		/// <summary>
		/// Returns a column value, specifying the position of the column (0-based).
		/// </summary>
		public object this[int i]
		{
			get
			{
				return m_DataSet.Tables[0].Rows[m_CurrentRow][i];
			}
		}

		internal bool HasColumn(string colName)
		{
			return this.m_DataSet.Tables[0].Columns.Contains(colName);
		}

		/// <summary>
		/// Indicates how many queries to the database (open and close connections)
		/// have been performed.
		/// </summary>
		internal static int QueryCount
		{
			get { return m_QueryCount; }
			set { m_QueryCount = value; }
		}

		#region IDisposable Members
		public void Dispose()
		{	
			if(m_DataSet != null) m_DataSet.Dispose();
		}
		#endregion
	}
}
