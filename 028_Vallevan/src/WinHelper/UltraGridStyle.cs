/*
 * Applies visual styling and metadata-driven column setup to Infragistics UltraGrid controls.
 * SetUltraDataGridProperties sets grid-wide colours, fonts and edit modes. SetUltraDataGridStyle
 * walks a Level tree recursively and sends each level to SetBandAparence, which finds the grid
 * band for that level. For each attribute with a matching column, it picks a dropdown, a prompt
 * button or a plain formatted editor, then sets the caption, width, visibility and edit state.
 * Dropdowns get their entries from value lists that CreateValueList rebuilds on the grid's display
 * layout.
 */
using System;
using System.Data;
using System.Reflection;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Vallevan.Metadata;
using Vallevan.ActionLogger;
using Vallevan.Designer;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;
using Microsoft.Practices.EnterpriseLibrary.Security;
using Infragistics.Win.UltraWinMaskedEdit;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

namespace Vallevan.WinHelper
{
	public class UltraGridStyle
	{
		/// <summary>
		/// Set Ultra Grid Properties
		/// </summary>
		/// <param name="dataGrid1">
		/// Ultra Grid
		/// </param>
		/// <param name="dataGridLevel">
		/// Data Grid Level
		/// </param>
		public static void SetUltraDataGridProperties(UltraGrid dataGrid1, Level dataGridLevel, bool columnsNoEdit, bool columnsDisabled, bool AllowAdd)
		{
			// Each band gets lavender alternate rows and a bold white Tahoma 9pt header; the
			// per-column loop then paints every header midnight blue.
			foreach(UltraGridBand band in dataGrid1.DisplayLayout.Bands)
			{
				band.Override.RowAlternateAppearance.BackColor = Color.Lavender;
				band.Header.Appearance.FontData.SizeInPoints = 9f;
				band.Header.Appearance.FontData.Name = "Tahoma";
				band.Header.Appearance.FontData.Bold = DefaultableBoolean.True;
				band.Header.Appearance.ForeColor = Color.WhiteSmoke;
				
				band.Override.SelectedRowAppearance.BackColor = Color.CadetBlue;
				band.Override.SelectedRowAppearance.ForeColor = Color.WhiteSmoke;
				band.Override.HeaderAppearance.ForeColor = Color.WhiteSmoke;
                band.Override.HeaderAppearance.FontData.Bold = DefaultableBoolean.True;
                band.Override.RowAppearance.BorderColor = Color.DarkGray;

				foreach(UltraGridColumn col in band.Columns)
				{
                    col.Header.Appearance.BackColor = Color.MidnightBlue;
					col.Header.Appearance.ForeColor = Color.WhiteSmoke;
                    col.Header.Appearance.ThemedElementAlpha = Alpha.Transparent;

					// If both flags are true, the Disabled block runs second, so Disabled replaces
					// NoEdit on every column.
					if(columnsNoEdit)
					{
						col.CellActivation = Activation.NoEdit;
						col.CellAppearance.ForeColorDisabled = Color.MidnightBlue;
					}
				
					if(columnsDisabled)
					{
						col.CellActivation = Activation.Disabled;
						col.CellAppearance.ForeColorDisabled = Color.MidnightBlue;
					}
				}

				// When adding rows is allowed, alternate rows turn white, matching the plain white
				// rows set below.
				if(AllowAdd)
				{
					band.Override.RowAlternateAppearance.BackColor = Color.White;
				}
			}

			dataGrid1.DisplayLayout.Appearance.BackColor = Color.WhiteSmoke;

			dataGrid1.DisplayLayout.BorderStyle = UIElementBorderStyle.None;
			dataGrid1.DisplayLayout.CaptionAppearance.BackColor = Color.LightSteelBlue;
			dataGrid1.DisplayLayout.CaptionAppearance.ThemedElementAlpha = Alpha.Transparent;
			dataGrid1.DisplayLayout.CaptionAppearance.ForeColor = Color.MidnightBlue;
			dataGrid1.Font = new Font("Tahoma", 9f);
			dataGrid1.DisplayLayout.Appearance.ForeColor = Color.MidnightBlue;

			dataGrid1.DisplayLayout.Appearance.TextHAlign = HAlign.Left;
	
			// Adds a fixed add-row at the top of the grid and gives active, normal and template
			// rows matching enabled and disabled colours.
			if(AllowAdd)
			{

				dataGrid1.DisplayLayout.Override.AllowAddNew = AllowAddNew.FixedAddRowOnTop;
				dataGrid1.DisplayLayout.Override.TemplateAddRowAppearance.BackColor = Color.White;
				dataGrid1.DisplayLayout.Override.TemplateAddRowAppearance.BackColorDisabled = Color.WhiteSmoke;

				dataGrid1.DisplayLayout.Override.ActiveRowAppearance.BackColor = Color.Lavender;
				dataGrid1.DisplayLayout.Override.ActiveRowAppearance.BackColorDisabled = Color.WhiteSmoke;
				dataGrid1.DisplayLayout.Override.ActiveRowAppearance.ForeColorDisabled = Color.MidnightBlue;
				dataGrid1.DisplayLayout.Override.ActiveRowAppearance.ForeColor = Color.MidnightBlue;
				
				dataGrid1.DisplayLayout.Override.RowAppearance.BackColor = Color.White;
				dataGrid1.DisplayLayout.Override.RowAppearance.BackColorDisabled = Color.WhiteSmoke;
				dataGrid1.DisplayLayout.Override.RowAppearance.ForeColorDisabled = Color.MidnightBlue;
			}
           
		}

		/// <summary>
		/// Set Ultra Grid Cell styles
		/// </summary>
		/// <param name="dataGrid1">
		/// Ultra Grid
		/// </param>
		/// <param name="dataGridLevel">
		/// Metadata for a specific level
		/// </param>
		public static void SetUltraDataGridStyle(UltraGrid dataGrid1, FrameworkObject frameworkObject, Level dataGridLevel, bool addfirstLevelKeyColumn, bool useCombos, bool usePrompt, Level firstLevel, bool setColumnSize)
		{
			// Only the grid's own level gets the caller's addfirstLevelKeyColumn flag;
			// SetUltraStyleLevel passes false for every sub-level. firstLevel and dataGridLevel
			// travel down unchanged as the root and main level for the whole recursion.
			SetBandAparence(dataGrid1, frameworkObject, dataGridLevel, addfirstLevelKeyColumn, useCombos, usePrompt, firstLevel, dataGridLevel, setColumnSize);

			foreach (Level subLevel in dataGridLevel.LevelItems)
			{
				SetUltraStyleLevel(dataGrid1, frameworkObject, subLevel, useCombos, usePrompt, firstLevel, dataGridLevel ,setColumnSize);
			}
		}

		/// <summary>
		/// SetUltraStyleLevel
		/// </summary>                
		private static void SetUltraStyleLevel(UltraGrid dataGrid1, FrameworkObject frameworkObject, Level subLevel, bool useCombos, bool usePrompt, Level rootLevel, Level gridMainLevel, bool setColumnSize)
		{
			SetBandAparence(dataGrid1, frameworkObject, subLevel, false, useCombos, usePrompt, rootLevel, gridMainLevel, setColumnSize);

			foreach (Level level in subLevel.LevelItems)
			{
				// This is a depth-first walk, so every nested level, however deep, is styled
				// against the same root and main level.
				SetUltraStyleLevel(dataGrid1, frameworkObject, level, useCombos, usePrompt, rootLevel, gridMainLevel, setColumnSize);
			}
		}

		
		/// <summary>
		/// SetBandAparence
		/// </summary>
		private static void SetBandAparence(UltraGrid dataGrid1, FrameworkObject frameworkObject, Level dataGridLevel, bool addfirstLevelKeyColumn, bool useCombos, bool usePrompt, Level firstLevel, Level gridMainLevel, 
			bool setColumnSize)
		{
			bool hasParent = false;
			UltraGridBand band = null;
			string bandName;

			// A child level's band is named "Parent_Child", for example "Order_Line"; the grid's
			// main level and root levels use their plain name.
			if (dataGridLevel.ParentLevel != null && dataGridLevel.Name != gridMainLevel.Name)
			{
				bandName = dataGridLevel.ParentLevel.Name + "_" + dataGridLevel.Name;
				hasParent = true;
			}
			else
			{
				bandName = dataGridLevel.Name;
			}

			// Levels whose band is not present in the layout are skipped entirely, and so are
			// attributes without a matching column.
			if (dataGrid1.DisplayLayout.Bands.Exists(bandName))
			{
				band = dataGrid1.DisplayLayout.Bands[bandName];
				// length is shared by all attributes of the band. The prompt branch does not
				// assign it, so it keeps the last value set.
				int length = 0;

				foreach (AttributeItem att in dataGridLevel.AttributeItems)
				{
					if (band.Columns.Exists(att.Name))
					{
						 UltraGridColumn column= band.Columns[att.Name];
						 // Because && binds tighter than ||, enumerations always get a dropdown,
						 // even when useCombos is false; low-cardinality foreign keys get one only
						 // when useCombos is true.
						 if(useCombos && att.IsLowCardinalityForeignKey || att.IsEnumeration)
						{
							CreateUltraComboBoxColumn(dataGrid1, att, frameworkObject, column, ref length);
						}
						else
						{
							ManyToOne manyToOne = att.GetManyToOne();

							if( usePrompt && (manyToOne != null))
							{
							   CreateUltraPromptColumn( dataGrid1, att, frameworkObject,column,ref length);
							}
							else if(att.DataType != VallevanType.Boolean)
							{
								if (att.DataType == VallevanType.Date || att.DataType == VallevanType.DateTime)
								{
									if (att.AllowDBNull)
									{
										column.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Automatic;
									}

									if (att.DataType == VallevanType.DateTime)
									{
										column.Format = "G";
										
										System.Globalization.DateTimeFormatInfo dtfi = System.Windows.Forms.Application.CurrentCulture.DateTimeFormat;
										// The input mask comes from the current culture's short
										// date and long time patterns, lower-cased and converted
										// by GenericHelper, with the {LOC} prefix.
										column.MaskInput = "{LOC}" + GenericHelper.ConvertDateStringFormat(dtfi.ShortDatePattern.ToLower()) + " " + dtfi.LongTimePattern.ToLower();
									}
									else
									{
										column.Format = "d";
									}
								}
							}

							if(att.DataType == VallevanType.Decimal || att.DataType == VallevanType.Double || att.DataType == VallevanType.Float || att.DataType == VallevanType.Int16 || att.DataType == VallevanType.Int32)
							{
								column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;

								// Integer types and numbers with zero decimals keep the default
								// format; only a positive Decimals count gets an "F" format such
								// as "F2" and a numeric mask.
								if (att.Decimals > 0)
								{
									column.Format = "F" + att.Decimals.ToString();
									column.MaskInput = GenericHelper.GetNumericEditorDefaultMask(att.Length, att.Decimals);
									column.PromptChar = ' ';
								}
							}

							// Date adds 4 and DateTime adds 12 to the stored length, and the
							// caption length plus a margin sets the minimum. For example, a Date
							// of length 10 becomes 14. With a 10-character description and no key
							// column, this is max(14, 11) = 14.
							length = att.Length;

							if (att.DataType == VallevanType.Date) 
							{
								length += 4;
							}

							if (att.DataType == VallevanType.DateTime) 
							{
								length += 12;
							}

							if(addfirstLevelKeyColumn)
							{
								length = Math.Max(length, (att.Description.Length + 4) );
							}
							else
							{
								length = Math.Max(length, (att.Description.Length + 1) );
							}
						}

						column.Header.Caption = att.Description;
						
						if (att.IsReadOnly)
						{
							if (column.CellActivation != Activation.NoEdit)
							{
								column.CellActivation = Activation.Disabled;
							}
						}

						// The character count is capped at MaximumControlWidth and then converted
						// to pixels by multiplying by CharacterUltraGridLength.
						length = Math.Min(length, WinHelperConstant.MaximumControlWidth) ;
						length *= WinHelperConstant.CharacterUltraGridLength;

						// Widths are only set on bands without a parent, and only when the caller
						// asks for it.
						if (!hasParent)
						{
							if (setColumnSize)
								column.Width = length;
						}

						column.ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.OnCellActivate;
						bool VisualVisible = true;
						// When the first-level key is not being added, both the root level's keys
						// and any parent-level keys are hidden, because the band already belongs
						// to those parents.
						if (!addfirstLevelKeyColumn)
						{
							foreach (AttributeItem firstAtt in firstLevel.Keys)
							{ 
								if(firstAtt.Name == att.Name)
								{
									VisualVisible = false; 
								}
							}

							if (att.IsAnyParentLevelKey)
							{
								VisualVisible = false;
							}
						}

						// Authorization checks the attribute name with a "$Visible" or "$Enabled"
						// suffix. A denied "$Enabled" check disables the column but keeps an
						// existing NoEdit.
						if (att.EnableAuthorization)
						{ 
							if (!AuthorizationManager.Authorize(att.Name + "$Visible"))
							{
								VisualVisible = false;
							}
						}

						if (att.IsPassword)
						{
							VisualVisible = false;
						}

						// UltraGrid Enabled Authorization
						if (att.EnableAuthorization)
						{
							if (!AuthorizationManager.Authorize(att.Name + "$Enabled"))
							{
								if (column.CellActivation != Activation.NoEdit)
								{
									column.CellActivation = Activation.Disabled;
								}  
							}
						}
						
						// Hidden is only ever set to true here, so a column hidden earlier stays
						// hidden.
						if (!VisualVisible)
						{
							column.Hidden = true; 
						}

					}
				}

				band.Override.HeaderAppearance.BackColor = Color.WhiteSmoke;
				band.Override.HeaderAppearance.ForeColor = Color.MidnightBlue;
                band.Override.RowAppearance.BorderColor = Color.DarkGray;
			}
		}

		/// <summary>
		/// creates a valueList as column editor
		/// </summary>
		private static void CreateUltraComboBoxColumn(UltraGrid dataGrid1, AttributeItem att, FrameworkObject frameworkObject, UltraGridColumn col, ref int length)
		{
			if (att.IsEnumeration)
			{
				// Both types are looked up by name in the dataset's assembly, under the business
				// framework's dataset namespace, ignoring case. No exception is thrown, so a
				// missing type comes back as null. The second type adds the "MetaData" suffix.
				System.Type enumType = frameworkObject.GetDataSet().GetType().Assembly.GetType(frameworkObject.BusinessFramework.NamespaceDataSets + "." + att.EnumerationType, false, true);
				System.Type adminEnum = frameworkObject.GetDataSet().GetType().Assembly.GetType(frameworkObject.BusinessFramework.NamespaceDataSets + "." + att.EnumerationType + "MetaData", false, true);
				DataView dv = EnumHelper.GetEnum(enumType, att.ClrType, adminEnum);

				// The value list is named after the enumeration type, so every column using the
				// same enum shares one list. Values come from the "Id" column and display text
				// from the "Name" column.
				CreateValueList(dataGrid1, att.EnumerationType, dv, "Id", "Name");

				col.Style = ColumnStyle.DropDownValidate;
				col.ValueList = dataGrid1.DisplayLayout.ValueLists[att.EnumerationType];
				// Enumeration dropdowns are at least 10 characters wide, or the description length
				// plus 4 if that is larger.
				length = Math.Max(10, att.Description.Length + 4);
			}
			else
			{
				string Id;
				string Name;
				ManyToOne manyToOne = att.GetManyToOne();

				if(manyToOne != null)
				{
					FrameworkObject foDataSet = new FrameworkObject(frameworkObject.BusinessFramework, manyToOne.DataSet);

					// Only referenced datasets marked low cardinality become dropdowns. Otherwise
					// the column and length are left unchanged.
					if(foDataSet.Metadata.LowCardinality)
					{
						// The referenced dataset's description attribute supplies the display text
						// when it exists. Otherwise the relation key column is shown.
						AttributeItem descriptionAttribute = foDataSet.Metadata.DescriptionItem;

						if(descriptionAttribute != null)
						{
							Name = descriptionAttribute.Name;
							length = Math.Max(descriptionAttribute.Length, (descriptionAttribute.Description.Length + 4));
						}
						else
						{
							Name = att.NameInManyToOneRelationBC;
							length = Math.Max(att.Length, (att.Description.Length + 4));
						}
												
						DataSet sourceDataSet = foDataSet.GetDataSet();
						IDataAdapter dataAdapter = foDataSet.GetDataAdapter();

						// Each call fills the referenced dataset through its adapter and lists the
						// rows of its root level table.
						dataAdapter.Fill(sourceDataSet);
						DataView vista = new DataView(sourceDataSet.Tables[foDataSet.Metadata.RootLevel.Name]); 
						Id = att.NameInManyToOneRelationBC;

						CreateValueList(dataGrid1, manyToOne.Name, vista, Id, Name);

						col.Style = ColumnStyle.DropDownValidate;
						col.ValueList = dataGrid1.DisplayLayout.ValueLists[manyToOne.Name];
						// The column Tag and the value list both carry the relation name, linking
						// the column to its lookup.
						col.Tag = manyToOne.Name;
					}
				}
			}
		}

		private static void CreateUltraPromptColumn(UltraGrid dataGrid1, AttributeItem att, FrameworkObject frameworkObject, UltraGridColumn col, ref int length)
		{
			// The caller only reaches this method when manyToOne is non-null. The column becomes
			// an edit button tagged with the relation name, and length is not changed.
			ManyToOne manyToOne = att.GetManyToOne();
			
			col.Style = ColumnStyle.EditButton;
			col.ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.OnCellActivate;
			col.Tag = manyToOne.Name;
		}

		private static void CreateValueList(UltraGrid dataGrid1, string valueListName, DataView enumList, string Id, string Name)
		{
			ValueList valueList = null;

			// An existing list is removed and added again, and an absent one is added. Either way
			// the list starts empty, so repeated styling does not duplicate items.
			if (dataGrid1.DisplayLayout.ValueLists.Exists(valueListName))
			{
				dataGrid1.DisplayLayout.ValueLists.Remove(valueListName);
				valueList = dataGrid1.DisplayLayout.ValueLists.Add(valueListName);
			}

			if (!dataGrid1.DisplayLayout.ValueLists.Exists(valueListName))
			{
				valueList = dataGrid1.DisplayLayout.ValueLists.Add(valueListName);
			}

			if (valueList != null)
			{
				// Each row gives one item: its Id column becomes the stored value and its Name
				// column, as a string, becomes the display text.
				foreach (DataRowView drv in enumList)
				{
					DataRow dataRow = drv.Row;
					ValueListItem item11 = new ValueListItem();
					item11.DataValue = dataRow[Id];
					item11.DisplayText = dataRow[Name].ToString();
					valueList.ValueListItems.Add(item11);
				}
				// The source DataView is kept in the list's Tag so the rows behind the items can
				// still be reached.
				valueList.Tag = enumList;
			}
		}
    }
}
