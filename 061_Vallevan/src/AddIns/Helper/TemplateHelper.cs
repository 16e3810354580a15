/*
 * Static helpers that code-generation templates call to turn Vallevan metadata into text and sizes
 * for generated forms and data code. They produce .NET type names, bound-control property names,
 * default-value literals, quoted comma-separated name lists, prompt parameter strings and control
 * widths. They read AttributeItem, Level, ManyToOne and FrameworkObject metadata and keep no state
 * of their own. Prompt detection goes through PromptHelper. The relationship-finding methods
 * compare attributes only by Name, using the private subset tests at the end of the class.
 */
using System;
using System.Data;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using Vallevan.Metadata;
using Vallevan.Metadata.SerializedInfo ;
using Vallevan.WinHelper;
using System.Resources;


namespace Vallevan.AddIns.Helper
{
	/// <summary>
	/// Summary description for TemplateHelper.
	/// </summary>
	public class TemplateHelper
	{


        #region ExpressionWeb controls sizes
        /// <summary>
        /// Size constants in character units rather than pixels. GetWinTextWidth combines
        /// CharacterLength and MaximumControlWidth, so changing either changes every generated
        /// Windows control width.
        /// </summary>
        public static int MaximumGridWidth
        {
            get
            {
                return 75; // 150 pixels Max Grid Width
            }
        }

        public static int CharacterGridLength
        {
            get
            {
                return 8; // 16 pixels CharacterLength
            }
        }

        public static int CharacterUltraGridLength
        {
            get
            {
                return 7; // 15 (-1) pixels CharacterLength  
            }
        }


        /// <summary>
        /// Per-character multiplier in GetWinTextWidth: a width of n characters becomes n * 9 plus
        /// a small fixed padding.
        /// </summary>
        public static int CharacterLength
        {
            get
            {
                return 9; // 18 pixels CharacterLength
            }
        }

        public static int VerticalSeparation
        {
            get
            {
				return 10; // 20 separation between controls (labels, textboxes, ..)
            }
        }

        public static int ControlHeight
        {
            get
            {
				return 24;
            }
        }

        /// <summary>
        /// Cap on the character count GetWinTextWidth uses, so any attribute longer than 50 is
        /// sized as 50 characters (50 * 9 + 8 = 458).
        /// </summary>
        public static int MaximumControlWidth
        {
            get
            {
                return 50; // 100 pixels Max Control Width
            }
        }

        #endregion ExpressionWeb controls sizes


        public TemplateHelper()
		{
		}

		public static bool IsDate(AttributeItem att)
		{
			// Date and DateTime both count as dates, so callers treat them alike unless they test
			// DataType directly.
			if( (att.DataType == VallevanType.Date) || (att.DataType == VallevanType.DateTime) )
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public static bool IsInteger(AttributeItem att)
		{
			// Only the three signed integer widths count; Numeric and Real are handled by
			// IsNumeric, so the two tests never both return true.
			if( (att.DataType == VallevanType.Int16) || (att.DataType == VallevanType.Int32)|| (att.DataType == VallevanType.Int64) )
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public static bool IsNumeric(AttributeItem att)
		{
			// Integer types are not included here; callers that want any number test IsInteger and
			// IsNumeric together.
			if( (att.DataType == VallevanType.Numeric) || (att.DataType == VallevanType.Real) )
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public static string GetDataType(VallevanType dataType)
		{
			// Maps to full CLR type names. Timestamp maps to a byte array name, and every unlisted
			// type, String and Memo included, falls to System.String.
			switch(dataType)
			{
				case VallevanType.Int16:
					return "System.Int16";
				case VallevanType.Real:
					return "System.Double";
				case VallevanType.Date:
				case VallevanType.DateTime:
					return "System.DateTime";
				case VallevanType.Int32 :
					return "System.Int32";
				case VallevanType.Numeric:
					return "System.Decimal";
				case VallevanType.Int64:
					return "System.Int64";
				case VallevanType.Boolean:
					return "System.Boolean";
				case VallevanType.Guid:
					return "System.Guid";
                case VallevanType.Timestamp:
			        return "System.Byte[]";
				default:
					return "System.String";
			}
		}

		public static string GetAspParameterCodeType(VallevanType dataType)
		{
			// Short type names for ASP.NET parameter declarations. Guid and Timestamp both become
			// Object, and unlisted types become String.
			switch(dataType)
			{
				case VallevanType.Int16:
					return "Int16";
				case VallevanType.Real:
					return "Double";
				case VallevanType.Date:
				case VallevanType.DateTime:
					return "DateTime";
				case VallevanType.Int32 :
					return "Int32";
				case VallevanType.Numeric:
					return "Decimal";
				case VallevanType.Int64:
					return "Int64";
				case VallevanType.Boolean:
					return "Boolean";
				case VallevanType.Guid:
					return "Object";
				case VallevanType.Timestamp:
					return "Object";
				default:
					return "String";
			}
		}

		/// <summary>
		/// ScriptingFramework.Controls.DataControls IDataBound Interface commands
		/// </summary>
		public static string GetAspParameterControlProperty(AttributeItem att, FrameworkObject o)
		{
			// Branch order decides the result: enumerations win over everything, then
			// low-cardinality prompts, then booleans, then non-prompt dates, and anything else
			// gets CurrentValue.
			if (att.IsEnumeration )
			{
				return "SelectedValue";
			}
			// Looked up before branching because the date branch only applies when the attribute
			// is not a prompt.
			ManyToOne mto = PromptHelper.FindIfIsPrompt(att, o);
			if ( PromptHelper.IsLowCardinalityPrompt(att, o))
			{
				return "SelectedValue";
			}
			else if (att.DataType == VallevanType.Boolean)
            {
			    return "Checked";
			}
            else if ((att.DataType == VallevanType.DateTime || att.DataType == VallevanType.Date) && mto == null)
			{
				// A date attribute that is a prompt (mto not null) skips this branch and ends with
				// CurrentValue.
				return "SelectedDate";
			}
			else if(GeneratorHelper.GetDataType(att.DataType)=="System.String")
			{
			    // This branch and the two after it all return CurrentValue, so any type not
			    // matched above is bound through that property.
			    return "CurrentValue";
			}
			else if(att.DataType == VallevanType.Guid)
			{
			    return "CurrentValue";
			}			
			else
			{
			    return "CurrentValue";
			}
		}
        
		#region Infragistics controls
        /// <summary>
        /// IDataBound Interface commands for Expression Controls
        /// </summary>
        public static string GetAspParameterControlPropertyInfragistics(AttributeItem att, FrameworkObject o)
        {
            // Same idea as GetAspParameterControlProperty with Infragistics names; enumerations
            // are still checked first, then provider-suggest foreign keys, before any type-based
            // test.
            if (att.IsEnumeration)
            {
                return "SelectedValue";
            }
            ManyToOne mto = PromptHelper.FindIfIsPrompt(att, o);
            if (att.IsForeignKeyWithProviderSuggest)
            {
                return "DataValue";
            }
            else if (PromptHelper.IsLowCardinalityPrompt(att, o))
            {
                // A low-cardinality prompt shown as a tree binds through DataValue; other
                // low-cardinality prompts keep SelectedValue.
                if(att.IsForeignKeyWithProviderViewAsTree)
                {
                    return "DataValue";
                }
                else
                {
                    return "SelectedValue";
                }
            }
            else if (att.DataType == VallevanType.Boolean)
            {
                return "Checked";
            }
            else if ((att.DataType == VallevanType.DateTime || att.DataType == VallevanType.Date) && mto == null)
            {
                return "Value";
            }
			else if (att.GetCustomPropertyNotNull("Vallevan.WebInputMask").Length > 0 && !att.IsNumeric)
			{	
				// Reached only when a non-empty Vallevan.WebInputMask custom property is set and
				// att.IsNumeric is false: masked integers bind raw text, and any other masked type
				// binds Value.
				if (att.IsInteger)
					return "RawText";
				else
					return "Value";
			}
			else if(IsInteger(att) || IsNumeric(att))
			{
				// Unmasked integer and numeric attributes, by this class's own IsInteger and
				// IsNumeric tests, bind through Value.
				return "Value";
			}
            else if (GeneratorHelper.GetDataType(att.DataType) == "System.String")
            {
                return "CurrentValue";
            }
            else if (att.DataType == VallevanType.Guid)
            {
                return "CurrentValue";
            }
            else
            {
                return "CurrentValue";
            }
         
        }
        #endregion Infragistics controls

		public static AttributeItem GetDescriptionItemInLevel(AttributeItem att, ManyToOne mto, Level lvl)
		{
			// Returns null when mto is null, when the related component has no description item,
			// or when no attribute of lvl matches it.
			AttributeItem subAttDescriptionValue  = null;
			AttributeItem DescriptionItem = null;
			if(mto != null)
			{
				if (mto.BusinessComponentObject.Metadata.DescriptionItem != null)
				{

                    DescriptionItem = mto.BusinessComponentObject.Metadata.DescriptionItem;

					foreach(AttributeItem attRef in lvl.AttributeItems)
					{
						// Matches by name or by supertype name, taking the first such attribute in
						// lvl.AttributeItems.
						if (attRef.Name == DescriptionItem.Name || attRef.SuperType == DescriptionItem.Name)
						{
							subAttDescriptionValue = attRef;
							break;
						}
					}
				}
			}
			return subAttDescriptionValue;
		}

		public static string GetDescriptionItemOrItemName(AttributeItem att, FrameworkObject promptFrameworkObject)
		{
			// Prefers the prompt object's description item name; without one the name comes from
			// PromptHelper.GetItemOrSuperType for the attribute itself.
			AttributeItem DescriptionItem = promptFrameworkObject.Metadata.DescriptionItem;
			string itemName;
			if (DescriptionItem != null)
			{
				itemName = DescriptionItem.Name;
			}
			else
			{
				itemName = PromptHelper.GetItemOrSuperType(att);
			}
			return itemName;
		}

		public static string GetFirstKey(Level lvl)
		{
			// Returns the name of the first key only, or null when the level has no keys.
			string firstKey = null;
			foreach (AttributeItem att in lvl.Keys)
			{
				firstKey = att.Name;
				break;
			}
			return firstKey;
		}



		public static bool IsLevelKey(Level lvl, AttributeItem att)
		{
			// Compares by name, so a different AttributeItem instance with the same name still
			// counts as a key.
			foreach (AttributeItem keyAtt in lvl.Keys)
            {
				if (att.Name == keyAtt.Name)
					return true;
            }

			return false;
		}

		public static string GetDescriptionItem(FrameworkObject o)
		{
			string descriptionItemString ="";

			// Without a description item the root level's first key name is used, which is null
			// when that level has no keys.
			if (o.Metadata.DescriptionItem != null)
			{
				descriptionItemString = o.Metadata.DescriptionItem.Name;
			}
			else
			{
				descriptionItemString = GetFirstKey(o.Metadata.RootLevel);
			}
            return descriptionItemString;
		}
        
		public static AttributeItem GetDescriptionItem(AttributeItem att, ManyToOne mto)
		{
			// mto must not be null because its component is read unconditionally. lookUpInfo is
			// only set, and only read, when the attribute is a low-cardinality foreign key with a
			// data provider.
			LookupInfo lookUpInfo = null;

			if (att.IsLowCardinalityForeignKeyWithDataProvider)
			{
				lookUpInfo = att.GetManyToOne().RelatedLookupInfo;
			}
			AttributeItem DescriptionItem = mto.BusinessComponentObject.Metadata.DescriptionItem;
			if (DescriptionItem!= null && att.IsLowCardinalityForeignKeyWithDataProvider)
			{
				// The related description item is kept only if the data provider's root level has
				// an attribute with the same name; otherwise the provider's own description item
				// is tried next.
				if(lookUpInfo.DataProviderObject.Metadata.RootLevel.FindAttributeByName(DescriptionItem.Name) == null)
				{
					// prompt-> dataproviderObject has different formatting attributes
					DescriptionItem = null;
			}
			}
			// Second chance after the name check above: the data provider's own description item,
			// which may still be null.
			if (DescriptionItem == null && att.IsLowCardinalityForeignKeyWithDataProvider && lookUpInfo.DataProviderObject.Metadata.DescriptionItem != null)
			{
				DescriptionItem = lookUpInfo.DataProviderObject.Metadata.DescriptionItem;
			}	  
			return DescriptionItem;
		}

		public static string GetCustomProperty (AttributeItem att , string name)
		{
			// Returns an empty string when the property is absent; a stored value that is not a
			// string makes the cast throw InvalidCastException.
			if (att.CustomProperties[name] != null)
			{
				return (string)att.CustomProperties[name];
			}
			else
				return "";
		}

		public static string GetCustomProperty (FrameworkObject o ,string name)
		{
			if (o.CustomProperties[name] != null)
			{
				return (string)o.CustomProperties[name];
			}
			else
				return "";
		}

		public static string GetTextBoxType(AttributeItem att)
		{
			// Checks run in sequence with later ones overwriting, but the three type tests are
			// disjoint, so at most one applies; other types give an empty string.
			string textBoxType = "";
			if(IsInteger(att))
			{
				textBoxType = "Integer";
			}
			if(IsNumeric(att))
			{
				textBoxType = "Double";
			}
			if(att.DataType== VallevanType.Guid)
			{
				textBoxType = "Guid";
			}
			return textBoxType;
		}

		public static string GetDataMode(VallevanType dataType)
		{
			// Type names for control data modes; Timestamp has no case and, like String, falls to
			// Text.
			switch(dataType)
			{
				case VallevanType.Int16:
					return "Short";
				case VallevanType.Real:
					return "Double";
				case VallevanType.Date:
				case VallevanType.DateTime:
					return "DateTime";
				case VallevanType.Int32 :
					return "Int";
				case VallevanType.Numeric:
					return "Decimal";
				case VallevanType.Int64:
					return "Long";
				case VallevanType.Boolean:
					return "Boolean";
				case VallevanType.Guid:
					return "Guid";
				default:
					return "Text";
			}
		}

		public static int GetMaxLength(AttributeItem att)
		{
			// Later checks overwrite earlier ones. Guid gets 36, the length of a Guid in
			// hyphenated text form. Integers get Length + 1 and numerics Length + 2, so an Int32
			// of Length 10 gives 11 and a Numeric of Length 18 gives 20. Booleans and dates give
			// 0.
			int maxLength = 0;
			if(att.DataType == VallevanType.String || att.DataType == VallevanType.Memo )
			{
				maxLength = att.Length;
			}
			if(att.DataType == VallevanType.Guid)
			{
				maxLength = 36;
			}
			if(IsInteger(att) )
			{
				maxLength = att.Length + 1;
			}
			if(IsNumeric(att))
			{
				maxLength = att.Length + 2;
			}
			return maxLength;
		}

		public static string GetPromptUrlParam(ManyToOne mto, AttributeItem subAttDescriptionValue)
		{
			// Joins one control id per foreign key, with " , " between them. Keys A and B give
			// "parameterControlId_txtA , parameterControlId_txtB". No foreign keys gives an empty
			// string.
			string getValue = "" ;
			int cantKeys = 0;

			foreach(AttributeItem keyAtt in mto.ForeignKeys)
			{
				cantKeys ++;
				if (cantKeys == mto.ForeignKeys.Count)
				{
					getValue = getValue + "parameterControlId_txt" + keyAtt.Name;
				}
				else
				{
					getValue = getValue + "parameterControlId_txt" + keyAtt.Name + " , ";
				}
			}

			// With a description attribute, a prompt control id per key is appended, giving for
			// key A the extra " , parameterControlId_txtPromptA".
			if (subAttDescriptionValue != null)
			{
				foreach (AttributeItem attKeyPrompt in mto.ForeignKeys)
				{
					getValue = getValue + " , parameterControlId_txtPrompt" + attKeyPrompt.Name  ;
				}  
			}
			return getValue ;

		}

		public static string GetPromptUrlParameterNames(ManyToOne mto, AttributeItem subAttDescriptionValue)
		{
			// Same shape as GetPromptUrlParam but with quoted names; keys A and B with a
			// description give "'txtA' , 'txtB' , 'txtPromptA' , 'txtPromptB'".
			string parameterNames = "" ;
			int cantKeys = 0;

			foreach(AttributeItem keyAtt in mto.ForeignKeys)
			{
				cantKeys ++;
				if(cantKeys == mto.ForeignKeys.Count)
				{
					parameterNames = parameterNames + "'txt" + keyAtt.Name + "'";
				}
				else
				{
					parameterNames = parameterNames + "'txt" + keyAtt.Name + "' , " ;
				}
			}

			if ( subAttDescriptionValue != null)
			{
				foreach (AttributeItem attKeyPrompt in mto.ForeignKeys)
				{
					parameterNames = parameterNames + " , 'txtPrompt" + attKeyPrompt.Name  + "'";
				}  
			}
			return parameterNames ;
		}	   

		public static string GetPromptUrlParamInfragictics(ManyToOne mto, AttributeItem subAttDescriptionValue, string levelId, string urlPreFix)
		{
			// Each id is urlPreFix + "_txt" + key name + levelId; prefix ctl, key Id and levelId
			// L1 give "ctl_txtIdL1".
			string prompUrlParam = "" ;
			int cantKeys = 0;

			foreach(AttributeItem keyAtt in mto.ForeignKeys)
			{
				cantKeys ++;
				if (cantKeys == mto.ForeignKeys.Count)
				{
					prompUrlParam = prompUrlParam + 
						urlPreFix + "_txt" + keyAtt.Name+levelId;
				}
				else
				{
					prompUrlParam = prompUrlParam + 
						urlPreFix + "_txt" + keyAtt.Name+levelId + " , ";
				}
			}

			// Unlike GetPromptUrlParam, prompt entries are appended in every case, so the example
			// above becomes "ctl_txtIdL1 , ctl_txtPromptIdL1".
			foreach (AttributeItem attKeyPrompt in mto.ForeignKeys)
			{
				prompUrlParam = prompUrlParam + 
					" , " + urlPreFix + "_txtPrompt" + attKeyPrompt.Name + levelId ;
			}  
			return prompUrlParam ;
		
		}	   

		/// <summary>
		/// Indicates if the foreign keys of the current manyToOne relationship can be null
		///	(take in mind if all the foreign keys are prompt items or not)
		/// </summary>
		/// <param name="mto"></param>
		/// <param name="o"></param>
		/// <returns></returns>
		public static bool GetPromptCanBeNull(ManyToOne mto, FrameworkObject o)
		{
			// Searches every level of o for an attribute with the foreign key's name that allows
			// DBNull; the first match returns true.
			foreach(AttributeItem att in mto.ForeignKeys)
			{
				foreach(Level lvl in o.Metadata.Levels)
				{
					foreach(AttributeItem lvlAtt in lvl.AttributeItems)
					{
						if(lvlAtt.Name == att.Name && lvlAtt.AllowDBNull)
						{
							return true;
						}
					}
				}
				// The outer loop ends after its first pass, so only the first foreign key is
				// examined; with no foreign keys the result is false.
				break;
			}
			return false;
		}

		public static string GetKeys(Level lvl)
		{
			// Builds a list of quoted key names joined by " , ", such as "Id" , "Code"; the
			// counter controls whether a separator is needed.
			int cantKeys = 0;
			string getKeys = "";
			foreach (AttributeItem att in lvl.AttributeItems)
			{
				if(att.IsKey)
				{
					if (cantKeys == 0)
					{
						getKeys = "\"" + att.Name + "\"";
					}
					else
					{
						getKeys = getKeys + " , \"" + att.Name + "\"";
					}
					cantKeys++;
				}

			}
			return getKeys;
		}

		public static string GetItemsEnables(Level lvl)
		{
			int cantItems = 0;
			string getItems = "";
			foreach (AttributeItem att in lvl.AttributeItems)
			{
				if (att.IsVisibleOnForm)
				{
                    if (((!(att.IsReadOnly)) && (!(att.DataType == VallevanType.Timestamp)) && (!(att.DataType == VallevanType.Guid))) || (att.DataType == VallevanType.Guid && !att.AutoGenerated)
						)
					{
						if(cantItems == 0)
						{
							getItems = "\""+att.Name+"\"";
						}
						else
						{
							getItems = getItems + " , \""+att.Name+"\"";
						}
						cantItems ++;
					}
				}
			}
			return getItems;
		}

		public static string GetAllKeys(Level lvl)
		{
			// Visible keys of this level come first, then those of every nested level through
			// GetAllKeysSubLevel.
			int cantKeys = 0;
			string allKeys = "";

			foreach (AttributeItem att in lvl.AttributeItems)
			{
				if (att.IsVisibleOnForm && att.IsKey)
				{
					if(cantKeys == 0)
					{
						allKeys = "\""+att.Name+"\"";
					}
					else
					{
						allKeys = allKeys + " , \""+att.Name+"\"";
					}
					cantKeys ++ ;
				}
			}
			// Sub-level results always start with " , ", so if this level has no visible keys the
			// combined string begins with a separator.
			foreach (Level lvlItem in lvl.LevelItems)
            {
				allKeys += GetAllKeysSubLevel(lvlItem);
            }
			return allKeys;
		}

		private static string GetAllKeysSubLevel(Level lvl)
		{
			string allKeys="";

			// Recursive depth-first walk; every key found is prefixed with " , " since the
			// caller's root level already supplies the start of the list.
			foreach (AttributeItem att in lvl.AttributeItems)
			{
				if (att.IsVisibleOnForm && att.IsKey)
				{
					allKeys = allKeys + " , \""+att.Name+"\"";
				}
			}
			foreach (Level lvlItem in lvl.LevelItems)
			{
				allKeys += GetAllKeysSubLevel(lvlItem);
			}
			return allKeys;
		}	  

		public static string GetItems(Level lvl)
		{
			int cantItems = 0;
			string getItems = "";
			// Every visible attribute in level order, keys included, in the same quoted, " , "
			// separated format.
			foreach (AttributeItem att in lvl.AttributeItems)
			{
				if (att.IsVisibleOnForm)
				{
					if(cantItems == 0)
					{
						getItems = "\""+att.Name+"\"";
					}
					else
					{
						getItems = getItems + " , \""+att.Name+"\"";
					}
					cantItems ++;
				}
			}
			return getItems;
		}	   
		/// <summary>
		/// This method returns the keys of the level that have prompt
		/// </summary>
		/// <param name="lvl"></param>
		/// <param name="o"></param>
		/// <returns></returns>
		public static string GetKeysPrompt(Level lvl, FrameworkObject o)
		{
			int cantItems = 0;
			string getKeysPrompt = "";
			ManyToOne mto;
			foreach (AttributeItem att in lvl.AttributeItems)
			{
				if (att.IsVisibleOnForm && att.IsKey)
				{

					mto = PromptHelper.FindIfIsPrompt(att, o);
					// Keeps visible keys that are prompts but neither enumerations nor
					// low-cardinality prompts, the same cases that take a separate prompt control.
					if (mto != null && !(att.IsEnumeration) && !PromptHelper.IsLowCardinalityPrompt(att, o))
					{
						if (cantItems == 0)
						{
							getKeysPrompt = "\"" + att.Name + "\"";
						}
						else
						{
							getKeysPrompt = getKeysPrompt + " , \"" + att.Name + "\"";
						}
						cantItems++;
					}
				}
			}
			return getKeysPrompt;
		}	   

		public static string GetPromptKeys(ManyToOne mto)
		{
			int cantItems = 0;
			string getKeysPrompt = "";
			// Names of the relationship's foreign keys in their stored order, quoted and separated
			// by " , ".
			foreach(AttributeItem keyAtt in mto.ForeignKeys)
			{
				if(cantItems == 0)
				{
					getKeysPrompt = "\""+keyAtt.Name+"\"";
				}
				else
				{
					getKeysPrompt = getKeysPrompt + " , \""+keyAtt.Name+"\"";
				}
				cantItems ++;
			}
			return getKeysPrompt;
		}

		public static string GetPromptKeysInRelationBC(ManyToOne mto)
		{
			int cantItems = 0;
			string getKeysPrompt = "";
			// Same format, but each name is the matching attribute in the related component
			// instead of the local foreign key.
			foreach(AttributeRelation keyAtt in mto.ForeignKeysRelations)
			{
				if(cantItems == 0)
				{
					getKeysPrompt = "\""+ keyAtt.AttributeItemInRelationBC.Name + "\"";
				}
				else
				{
					getKeysPrompt = getKeysPrompt + " , \"" + keyAtt.AttributeItemInRelationBC.Name + "\"";
				}
				cantItems ++;
			}
			return getKeysPrompt;
		}

        /// <remarks>
        /// If were elements previous to current attribute add a comma.
        /// </remarks>
        public static string GetNamesArray(ArrayList attributeItemsNames)
        {
            // Separator here is ", " with no leading space, unlike the " , " of the methods above;
            // an empty list gives an empty string.
            StringBuilder sb = new StringBuilder();
            foreach (AttributeItem att in attributeItemsNames)
            {
                if (sb.Length > 0)
                {
                    sb.Append(", ");
                }
                sb.Append("\"").Append(att.Name).Append("\"");
            }
            return sb.ToString();
        }
	
        /// <remarks>
        /// If were elements previous to current attribute add a comma.
        /// </remarks>
        public static string GetNamesManyToOneInBCArray( ManyToOne manyToOne, bool addForeignTableItems)
        {
            StringBuilder sb = new StringBuilder();
            // Local-side names of the relationship; with addForeignTableItems the foreign table
            // items follow the foreign keys in one list.
            foreach (AttributeRelation attRel in manyToOne.ForeignKeysRelations)
            {
                if (sb.Length > 0)
                {
                    sb.Append(", ");
                }
                sb.Append("\"").Append(attRel.AttributeItemInBC.Name).Append("\"");
            }
            if (addForeignTableItems)
            {
                foreach (AttributeRelation attRel in manyToOne.ForeignTableItemsRelations)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(", ");
                    }
                    sb.Append("\"").Append(attRel.AttributeItemInBC.Name).Append("\"");

                }
            }
            return sb.ToString();
        }

        /// <remarks>
        /// If were elements previous to current attribute add a comma.
        /// </remarks>
        public static string GetNamesManyToOneInRelationBCArray(ManyToOne manyToOne, bool addForeignTableItems)
        {
            // Same as GetNamesManyToOneInBCArray but takes the names from the related component's
            // side of each attribute relation.
            StringBuilder sb = new StringBuilder();
            foreach (AttributeRelation attRel in manyToOne.ForeignKeysRelations)
            {
                if (sb.Length > 0)
                {
                    sb.Append(", ");
                }
                sb.Append("\"").Append(attRel.AttributeItemInRelationBC.Name).Append("\"");
            }
            if (addForeignTableItems) 
            {
                foreach (AttributeRelation attRel in manyToOne.ForeignTableItemsRelations)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(", ");
                    }
                    sb.Append("\"").Append(attRel.AttributeItemInRelationBC.Name).Append("\"");

                }
            }
            return sb.ToString();
        }



	    public static string GetEnumExpresion(AttributeItem att, FrameworkObject o)
	    {
	        // Builds nested IIF calls, opening one per enum value and closing them all at the end;
	        // values (1, One) and (2, Two) on Status give "IIF( Status=1, 'One' ,IIF( Status=2,
	        // 'Two' , 'null'  ) )". A null list gives an empty string and an empty list gives "
	        // 'null' ".
	        EnumInfoString enumInfo = o.BusinessFramework.EnumInfo(att.EnumerationType);
	        ArrayList list = enumInfo.EnumValuesList;
	        StringBuilder builder1 = new StringBuilder();
	        StringBuilder builder2 = new StringBuilder();
	        if (list != null)
	        {
	            foreach (EnumValueInfoString enumVal in list)
	            {
	                builder1.Append("IIF( " + att.Name + "=" + enumVal.StringValue + ", '" + enumVal.Description + "' ,");
                    builder2.Append(" )");
	            }
	            builder1.Append(" 'null' ");
	        }

	        return builder1.ToString() + builder2.ToString();
	    }

        public static string GetEnumColumnDescription(string name, string lvlName)
        {
            // Name Status on level Order gives "columnOrderStatusEnumDescription".
            return "column" + lvlName + name + "EnumDescription";
        }

        public static ArrayList GetFillByMethods(FrameworkObject o)
        {
            ArrayList fillMethods = new ArrayList();
            // Keeps adapter methods whose names begin with FillBy, in the order
            // GetIDataAdapterMethods returns them.
            MethodInfoString[] methodList = o.GetIDataAdapterMethods();
            foreach (MethodInfoString met in methodList)
            {
                if (met.Name.StartsWith("FillBy"))
                {
                    fillMethods.Add(met);
                }
            }
            return fillMethods;
        }

        public static string EmptyValueType(VallevanType dataType)
        {
            // Returns C# source text, not values: numbers give "0", dates the current time, Guid
            // the empty Guid, Timestamp an empty byte array, and anything else an empty string
            // literal.
            switch(dataType)
            {
                case VallevanType.Int16:
                case VallevanType.Real:	
                case VallevanType.Int32 :
                case VallevanType.Int64:
                case VallevanType.Numeric:
                    return "0";
                case VallevanType.Date:
                    return " System.DateTime.Now ";
                case VallevanType.DateTime:
                    return " System.DateTime.Now ";
                case VallevanType.Guid:
                    return " System.Guid.Empty ";
                case VallevanType.Boolean:
                    return " false ";
                case VallevanType.Timestamp:
			        return " new System.Byte[0]";
                default:
                    return "\"\"";
            }
		}

        public static string EmptyValueTypeWeb(VallevanType dataType)
        {
            // Web forms use DateTime.MinValue for both date types; every other type defers to
            // EmptyValueType.
            switch (dataType)
            {
                case VallevanType.Date:
                    return " System.DateTime.MinValue ";
                case VallevanType.DateTime:
                    return " System.DateTime.MinValue ";
                default:
                    return EmptyValueType(dataType);
            }
        }







        public static int GetWinTextWidth(AttributeItem att, FrameworkObject o)
        {
            // Default width is the capped length times CharacterLength plus 8; Length 20 gives 20
            // * 9 + 8 = 188. Later branches replace or extend this by kind.
            int txtWidth = Math.Min(att.Length, MaximumControlWidth);
            txtWidth = txtWidth * TemplateHelper.CharacterLength + 8;

            if (att.IsEnumeration)
            {
                // Enumerations get a fixed 15-character width: 15 * 9 + 10 = 145.
                txtWidth = 15 * TemplateHelper.CharacterLength + 10;
            }
            else if (PromptHelper.IsLowCardinalityPrompt(att, o))
            {
                ManyToOne promptRelationship = PromptHelper.FindIfIsPrompt(att, o);
                if (promptRelationship != null)
                {
                    // A FrameworkObject is built over the prompt's dataset to read its description
                    // item. With a description Length of 30 the width becomes 30 * 9 + 8 + 10 =
                    // 288; without one, 10 is added to the default width.
                    FrameworkObject promptFrameworkObject = new FrameworkObject(o.BusinessFramework, promptRelationship.DataSet);
                    AttributeItem DescriptionItem = promptFrameworkObject.Metadata.DescriptionItem;
                    if (DescriptionItem != null)
                    {
                        txtWidth = Math.Min(DescriptionItem.Length, MaximumControlWidth);
                        txtWidth = txtWidth * TemplateHelper.CharacterLength + 8;
                    }
                    txtWidth = txtWidth + 10;  // for the images before and after the comobos
                }
            }
            else if (att.DataType == VallevanType.Timestamp)
            {
                // Timestamp is fixed at 12 * 9 = 108 with no padding.
                txtWidth = 12 * TemplateHelper.CharacterLength;
            }
            else if (att.DataType == VallevanType.Date || att.DataType == VallevanType.DateTime)
            {
                // Date gets 80 extra and DateTime 20 on top of the default width.
                if (att.DataType == VallevanType.Date)
                {
                    txtWidth = txtWidth + 80;
                }
                else
                {
                    txtWidth = txtWidth + 20;
                }
            }
            else if (att.DataType == VallevanType.Hierarchyid)
            {
                // Hierarchyid is fixed at 33 * 9 = 297.
                txtWidth = 33 * TemplateHelper.CharacterLength;
            }

            return txtWidth;
        }

        public static int GetDataProviderCount(BusinessFramework bf)
        {
            int cantDataProviders = 0;
            // Counts objects of type DataProvider across the framework's whole object collection.
            foreach (FrameworkObject o in bf.ObjectCollection)
            {
                if (o.ObjectType == ObjectType.DataProvider)
                {
                    cantDataProviders = cantDataProviders + 1;
                }
            }
            return cantDataProviders;
        }
		public static ManyToOne GetManyToOneFromKeys(ArrayList AttributeKeys, FrameworkObject frameworkObject)
        {
			// Returns the first relationship, in the collection's enumeration order, whose foreign
			// keys match the given keys exactly; null if none.
			foreach(ManyToOne mto in frameworkObject.ManyToOneCollection.Values)
            {
				if(CompareKeys(AttributeKeys, mto.ForeignKeys))
					return mto;
            }
			return null;
        }
		private static bool CompareKeys(ArrayList AttributeKeys, ArrayList ForeignKeys)
        {
			// Exact match: equal counts and equal names position by position, so {A, B} does not
			// match {B, A}.
			if (ForeignKeys.Count != AttributeKeys.Count)
				return false;
			int i = 0;
			
			foreach(AttributeItem att in ForeignKeys)
			{
				if(att.Name != ((AttributeItem)AttributeKeys[i]).Name)
					return false;
				i ++ ;
			}	
			return true;
        }
		public static OneToMany GetOneToManyFromKeys(ArrayList AttributeKeys, FrameworkObject frameworkObject)
        {
			// Same exact, order-sensitive test against each one-to-many relationship's keys.
			foreach(OneToMany oneToMany in frameworkObject.OneToManyCollection)
            {
				if(CompareKeys(AttributeKeys, oneToMany.Keys))
					return oneToMany;
            }
			return null;
        }	
		public static ArrayList GetIncludeManyToOneFromKeys(ArrayList AttributeKeys, FrameworkObject frameworkObject)
        {
			// Collects every relationship whose foreign keys contain all the given key names in
			// any order; an empty key list matches every relationship.
			ArrayList mtoList = new ArrayList();
			foreach(ManyToOne mto in frameworkObject.ManyToOneCollection.Values)
			{
				if(IncludeInKeys(AttributeKeys, mto.ForeignKeys))
					mtoList.Add(mto);
			}
			return mtoList;
        }
		public static ManyToOne GetManyToOneThatIncludeKeys(ArrayList AttributeKeys, FrameworkObject frameworkObject)
        {
			// Reverse test: the relationship's foreign keys must all be among the given keys, so a
			// relationship with no foreign keys always qualifies.
			foreach(ManyToOne mto in frameworkObject.ManyToOneCollection.Values)
            {
				if(IncludeInKeys(mto.ForeignKeys, AttributeKeys))
					return mto;
            }
			return null;
        }

		public static ArrayList GetIncludeOrInferredManyToOneFromKeys(ManyToOne relPrompt, FrameworkObject frameworkObject)
        {
			ArrayList mtoList = new ArrayList();
            // relPrompt itself is excluded by name. A relationship is added if relPrompt's foreign
            // keys lie in its keys or table items, and otherwise if relPrompt's foreign table
            // primary key does.
            foreach (ManyToOne mto in frameworkObject.ManyToOneCollection.Values)
            {
                if (mto.Name != relPrompt.Name)
                {
                    bool didAdd = false;
                    // Because of the strict rule, relPrompt keys {A} match a relationship with
                    // keys {A, B} through its keys, but a relationship with keys {A} only through
                    // its table items.
                    if (IncludeInKeysOrItemsStrict(relPrompt.ForeignKeys, mto.ForeignKeys, mto.ForeignTableItems))
                    {
                        didAdd = true;
                        mtoList.Add(mto);
                    }
                    // didAdd keeps a relationship from being added twice when both tests would
                    // pass.
                    if ((relPrompt.ForeignTablePrimaryKey.Count > 0) && !didAdd && IncludeInKeysOrItemsStrict(relPrompt.ForeignTablePrimaryKey, mto.ForeignKeys, mto.ForeignTableItems))
                    {
                        mtoList.Add(mto);
                    }
                }
            }
			return mtoList;
        }
		public static ManyToOne GetManyToOneThatIncludeOrInferredKeys(ManyToOne relPrompt, FrameworkObject frameworkObject)
        {
            // Four passes, each trying larger overlaps first and returning the first hit. The
            // strict test needs fewer keys than relPrompt, so for relPrompt keys {A, B, C} a
            // relationship with {A, B} is found before one with {A}, and i = 3 never matches.
            int cant = relPrompt.ForeignKeys.Count;
            for (int i = cant; i > 0; i--)
            {
                foreach (ManyToOne mto in frameworkObject.ManyToOneCollection.Values)
                {
                    if (mto.Name != relPrompt.Name && mto.ForeignKeys.Count == i && IncludeInKeysStrict(mto.ForeignKeys, relPrompt.ForeignKeys))
                    {
                        return mto;
                    }
                }
            }

            // Second pass: relationships whose foreign keys, i at a time, all lie in relPrompt's
            // foreign table items.
            cant = relPrompt.ForeignTableItems.Count;
            for (int i = cant; i > 0; i--)
            {
                foreach (ManyToOne mto in frameworkObject.ManyToOneCollection.Values)
                {
                    if (mto.Name != relPrompt.Name && mto.ForeignKeys.Count == i && IncludeInKeys(mto.ForeignKeys, relPrompt.ForeignTableItems))
                    {
                        return mto;
                    }
                }
            }

            //for the cases: table.Department = Department.DescriptionValue (Department)
            cant = relPrompt.ForeignKeys.Count;
            // Third and fourth passes match on the other relationship's foreign table primary key
            // instead of its foreign keys, against relPrompt's foreign keys and then its table
            // items.
            for (int i = cant; i > 0; i--)
            {
                foreach (ManyToOne mto in frameworkObject.ManyToOneCollection.Values)
                {
                    if (mto.Name != relPrompt.Name && mto.ForeignTablePrimaryKey.Count == i && IncludeInKeys(mto.ForeignTablePrimaryKey, relPrompt.ForeignKeys))
                    {
                        return mto;
                    }
                }
            }
            cant = relPrompt.ForeignTableItems.Count;
            for (int i = cant; i > 0; i--)
            {
                foreach (ManyToOne mto in frameworkObject.ManyToOneCollection.Values)
                {
                    if (mto.Name != relPrompt.Name && mto.ForeignTablePrimaryKey.Count == i && IncludeInKeys(mto.ForeignTablePrimaryKey, relPrompt.ForeignTableItems))
                    {
                        return mto;
                    }
                }
            }
			return null;
        }



		
        public static OneToMany GetOneToManyThatHaveKeys(ArrayList AttributeKeys, ManyToOne relPrompt, FrameworkObject frameworkObject)
        {
            // Each key is first translated to the related component's attribute of the same name
            // through relPrompt, so the search uses the other side's names.
            int cant = AttributeKeys.Count;
            ArrayList newKeys = new ArrayList();
            foreach (AttributeItem att in AttributeKeys)
            {
                newKeys.Add(relPrompt.FindAttributeRelationByName(att.Name).AttributeItemInRelationBC);
            }
            // Tries one-to-many relationships with exactly i keys, from the full count down to 1,
            // returning the first whose keys all appear in the translated set; the largest overlap
            // wins.
            for (int i = cant; i > 0; i--)
            {
                foreach (OneToMany oneToMany in frameworkObject.OneToManyCollection)
                {
                    if (oneToMany.Keys.Count == i &&  IncludeInKeys(oneToMany.Keys, newKeys))
                        return oneToMany;
                }
            }
            return null;
        }



        public static OneToMany CreateOneToManyThatHaveKeys(ArrayList AttributeKeys, FrameworkObject frameworkObject)
        {
            // Builds a new relationship from the object's names and gives it the keys in the given
            // order; it is not added to frameworkObject.OneToManyCollection here.
            OneToMany oneToMany = new OneToMany(frameworkObject.ObjectName, frameworkObject.ObjectDescription, frameworkObject.DataSetName, frameworkObject.DataAdapterName);
            oneToMany.BusinessComponentObject = frameworkObject;
            foreach (AttributeItem att in AttributeKeys)
            {
                oneToMany.Keys.Add(att);
            }
            return oneToMany;
        }

        private static bool IncludeInKeysStrict(ArrayList AttributeKeys, ArrayList ForeignKeys)
        {
            // Requires strictly fewer keys than candidates before the subset test, so equal-sized
            // sets never match here.
            if (AttributeKeys.Count >= ForeignKeys.Count)
                return false;
            return IncludeInKeys(AttributeKeys, ForeignKeys);
        }
        private static bool IncludeInKeysOrItemsStrict(ArrayList AttributeKeys, ArrayList ForeignKeys, ArrayList ForeignTableItems)
        {
            // When the keys are not fewer than the foreign keys, only the table items are
            // searched; otherwise either list may contain them.
            if (AttributeKeys.Count >= ForeignKeys.Count)
                return IncludeInKeys(AttributeKeys, ForeignTableItems);
            return IncludeInKeys(AttributeKeys, ForeignKeys) || IncludeInKeys(AttributeKeys, ForeignTableItems);
        }

		private static bool IncludeInKeys(ArrayList AttributeKeys, ArrayList ForeignKeys)
        {
			// Subset test by name: every item of the first list must have a same-named item in the
			// second, and an empty first list gives true.
			foreach(AttributeItem att in AttributeKeys)
            {
				bool found = false;
				foreach(AttributeItem fKey in ForeignKeys)
                {
					if(att.Name == fKey.Name)
                    {
						found = true;
						break;
                    }
                }
				if(found == false)
					return false;
            }
			return true;
        }
        private static bool IncludeInKeysOrItems(ArrayList AttributeKeys, ArrayList ForeignKeys, ArrayList ForeignTableItems)
        {
            // Each name may appear in either list; the table items loop runs even after a match
            // among the foreign keys, and only a name absent from both returns false.
            foreach (AttributeItem att in AttributeKeys)
            {
                bool found = false;
                foreach (AttributeItem fKey in ForeignKeys)
                {
                    if (att.Name == fKey.Name)
                    {
                        found = true;
                        break;
                    }
                }
                foreach (AttributeItem fTableItem in ForeignTableItems)
                {
                    if (att.Name == fTableItem.Name)
                    {
                        found = true;
                        break;
                    }
                }
                if (found == false)
                    return false;
            }
            return true;
        }		
	}
}
