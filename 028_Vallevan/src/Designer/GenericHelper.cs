using System;
using System.Collections;
using System.Windows.Forms;
using Vallevan.Metadata;
using System.Data;
using Infragistics.Win.UltraWinGrid;
using Vallevan.WinHelper;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinExplorerBar;
using Vallevan.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.Misc;



namespace Vallevan.Designer
{
	/// <summary>
	/// Helper Class
	/// </summary>
	public class GenericHelper
	{
		/// <summary>
		/// Transform a string in an typed object.
		/// </summary>
		/// <param name="myValue">string to be transform</param>
		/// <param name="dataType">string to be transform</param>
		/// <param name="dateToday">when the string is empty, and the type is a DateTime, fill the var with Today's date</param>
		/// <returns>the typed object</returns>
		public static object ConvertStringToTyped(string myValue, VallevanType dataType, bool dateToday)
		{
			// Only the exact empty string counts as empty here. A null falls through to the
			// two-argument overload.
			if( myValue == "" )
			{
				if ( dataType == VallevanType.DateTime || dataType == VallevanType.Date )
				{
					if ( dateToday)
					{
						AttributeItem attributeUtil = new AttributeItem("temp", false, false);
						attributeUtil.DataType = dataType;
						// Passing true makes an empty Date or DateTime become DateTime.Today
						// instead of DateTime.MinValue. All other types take the plain empty
						// defaults.
						return GenericHelper.EmptyValue(attributeUtil.ClrType, true);
					}
				}
			}
			return ConvertStringToTyped(myValue, dataType);

		}

		/// <summary>
		/// Transform a string in an typed object.
		/// </summary>
		/// <param name="myValue">string to be transform</param>
		/// <param name="dataType">string to be transform</param>
		/// <returns>the typed object</returns>
		public static object ConvertStringToTyped(string myValue, VallevanType dataType)
		{
			// Empty input for a value type yields its EmptyValue default instead of a parse
			// exception. For any other type, the empty string is returned unchanged.
			if( myValue == "" )
			{
				if( dataType == VallevanType.Int16 ||
					dataType == VallevanType.Float ||
					dataType == VallevanType.DateTime || dataType == VallevanType.Date  ||
					dataType == VallevanType.Int32 || dataType == VallevanType.Numeric ||
					dataType == VallevanType.Int64 || dataType == VallevanType.Boolean||
					dataType == VallevanType.Guid )
				{
					AttributeItem attributeUtil = new AttributeItem("temp", false, false);
					attributeUtil.DataType = dataType;
					return GenericHelper.EmptyValue(attributeUtil.ClrType);
				}
			}
			// All parsing uses the current thread culture, so dates and decimal separators are
			// read in the user's regional format. Malformed input throws FormatException, and
			// out-of-range input throws OverflowException.
			switch (dataType) 
			{
				case VallevanType.Int16:
					return Int16.Parse(myValue);
				case VallevanType.Float:
					return Double.Parse(myValue);
				case VallevanType.DateTime:
				case VallevanType.Date:
					return DateTime.Parse(myValue);
				case VallevanType.Int32:
					return Int32.Parse(myValue);
				case VallevanType.Numeric:
					return Decimal.Parse(myValue);
				case VallevanType.Int64:
					return Int64.Parse(myValue);
				case VallevanType.Boolean:
					return Boolean.Parse(myValue);
				case VallevanType.Guid:
					return new Guid(myValue);
			}
			// Types with no case, such as strings, are returned as the original text.
			return myValue;
		}

		/// <summary>
		/// Get the default value for a data type
		/// </summary>
		/// <param name="dataType">the type of the value</param>
		/// <returns>default value</returns>
		public static object EmptyValue(Type dataType)
		{
			// The zero returned here is boxed as the requested numeric type, including
			// Double, Decimal and Single, so it can be unboxed straight to that type.
			if (dataType.Equals(typeof(Int16)) || dataType.Equals(typeof(Int32)) || dataType.Equals(typeof(Int64)) || dataType.Equals(typeof(Double))||
				dataType.Equals(typeof(Decimal)) || dataType.Equals(typeof(Single)) )
				return Convert.ChangeType(0, dataType);
			else if (dataType.Equals(typeof(string)))
				return "";
			else if (dataType.Equals(typeof(DateTime)))
				return DateTime.MinValue;
			else if (dataType.Equals(typeof(Boolean)))
				return false;
			else if (dataType.Equals(typeof(Byte[])))
				return new byte[0];
			else if (dataType.Equals(typeof(Guid)))
				return Guid.Empty;
			else
				throw new Exception("Unrecognized type " + dataType);
		}

		/// <summary>
		/// Get the default value for a data type
		/// </summary>
		/// <param name="dataType">the type of the value</param>
		/// <param name="dateToday">if type is DateTime return today</param>
		/// <returns>default value</returns>
		public static object EmptyValue(Type dataType, bool dateToday)
		{
			if (dataType.Equals(typeof(DateTime)))
			{
				if (dateToday)
					return DateTime.Today;
			}
			return EmptyValue(dataType);
		}

		/// <summary>
		/// Return the text of the Control. Not only Text Property. ToString too.
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		public static string GetValue(Control control)
		{ 
			// A throwaway instance is built only to get its runtime type. The comparison is on the
			// exact type, so a subclass of any listed control matches no branch.
			TextBox txtControl = new TextBox();
			if ( control.GetType() == txtControl.GetType() )
			{
				txtControl = (TextBox)control;
				return txtControl.Text;
			}
			VallevanTextBox vallevanTextControl = new VallevanTextBox();
			if ( control.GetType() == vallevanTextControl.GetType() )
			{
				vallevanTextControl= (VallevanTextBox)control;
				return vallevanTextControl.Text;
			}
			System.Windows.Forms.Label lblControl = new System.Windows.Forms.Label();
			if ( control.GetType() == lblControl.GetType() )
			{
				lblControl = (System.Windows.Forms.Label)control;
				return lblControl.Text;
			}
			UltraLabel uLblControl = new UltraLabel();
			if ( control.GetType() == uLblControl.GetType() )
			{
				uLblControl = (UltraLabel)control;
				return uLblControl.Text;
			}
			DateTimePicker dtpControl = new DateTimePicker();
			if ( control.GetType() == dtpControl.GetType() )
			{
				dtpControl = (DateTimePicker)control;
				return dtpControl.Text;
			}
			DBDateTimePicker dDtpControl = new DBDateTimePicker();
			if ( control.GetType() == dDtpControl.GetType() )
			{
				dDtpControl = (DBDateTimePicker)control;
				return dDtpControl.Text;
			}
			UltraDateTimeEditor uDteControl = new UltraDateTimeEditor();
			if ( control.GetType() == uDteControl.GetType() )
			{
				uDteControl = (UltraDateTimeEditor)control;
				// Editors with a null Value read back as "". Non-null values are formatted with
				// ToString in the current culture.
				if(uDteControl.Value != null)
				{
					return uDteControl.Value.ToString();
				}
				else
				{
					return "";
				}
			}
			UltraTextEditor uTeControl = new UltraTextEditor();
			if ( control.GetType() == uTeControl.GetType() )
			{
				uTeControl = (UltraTextEditor)control;
                if (uTeControl.Value != null)
				{
					return uTeControl.Value.ToString();
				}
				else
				{
					return "";
				}
			}
			UltraNumericEditor uNeControl = new UltraNumericEditor();
			if ( control.GetType() == uNeControl.GetType() )
			{
				uNeControl = (UltraNumericEditor)control;
				if(uNeControl.Value != null)
				{
					return uNeControl.Value.ToString();
				}
				else
				{
					return "";
				}
			}
			UltraMaskedEdit uMeControl = new UltraMaskedEdit();
			if ( control.GetType() == uMeControl.GetType() )
			{
				uMeControl = (UltraMaskedEdit)control;
				if(uMeControl.Value != null)
				{
					return uMeControl.Value.ToString();
				}
				else
				{
					return "";
				}
			}
			CheckBox cbControl = new CheckBox();
			if ( control.GetType() == cbControl.GetType() )
			{				
				cbControl = (CheckBox)control;
				// The value is returned in lowercase, which is one of the two spellings SetValue
				// accepts.
				if (cbControl.Checked == false)
					return "false";
				else
					return "true";
			}
			VallevanComboBox dcControl = new VallevanComboBox();
			if ( control.GetType() == dcControl.GetType() )
			{
				dcControl = (VallevanComboBox)control;
				if(dcControl.SelectedValue != null)
				{
					return dcControl.SelectedValue.ToString();
				}
			}
			// Unlisted control types, and a combo with no selection, both yield "".
			return "";
		}

		/// <summary>
		/// Set the text of the Control. Not only Text Property. ToString too.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="strVal"></param>	
		/// <param name="dataType"></param>	
		public static void SetValue(Control control, string strVal, VallevanType dataType)
		{ 
			// There is no early return, so every type check runs. At most one branch matches
			// because the comparisons are on exact types.
			TextBox txtControl = new TextBox();
			if ( control.GetType() == txtControl.GetType() )
			{
				txtControl = (TextBox)control;
				txtControl.Text = strVal;
			}
			VallevanTextBox vallevanTextControl = new VallevanTextBox();
			if ( control.GetType() == vallevanTextControl.GetType() )
			{
				vallevanTextControl = (VallevanTextBox)control;
				vallevanTextControl.Text = strVal;
			}
			System.Windows.Forms.Label lblControl = new System.Windows.Forms.Label();
			if ( control.GetType() == lblControl.GetType() )
			{
				lblControl = (System.Windows.Forms.Label)control;
				lblControl.Text = strVal;
			}
			UltraLabel uLblControl = new UltraLabel();
			if ( control.GetType() == uLblControl.GetType() )
			{
				uLblControl = (UltraLabel)control;
				uLblControl.Text = strVal;
			}
			DateTimePicker dtpControl = new DateTimePicker();
			if ( control.GetType() == dtpControl.GetType() )
			{
				dtpControl = (DateTimePicker)control;
				dtpControl.Text = strVal;
			}
			DBDateTimePicker dDtpControl = new DBDateTimePicker();
			if ( control.GetType() == dDtpControl.GetType() )
			{
				dDtpControl = (DBDateTimePicker)control;
				dDtpControl.Text = strVal;
			}
			UltraDateTimeEditor uDteControl = new UltraDateTimeEditor();
			if ( control.GetType() == uDteControl.GetType() )
			{
				uDteControl = (UltraDateTimeEditor)control;
				uDteControl.Text = strVal;
			}
			UltraTextEditor uTeControl = new UltraTextEditor();
			if ( control.GetType() == uTeControl.GetType() )
			{
				uTeControl = (UltraTextEditor)control;
				uTeControl.Text = strVal;
			}
			UltraNumericEditor uNeControl = new UltraNumericEditor();
			if ( control.GetType() == uNeControl.GetType() )
			{
				uNeControl = (UltraNumericEditor)control;
				// Non-Double numeric editors are always given an Int64. Parse throws on an empty
				// string or non-numeric text.
				if (uNeControl.NumericType == Infragistics.Win.UltraWinEditors.NumericType.Double)
				{
					uNeControl.Value = Double.Parse(strVal);
				}
				else 
				{
					uNeControl.Value = Int64.Parse(strVal);
				}
			}
			UltraMaskedEdit uMeControl = new UltraMaskedEdit();
			if ( control.GetType() == uMeControl.GetType() )
			{
				uMeControl = (UltraMaskedEdit)control;
				uMeControl.Text = strVal;
			}
			CheckBox cbControl = new CheckBox();
			if ( control.GetType() == cbControl.GetType() )
			{				
				cbControl = (CheckBox)control;
				// Only "true" or "True" checks the box. Any other text, including "TRUE", clears
				// it.
				cbControl.Checked = (strVal == "true" || strVal == "True");
			}
			VallevanComboBox dcControl = new VallevanComboBox();
			if ( control.GetType() == dcControl.GetType() )
			{
				dcControl = (VallevanComboBox)control;
				// When display and value are the same member, the match is made on the displayed
				// text.
				if (dcControl.DisplayMember == dcControl.ValueMember)
				{
					dcControl.SelectedIndex = dcControl.FindStringExact(strVal);
				}
				else
				{
					string valueMember = dcControl.ValueMember;
					// Only the text after the first dot is kept, so "Orders.OrderId" becomes
					// "OrderId". With no dot, IndexOf gives -1 and the whole string is kept.
					valueMember = valueMember.Substring(valueMember.IndexOf(".")+1, valueMember.Length-valueMember.IndexOf(".")-1);
					foreach(object dcObj in dcControl.Items)
					{
						// Every item must be a DataRowView, or this cast throws. The combo is
						// therefore expected to be bound to a DataTable or DataView.
						DataRowView drView = (DataRowView)dcObj;
						DataRow dr = drView.Row;
						if (dr[valueMember].ToString().Equals(strVal))
						{
							dcControl.SelectedItem = dcObj;
							break;
						}
					}
					// This runs whether or not the loop found a row. The string is converted to
					// the Vallevan type so that SelectedValue compares equal to the typed values in
					// the bound column.
					dcControl.SelectedValue = ConvertStringToTyped(strVal, dataType);
				}
			}
		}	
		
		/// <summary>
		/// Convert from one-Length "d" to two-Length "dd" and from "m" or "mmm" to "mm".
		/// </summary>
		public static string ConvertDateStringFormat(string dataFormat)
		{
			// When "dd" is absent, every "d" is doubled, for example "d/m/yyyy" -> "dd/m/yyyy". A
			// format that already has "dd" anywhere is left alone, including any other single "d".
			if (dataFormat.IndexOf("dd") == -1)
			{
				dataFormat = dataFormat.Replace("d", "dd");
			}
			// Replace works on non-overlapping matches, so "mmmm" first becomes "mmm". The loop
			// repeats until no run longer than two remains, for example "dd/mmmm/yy" ->
			// "dd/mm/yy".
			while (dataFormat.IndexOf("mmm") != -1)
			{
				dataFormat = dataFormat.Replace("mmm", "mm");
			}
			// The same doubling is applied to "m" as to "d". It runs after the shortening above so
			// that "mmm" never gets doubled again.
			if (dataFormat.IndexOf("mm") == -1)
			{
				dataFormat = dataFormat.Replace("m", "mm");
			}
			return dataFormat;
		}
		/// <summary>
		/// Get the length of the Control according with its dataformat, type and length
		/// </summary>
		/// <param name="att"></param>     
		/// <returns></returns>
		public static int GetDefaultLength(AttributeItem att)
		{  
			// Width is Math.Min(att.Length, MaximumControlWidth) * CharacterLength + 8, so any
			// length above the maximum gives the same width as the maximum.
			int myWidth;
			// if length > WinHelperConstant.MaximumControlWidth the control must have a length equals to WinHelperConstant.MaximumControlWidth
			myWidth = Math.Min(att.Length, WinHelperConstant.MaximumControlWidth);
			myWidth = myWidth * WinHelperConstant.CharacterLength + 8;
			return myWidth; 
		}

		public static string GetNumericEditorDefaultMask(int length, int decimals)
		{
			string mask = "{LOC}-";
			
			// Integer digits are length minus decimals. Length 7 with 2 decimals gives
			// "{LOC}-nnnnn.nn". If decimals is equal to or greater than length, no integer digits
			// are emitted.
			for (int i = 0; i < length-decimals; i++)
				mask += "n";

			// With no decimals, no separator is added, so length 5 gives "{LOC}-nnnnn".
			if (decimals != 0)
			{
				mask += ".";				
				for (int i = 0; i < decimals; i++)
					mask += "n";
			}
			return mask;
		}

		/// <summary>
		/// Gets a ManyToOne relation that have keys defined by the AttributeKeys parameter 
		/// </summary>
		/// <param name="AttributeKeys"></param>		
		/// <param name="frameworkObject"></param>     
		/// <returns></returns>
		public static ManyToOne GetManyToOneFromKeys(ArrayList AttributeKeys, FrameworkObject frameworkObject)
		{
			foreach (ManyToOne ManyToOneRel in frameworkObject.ManyToOneCollection.Values)
			{
				// The match is by name, in order, and by count. The same attributes in a different
				// order do not match, and the first matching relation wins.
				if (CompareKeys(AttributeKeys, ManyToOneRel.ForeignKeys))
					return ManyToOneRel;
			}
			return null;
		}

		/// <summary>
		/// Gets a OneToMany relation that have keys defined by the AttributeKeys parameter 
		/// </summary>
		/// <param name="AttributeKeys"></param>		
		/// <param name="frameworkObject"></param>     
		/// <returns></returns>
		public static OneToMany GetOneToManyFromKeys(ArrayList AttributeKeys, FrameworkObject frameworkObject)
		{
			foreach (OneToMany OneToManyRel in frameworkObject.OneToManyCollection)
			{
				if (CompareKeys(AttributeKeys, OneToManyRel.Keys))
					return OneToManyRel;
			}
			return null;
		}

		/// <summary>
		/// See is the two arrays are equals
		/// </summary>
		/// <param name="AttributeKeys"></param>		
		/// <param name="ForeignKeys"></param>     
		/// <returns></returns>
		private static bool CompareKeys(ArrayList AttributeKeys, ArrayList ForeignKeys)
		{
			// Differing counts fail immediately, so an empty key list matches only a relation with
			// no keys.
			if (ForeignKeys.Count != AttributeKeys.Count)
				return false;
			int i=0;
			foreach(AttributeItem att in ForeignKeys)
			{
				if (att.Name != ((AttributeItem)AttributeKeys[i]).Name) 
					return false;
				i++;
			}
			return true;
		}

		/// <summary>
		/// Gets a lost of ManyToOne relations that include or are inferred from keys defined by the relPrompt parameter 
		/// </summary>
		/// <param name="relPrompt"></param>		
		/// <param name="frameworkObject"></param>     
		/// <returns></returns>
		public static ArrayList GetIncludeOrInferredManyToOneFromKeys(ManyToOne relPrompt, FrameworkObject frameworkObject)
		{
			ArrayList retValues = new ArrayList();
			foreach (ManyToOne ManyToOneRel in frameworkObject.ManyToOneCollection.Values)
			{
				// The prompt relation itself is excluded by name.
				if (ManyToOneRel.Name != relPrompt.Name)
				{
					bool found = false;
					// The found flag stops a relation that matches both tests from being added
					// twice.
					if (IncludeInKeysOrItemsStrict(relPrompt.ForeignKeys, ManyToOneRel.ForeignKeys, ManyToOneRel.ForeignTableItems))
					{
						// add the ManyToOneRel that include the keys
						found = true;
						retValues.Add(ManyToOneRel);
					}
					// if is not included add it if all relPrompt ForeignTablePrimaryKey are included
					if (relPrompt.ForeignTablePrimaryKey.Count > 0 && !found && IncludeInKeysOrItemsStrict(relPrompt.ForeignTablePrimaryKey, ManyToOneRel.ForeignKeys, ManyToOneRel.ForeignTableItems))
					{
						retValues.Add(ManyToOneRel);
					}
				}
			}
			return retValues;
		}

		/// <summary>
		/// Gets the ManyToOne relation who include or is inferred from keys defined by the relPrompt parameter 
		/// </summary>
		/// <param name="relPrompt"></param>		
		/// <param name="frameworkObject"></param>     
		/// <returns></returns>
		public static ManyToOne GetManyToOneThatIncludeOrInferredKeys(ManyToOne relPrompt, FrameworkObject frameworkObject)
		{
			//frameworkObject is the framework for the dataset
			int index = relPrompt.ForeignKeys.Count;
			// try if the relations contain exaclt the same AttributeItems keys of relations
			for (; index > 0; index--)
			{
				foreach (ManyToOne ManyToOneRel in frameworkObject.ManyToOneCollection.Values)
				{
					if (ManyToOneRel.Name != relPrompt.Name)
					{
						if (ManyToOneRel.ForeignKeys.Count == index)
						{
							// IncludeInKeysStrict requires the candidate to have fewer keys than
							// the prompt, so a relation with identical keys is skipped in this
							// pass.
							if (IncludeInKeysStrict(ManyToOneRel.ForeignKeys, relPrompt.ForeignKeys))
							{
								// add the ManyToOneRel
								return ManyToOneRel;
							}
						}
					}
				}
			}
			index = relPrompt.ForeignTableItems.Count;
			// try the length of the relation foreign table items
			for (; index > 0; index--)
			{
				foreach (ManyToOne ManyToOneRel in frameworkObject.ManyToOneCollection.Values)
				{
					if (ManyToOneRel.Name != relPrompt.Name)
					{
						if (ManyToOneRel.ForeignKeys.Count == index)
						{
							if (IncludeInKeys(ManyToOneRel.ForeignKeys, relPrompt.ForeignTableItems))
							{
								return ManyToOneRel;
							}
						}
					}
				}
			}
			index = relPrompt.ForeignKeys.Count;
			// try if the relations contain exaclt the same AttributeItems keys of relations
			for (; index > 0; index--)
			{
				foreach (ManyToOne ManyToOneRel in frameworkObject.ManyToOneCollection.Values)
				{
					if (ManyToOneRel.Name != relPrompt.Name)
					{
						if (ManyToOneRel.ForeignTablePrimaryKey.Count == index)
						{
							if (IncludeInKeys(ManyToOneRel.ForeignTablePrimaryKey, relPrompt.ForeignKeys))
							{
								// add the ManyToOneRel
								return ManyToOneRel;
							}
						}
					}				
				}
			}
			index = relPrompt.ForeignTableItems.Count;
			// try the length of the relation foreign table items
			for (; index > 0; index--)
			{
				foreach (ManyToOne ManyToOneRel in frameworkObject.ManyToOneCollection.Values)
				{
					if (ManyToOneRel.Name != relPrompt.Name)
					{
						if (ManyToOneRel.ForeignTablePrimaryKey.Count == index)
						{
							if (IncludeInKeys(ManyToOneRel.ForeignTablePrimaryKey, relPrompt.ForeignTableItems))
							{
								return ManyToOneRel;
							}
						}
					}				
				}
			}		
			return null;
		}

		/// <summary>
		/// Gets a OneToMany relation that have keys that are inferred by the keys defined by the AttributeKeys parameter 
		/// </summary>
		/// <param name="AttributeKeys"></param>		
		/// <param name="relPrompt"></param>     
		/// <param name="frameworkObject"></param>     
		/// <returns></returns>
		public static OneToMany GetOneToManyThatHaveKeys(ArrayList AttributeKeys, ManyToOne relPrompt, FrameworkObject frameworkObject)
		{
			//frameworkObject is the framework for the dataset
			int index = AttributeKeys.Count;
			// transform AttributeKeys into keys of the driving adapter
			ArrayList drivingKeys = new ArrayList();
			// Each key must have an attribute relation in relPrompt with that name, because the
			// result is dereferenced.
			foreach (AttributeItem att in AttributeKeys)
			{
				drivingKeys.Add(relPrompt.FindAttributeRelationByName(att.Name).AttributeItemInRelationBC);
			}
			// try if the OneToMany relations contain exaclt the same AttributeItems keys of the driving adapter
			for (; index > 0; index--)
			{
				foreach (OneToMany OneToManyRel in frameworkObject.OneToManyCollection)
				{
					if (OneToManyRel.Keys.Count == index)
					{
						if (IncludeInKeys(OneToManyRel.Keys, drivingKeys))
						{
							return OneToManyRel;
						}
					}					
				}
			}
			return null;
		}

		/// <summary>
		/// Create a OneToMany that have keys defined by the AttributeKeys parameter 
		/// </summary>
		/// <param name="AttributeKeys"></param>		
		/// <param name="frameworkObject"></param>     
		/// <returns></returns>
		public static OneToMany CreateOneToManyThatHaveKeys(ArrayList AttributeKeys, FrameworkObject frameworkObject)
		{
			// The new relation is only returned. Nothing here adds it to the OneToManyCollection
			// of frameworkObject.
			OneToMany newOneToMany = new OneToMany(frameworkObject.ObjectName, frameworkObject.ObjectDescription, frameworkObject.DataSetName, frameworkObject.DataAdapterName);
			newOneToMany.BusinessComponentObject = frameworkObject;
			foreach (AttributeItem att in AttributeKeys)
			{
				newOneToMany.Keys.Add(att);
			}
			return newOneToMany;
		}

		/// <summary>
		/// See if the AttributeKeys array is strictly include in the ForeignKeys array
		/// </summary>
		/// <param name="AttributeKeys"></param>		
		/// <param name="ForeignKeys"></param>     
		/// <returns></returns>
		private static bool IncludeInKeysStrict(ArrayList AttributeKeys, ArrayList ForeignKeys)
		{
			// Equal counts return false, so a set never counts as strictly included in itself.
			if (AttributeKeys.Count >= ForeignKeys.Count)
				return false;
			return IncludeInKeys(AttributeKeys, ForeignKeys);
		}

		/// <summary>
		/// See if the AttributeKeys array is include in a ForeignKeys or ForeignTableItems strictly
		/// </summary>
		/// <param name="AttributeKeys"></param>		
		/// <param name="ForeignKeys"></param>     
		/// <param name="ForeignTableItems"></param>     
		/// <returns></returns>
		private static bool IncludeInKeysOrItemsStrict(ArrayList AttributeKeys, ArrayList ForeignKeys, ArrayList ForeignTableItems)
		{
			// When the prompt has at least as many keys as the candidate, only the table items are
			// checked.
			if (AttributeKeys.Count >= ForeignKeys.Count)
				return IncludeInKeys(AttributeKeys, ForeignTableItems);
			return IncludeInKeys(AttributeKeys, ForeignKeys) || IncludeInKeys(AttributeKeys, ForeignTableItems);
		}

		/// <summary>
		/// See if the AttributeKeys array is include in a ForeignKeys
		/// </summary>
		/// <param name="AttributeKeys"></param>		
		/// <param name="ForeignKeys"></param>     
		/// <returns></returns>
		private static bool IncludeInKeys(ArrayList AttributeKeys, ArrayList ForeignKeys)
		{
			// An empty AttributeKeys list is always included. Matching is by name only, so
			// duplicates in AttributeKeys are satisfied by a single entry.
			foreach (AttributeItem compareKeysAtt in AttributeKeys)
			{
				bool found = false;
				foreach (AttributeItem att in ForeignKeys)
				{
					if (compareKeysAtt.Name == att.Name)
					{
						found = true;
						break;
					}
				}
				if (!found)
					return false;
			}
			return true;
		}

		/// <summary>
		/// See if the AttributeKeys array is include in a ForeignKeys or ForeignTableItems
		/// </summary>
		/// <param name="AttributeKeys"></param>		
		/// <param name="ForeignKeys"></param>     
		/// <param name="ForeignTableItems"></param>     
		/// <returns></returns>
		private static bool IncludeInKeysOrItems(ArrayList AttributeKeys, ArrayList ForeignKeys, ArrayList ForeignTableItems)
		{
			// Each key may be found in either list. The second loop runs even after the first has
			// already found the key.
			foreach (AttributeItem compareKeysAtt in AttributeKeys)
			{
				bool found = false;
				foreach (AttributeItem att in ForeignKeys)
				{
					if (compareKeysAtt.Name == att.Name)
					{
						found = true;
						break;
					}
				}
				foreach (AttributeItem att in ForeignTableItems)
				{
					if (compareKeysAtt.Name == att.Name)
					{
						found = true;
						break;
					}
				}
				if (!found)
					return false;
			}
			return true;
		}
	}
}
