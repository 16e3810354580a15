using System;
using System.Collections;

namespace Vallevan.Metadata
{
	[Serializable]
	public class ManyToOne
	{
		private string name;
		private string businessComponent;
		private string description;
		private string dataSet;
		private string dataAdapter;
		private string interfaceDataAdapter;
		private ArrayList foreignKeys;
		private ArrayList foreignTableItems;
		private ArrayList foreignKeysRelations;
		private ArrayList foreignTableItemsRelations;
		private ArrayList foreignTablePrimaryKey;
		private ArrayList foreignTablePrimaryKeyRelations;
		private  AttributeItem foreignKeyPrompt;
		private  AttributeItem foreignKeyPromptVisibleOnForm;
		private FrameworkObject manyToOneFrameworkObject;
		private LookupInfo relatedLookupInfo;


		/// <summary>
		/// Every string defaults to empty and every list starts empty, while the prompt items,
		/// BusinessComponentObject and RelatedLookupInfo stay null until they are set.
		/// </summary>
		public ManyToOne():this("","","","","",""){}
		public ManyToOne(string name, string businessComponent, string description, string dataSet, string dataAdapter, string interfaceDataAdapter)
		{
			this.name=name;
			this.businessComponent=businessComponent;
			this.description=description;
			this.dataSet=dataSet;
			this.dataAdapter=dataAdapter;
			this.interfaceDataAdapter=interfaceDataAdapter;
			foreignKeys=new ArrayList();
			foreignTableItems=new ArrayList();
			foreignTablePrimaryKey=new ArrayList();
			foreignKeysRelations=new ArrayList();
			foreignTableItemsRelations=new ArrayList();
			foreignTablePrimaryKeyRelations=new ArrayList();

			
		}

		public string DataSet
		{
			get {
				return dataSet;
			}

			set {
				this.dataSet=value;
			}
		}
	
		public string DataAdapter
		{
			get {
				return dataAdapter;
			}

			set {
				this.dataAdapter=value;
			}
		}

		public string IDataAdapter
		{
			get {
				return interfaceDataAdapter;
			}

			set {
				this.interfaceDataAdapter=value;
			}
		}

		public string Name
		{
			get {
				return name;
			}

			set {
				this.name=value;
			}
		}
	
		public string BusinessComponent
		{
			get {
				return businessComponent;
			}
			set {
				this.businessComponent=value;
			}
		}
	
		public string Description
		{
			get {
				return description;
			}

			set {
				this.description=value;
			}
		}

		public ArrayList ForeignKeys
		{
			get {
				return foreignKeys;
			}
		}

		/// <summary>
		/// Joins the foreign key names with no separator, so keys CustomerId and BranchId give
		/// "CustomerIdBranchId", and an empty list gives "".
		/// </summary>
		public string ForeignKeysConcat
		{
			get {
				string fkConcat="";
				foreach (AttributeItem attrItm in foreignKeys)
				{
					fkConcat+=attrItm.Name;
				}
				return fkConcat;
			}
		}

		public ArrayList ForeignTablePrimaryKey
		{
			get {
				return foreignTablePrimaryKey;
			}
		}

		/// <summary>
		/// Built the same way as ForeignKeysConcat, but over the foreign table's primary key items.
		/// </summary>
		public string ForeignTablePrimaryKeyConcat
		{
			get {
				string fkConcat="";
				foreach (AttributeItem attrItm in foreignTablePrimaryKey)
				{
					fkConcat+=attrItm.Name;
				}
				return fkConcat;
			}
		}

		public ArrayList ForeignTableItems
		{
			get {
				return foreignTableItems;
			}
		}

		public ArrayList ForeignKeysRelations
		{
			get
			{
				return foreignKeysRelations;
			}
		}

		public ArrayList ForeignTableItemsRelations
		{
			get
			{
				return foreignTableItemsRelations;
			}

		}

		public ArrayList ForeignTablePrimaryKeyRelations
		{
			get {
				return foreignTablePrimaryKeyRelations;
			}
		}

		public AttributeItem ForeignKeyPrompt
		{
			get {
				return foreignKeyPrompt;
			}
			set {
				this.foreignKeyPrompt=value;
			}
		}

		public AttributeItem ForeignKeyPromptVisibleOnForm
		{
			get {
				return foreignKeyPromptVisibleOnForm;
			}
			set {
				this.foreignKeyPromptVisibleOnForm=value;
			}
		}

		public FrameworkObject BusinessComponentObject
		{
			get {
				return manyToOneFrameworkObject;
			}
			set {
				this.manyToOneFrameworkObject=value;
			}
		}

		public LookupInfo RelatedLookupInfo
		{
			get {
				return relatedLookupInfo;
			}
			set {
				this.relatedLookupInfo=value;
			}
		}

		/// <summary>
		/// The search ignores case by upper-casing both sides and checks ForeignKeys before
		/// ForeignTableItems, so a name found in both lists returns the foreign key item; it
		/// returns null when nothing matches.
		/// </summary>
		public AttributeItem FindAttributeByName(string name)
		{
			foreach(AttributeItem ai in ForeignKeys)
			{
				if (ai.Name.ToUpper()==name.ToUpper())
					return ai;
			}
			foreach(AttributeItem ai in ForeignTableItems)
			{
				if (ai.Name.ToUpper()==name.ToUpper())
					return ai;
			}
			return null;
		}

		/// <summary>
		/// Items whose SuperType is null are skipped, so they never match.
		/// </summary>
		public AttributeItem FindAttributeBySuperTypeName(string name)
		{
			foreach(AttributeItem ai in ForeignKeys)
			{
				if (ai.SuperType!=null && ai.SuperType.ToUpper()==name.ToUpper())
					return ai;
			}
			foreach(AttributeItem ai in ForeignTableItems)
			{
				if (ai.SuperType!=null && ai.SuperType.ToUpper()==name.ToUpper())
					return ai;
			}
			return null;
		}

		/// <summary>
		/// The match is made on the relation's AttributeItemInBC name only, using the same
		/// case-blind, foreign-keys-first order as FindAttributeByName.
		/// </summary>
		public AttributeRelation FindAttributeRelationByName(string name)
		{
			foreach(AttributeRelation ar in ForeignKeysRelations)
			{
				if (ar.AttributeItemInBC.Name.ToUpper()==name.ToUpper())
					return ar;
			}
			foreach(AttributeRelation ar in ForeignTableItemsRelations)
			{
				if (ar.AttributeItemInBC.Name.ToUpper()==name.ToUpper())
					return ar;
			}
			return null;
		}

		/// <summary>
		/// A new list is built on every call, so adding to or removing from the result leaves
		/// foreignKeysRelations unchanged.
		/// </summary>
		public ArrayList ForeignKeysRelationsAttributeInBC
		{
			get{
				ArrayList list=new ArrayList();
				foreach(AttributeRelation attr in this.foreignKeysRelations)
				{
					list.Add(attr.AttributeItemInBC);
				}
				return list;
			}
		}

		public ArrayList ForeignTablePrimaryKeyRelationsAttributeInBC
		{
			get{
				ArrayList list=new ArrayList();
				foreach(AttributeRelation attr in this.foreignTablePrimaryKeyRelations)
				{
					list.Add(attr.AttributeItemInBC);
				}
				return list;
			}
		}

		/// <summary>
		/// Needs BusinessComponentObject to be set, because MatchKey reads its root-level keys.
		/// </summary>
		public string FromManyToOneGetFillMethod()
		{
			//when this call is made, we have to use the entire forign key when calling fill
			//if come nowhere in a fill then call the one without paremeters
			if (this.MatchKey())
				return "Fill";
			// When MatchKey fails and the foreign table has no primary key items, the suffix is
			// the joined foreign key names, e.g. "FillByCustomerId".
			string stringFill=this.ForeignKeysConcat;
			
			// The Count check is on ForeignTablePrimaryKey, but the names are taken from each
			// relation's AttributeItemInRelationBC in ForeignTablePrimaryKeyRelations.
			if (this.ForeignTablePrimaryKey.Count>0){
				stringFill="";
				foreach(AttributeRelation attr in this.ForeignTablePrimaryKeyRelations){
					stringFill+=attr.AttributeItemInRelationBC.Name;
				}
			}
			return "FillBy"+stringFill;
		}

		public ArrayList FromManyToOneGetFillMethodAttributes()
		{
			/*This method must be use only if the FormManyToOneGetFillMethod is used
			In all other cases the attributes must be used directly*/
			ArrayList returnObject=new ArrayList();
			// In the key-matching case the result follows the order of the root-level keys, so it
			// lines up with the parameters of the plain Fill call.
			if (this.MatchKey())
			{
				foreach(AttributeItem key in this.BusinessComponentObject.RootLevel.Keys)
				{
					foreach(AttributeItem attr in this.ForeignKeys)
					{
						if (attr.NameInManyToOneRelationBC==key.Name ||
							attr.Name==key.Name)
							returnObject.Add(attr);
					}
				}		
				return returnObject;
			}
			// The returned list is the live ForeignKeys or ForeignTablePrimaryKey list, not a
			// copy, so changes made by the caller change this object.
			ArrayList foreignKeys=this.ForeignKeys;
			if (this.ForeignTablePrimaryKey.Count>0){
				foreignKeys=this.ForeignTablePrimaryKey;
			}
			return foreignKeys;
		}

		/// <summary>
		/// Reports whether every root-level key of BusinessComponentObject has a foreign key whose
		/// Name or NameInManyToOneRelationBC equals it, with case counted; with no root-level keys
		/// it returns true.
		/// </summary>
		private bool MatchKey()
		{
			bool match=true;
			foreach(AttributeItem key in this.BusinessComponentObject.RootLevel.Keys)
			{
				bool thisKeyMatch=false;
				foreach(AttributeItem attr in this.ForeignKeys)
				{
					if (attr.NameInManyToOneRelationBC==key.Name ||
						attr.Name==key.Name)
						thisKeyMatch=true;
				}
				// The check runs before the assignment, so a failed key only stops the loop on the
				// next pass; for keys Id and Code with only Id matched, match becomes false at
				// Code and stays false.
				if (!match)//if match is alredy false no need to check further
					break;
				match=thisKeyMatch;
			}
			return match;
		}
		
		/// <summary>
		/// The lookup's business component is used only when RelatedLookupInfo is set and its
		/// DataProviderObject names a BusinessComponentForNewOption; otherwise this relation's own
		/// BusinessComponent name is returned.
		/// </summary>
		public string FormToCallInNewOption
		{
			get {
				//Browse options must point to form in the lookup if one
				if(this.RelatedLookupInfo!=null &&
					this.RelatedLookupInfo.DataProviderObject.BusinessComponentForNewOption!=null)
					return this.RelatedLookupInfo.DataProviderObject.BusinessComponentForNewOptionName;
				return this.BusinessComponent;
			}
		}

	}
}
