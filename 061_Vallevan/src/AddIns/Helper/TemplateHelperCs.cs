/*
 * Builds fragments of C# source text for generated forms and data code. Each static method returns
 * a string that is placed into generated code, where it reads a value from a web, Windows Forms or
 * smart device control, a query string, a string variable or a data row and converts it to the
 * attribute's .NET type, or else supplies default value text. The choices depend on the
 * AttributeItem's data type, its enumeration flag and its prompt status. GeneratorHelper maps the
 * VallevanType to a type name and supplies control name prefixes, and PromptHelper decides whether
 * a list control stands in for a plain input. The methods share no state and need no call order.
 */
using System;using System.Collections;using Vallevan.Metadata;using Vallevan.WinHelper;using System.Data;using System.Windows.Forms;using System.Resources;using System.Collections.Specialized;using System.Globalization;
namespace Vallevan.AddIns.Helper
{
	public class TemplateHelperCs
	{
		public TemplateHelperCs()
		{
		}


		/// <summary>
		/// Returns source text, not a value: numeric types give the quoted literal "0", padded with
		/// spaces so it can be concatenated into a larger expression; for Int the result is the
		/// text ` "0" `.
		/// </summary>
		public static string EmptyValueString( Vallevan.Metadata.VallevanType dataType   )
		{
			switch( dataType )
			{
				case Vallevan.Metadata.VallevanType.Int: 
					return " \"0\" ";
				case Vallevan.Metadata.VallevanType.SmallInt: 
					return " \"0\" ";
				case Vallevan.Metadata.VallevanType.DateTime: 
				{
					DateTimeFormatInfo dti = Application.CurrentCulture.DateTimeFormat;
					string full = dti.ShortDatePattern + " " + dti.ShortTimePattern;
					// The emitted expression formats the current time when the generated code
					// runs, using that thread's UI culture, not the generator's culture.
					return " System.DateTime.Now.ToString( System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortDatePattern + \" \" + System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortTimePattern  )";
				}
				case Vallevan.Metadata.VallevanType.Date: 
				{
					return " System.DateTime.Now.ToShortDateString() ";
				}
				case Vallevan.Metadata.VallevanType.Decimal: 
					return " \"0\" ";
				case Vallevan.Metadata.VallevanType.Money: 
					return " \"0\" ";
				case Vallevan.Metadata.VallevanType.TinyInt: 
					return " \"0\" ";
				case Vallevan.Metadata.VallevanType.Guid: 
					return " System.Guid.Empty.ToString() ";
				case Vallevan.Metadata.VallevanType.Bool: 
					return " \"false\" ";
				case Vallevan.Metadata.VallevanType.Time: 
				case Vallevan.Metadata.VallevanType.Text: 
				case Vallevan.Metadata.VallevanType.VarChar: 
				case Vallevan.Metadata.VallevanType.NVarChar: 
				// Time, the text types and any type not listed here fall through to an empty
				// string literal.
				default:	
					return " \"\" ";
			}
		}
	
		/// <summary>
		/// For Date and DateTime this returns an empty string literal instead of the current date;
		/// every other type gets the same text as EmptyValueString.
		/// </summary>
		public static string EmptyValueStringInfragistics( Vallevan.Metadata.VallevanType dataType   )
		{
			
			switch( dataType )
			{
				case Vallevan.Metadata.VallevanType.DateTime: 
				case Vallevan.Metadata.VallevanType.Date: 
					return " \"\" ";
				default:
					return EmptyValueString( dataType );
			}
		}
	
		/*
		 * GetControlValueWeb
		 * 
		 * */
		public static string GetControlValueWeb( Vallevan.Metadata.AttributeItem att ,  Vallevan.Metadata.FrameworkObject o )
		{

			// The control name is the prefix GeneratorHelper picks for this attribute and object,
			// followed by the attribute name; for example, prefix P and attribute Code give PCode.
			string controlName = GeneratorHelper.GetControlWebPrefix( att , o ) + att.Name;	

			// Enumerations are tested first, so they take priority over prompt and type checks: a
			// string-backed enumeration casts the selected value directly, and any other is parsed
			// through its underlying type before the cast.
			if ( att.IsEnumeration ){
				if (GeneratorHelper.GetDataType(att.DataType) == "System.String") {
					return " ( " + att.EnumerationType + ") " + controlName + ".SelectedItem.Value.ToString()";
				} else {
					return " ( " + att.EnumerationType + ") " + GeneratorHelper.GetDataType(att.DataType) + ".Parse( " + controlName + ".SelectedItem.Value.ToString())";
				}
			} 

			// The prompt relation found here is used only in the date branch below, which decides
			// whether a date control is read.
			Vallevan.Metadata.ManyToOne mto = Vallevan.WinHelper.PromptHelper.FindIfIsPrompt( att , o );
			
			// A low-cardinality prompt is rendered as a list, so the value comes from
			// SelectedItem.Value; Guids are constructed from that text and other non-string types
			// are parsed from it.
			if ( Vallevan.WinHelper.PromptHelper.IsLowCardinalityPrompt( att , o ) ) 
			{

				if (GeneratorHelper.GetDataType(att.DataType) == "System.String") {
					return controlName + ".SelectedItem.Value.ToString()";
				} else if ( att.DataType == VallevanType.Guid ) {
					return " new System.Guid( " + controlName + ".SelectedItem.Value.ToString() )";
				} else {
					return  GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + controlName + ".SelectedItem.Value.ToString() )";
				}
				
				
			} 
			else 
			{
				
				if ( att.DataType == VallevanType.Bool ) 
				{
					return controlName + ".Checked";
				} 
				else if ( att.DataType == VallevanType.DateTime || att.DataType == VallevanType.Date ) 

					if ( mto == null ) {
						// The preceding else-if has no braces and governs only this if, so a date
						// attribute that is a prompt falls through to the CurrentValue branches
						// below.
						return " ( DateTime ) " + controlName + ".SelectedDate";
					}
				
				

				// Reached by all other types and by prompt dates; for an Int attribute, if
				// GetDataType gives System.Int32, the text is
				// System.Int32.Parse(PCode.CurrentValue.ToString() ).
				if (GeneratorHelper.GetDataType(att.DataType) == "System.String") {
					return controlName + ".CurrentValue.ToString()";
				} else if ( att.DataType == VallevanType.Guid ) {
					return " new System.Guid( " + controlName + ".CurrentValue.ToString() )";
				} else {
					return GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + controlName + ".CurrentValue.ToString() )";
				}
			}
		}

		/*
		 * GetControlInfragisticsValueWeb
		 * 
		 * */
		public static string GetControlInfragisticsValueWeb( Vallevan.Metadata.AttributeItem att ,  Vallevan.Metadata.FrameworkObject o )
		{

			string controlName = GeneratorHelper.GetControlWebPrefix( att , o ) + att.Name;	

			// Here the prompt relation is looked up before the enumeration test, and it is used
			// only by the date branch.
			Vallevan.Metadata.ManyToOne mto = Vallevan.WinHelper.PromptHelper.FindIfIsPrompt( att , o );

			if ( att.IsEnumeration ){
				if (GeneratorHelper.GetDataType(att.DataType) == "System.String") {
					return " ( " + att.EnumerationType + ") " + controlName + ".SelectedItem.Value.ToString()";
				} else {
					return " ( " + att.EnumerationType + ") " + GeneratorHelper.GetDataType(att.DataType) + ".Parse( " + controlName + ".SelectedItem.Value.ToString())";
				}
			}
			// Foreign keys with a suggest provider are checked before low-cardinality prompts and
			// read DataValue; string values are trimmed, which the list branches do not do.
			if (att.IsForeignKeyWithProviderSuggest ) 
			{


				if (GeneratorHelper.GetDataType(att.DataType) == "System.String") {
					return controlName + ".DataValue.ToString().Trim()";
				} else if ( att.DataType == VallevanType.Guid ) {
					return " new System.Guid( " + controlName + ".DataValue.ToString() )";
				} else {
					return  GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + controlName + ".DataValue.ToString() )";
				}
				
				
			} 
			else if ( Vallevan.WinHelper.PromptHelper.IsLowCardinalityPrompt( att , o ) ) 
			{

				// Tree-view providers read DataValue in the same way as the suggest case; other
				// low-cardinality prompts read SelectedItem.Value.
				if ( att.IsForeignKeyWithProviderViewAsTree )
				{
					if (GeneratorHelper.GetDataType(att.DataType) == "System.String") {
						return controlName + ".DataValue.ToString().Trim()";
					} else if ( att.DataType == VallevanType.Guid ) {
						return " new System.Guid( " + controlName + ".DataValue.ToString() )";
					} else {
						return  GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + controlName + ".DataValue.ToString() )";
					}
				}
					
				else
				{
					if (GeneratorHelper.GetDataType(att.DataType) == "System.String") {
						return controlName + ".SelectedItem.Value.ToString()";
					} else if ( att.DataType == VallevanType.Guid ) {
						return " new System.Guid( " + controlName + ".SelectedItem.Value.ToString() )";
					} else {
						return  GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + controlName + ".SelectedItem.Value.ToString() )";
					}
				}
				
			} 
			else 
			{
				
				if ( att.DataType == VallevanType.Bool ) 
				{
					return controlName + ".Checked";
				} 
				else if ( att.DataType == VallevanType.DateTime || att.DataType == VallevanType.Date ) 
					if ( mto == null )
					{ 
						// Dates that are not prompts read the control's Value; prompt dates
						// continue to the checks below.
						return " ( DateTime ) " + controlName + ".Value";
					}
				

						
				// A non-empty WebInputMask custom property on a non-numeric attribute selects
				// masked-input handling: strings read Value, integer types parse RawText, and the
				// remaining types parse Value.
				if ( att.GetCustomPropertyNotNull( "Vallevan.WebInputMask" ).Length > 0 
					&& !att.IsNumeric )
				{
					if (GeneratorHelper.GetDataType(att.DataType) == "System.String") 
					{
						return controlName + ".Value.ToString()";
					} 
					else if ( att.IsInteger )
					{
						return GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + controlName + ".RawText.ToString() )";
					}
					else 
					{
						return GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + controlName + ".Value.ToString() )";
					}
				}
				else if ( TemplateHelper.IsInteger( att ) || TemplateHelper.IsNumeric( att ) )
				{
					return GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + controlName + ".Value.ToString() )";
				}
				else if (GeneratorHelper.GetDataType(att.DataType) == "System.String") 
				{
					// All remaining cases read CurrentValue, as in GetControlValueWeb.
					return controlName + ".CurrentValue.ToString()";
				} 
				else if ( att.DataType == VallevanType.Guid ) 
				{
					return " new System.Guid( " + controlName + ".CurrentValue.ToString() )";
				} 
				else 
				{
					return GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + controlName + ".CurrentValue.ToString() )";
				}
			}
		}

		/*
		 * GetControlValueWin
		 * 
		 * */
		public static string GetControlValueWin( Vallevan.Metadata.AttributeItem att ,  Vallevan.Metadata.FrameworkObject o )
		{

			// The Windows Forms variant reads SelectedValue from list controls and Text from other
			// inputs. Dates have no branch of their own, so they reach the Parse path on Text.
			string controlName = GeneratorHelper.GetControlWinPrefix( att , o ) + att.Name;	

			if ( att.IsEnumeration ){

				if (GeneratorHelper.GetDataType(att.DataType) == "System.String") {
					return " ( " + att.EnumerationType + ") " + controlName + ".SelectedValue.ToString()";
				} else {
					return " ( " + att.EnumerationType + ") " + GeneratorHelper.GetDataType(att.DataType) + ".Parse( " + controlName + ".SelectedValue.ToString())";
				}
			}

			// Low-cardinality prompts are checked only after enumerations, so an enumeration that
			// is also a prompt still gets the cast.
			if ( PromptHelper.IsLowCardinalityPrompt( att , o ) ) 
			{
				ManyToOne mto = PromptHelper.FindIfIsPrompt( att, o );
				
				if (GeneratorHelper.GetDataType(att.DataType) == "System.String") {
					return controlName + ".SelectedValue.ToString()";
				} else if ( att.DataType == VallevanType.Guid ) {
					return " new System.Guid( " + controlName + ".SelectedValue.ToString() )";
				} else {
					return  GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + controlName + ".SelectedValue.ToString() )";
				}
				
				
			} 
			else 
			{
				
				// Booleans return before the type tests, because a check box exposes Checked
				// rather than Text.
				if ( att.DataType == VallevanType.Bool ) 
				{
					return controlName + ".Checked";
				} 
				
				if (GeneratorHelper.GetDataType(att.DataType) == "System.String") {
					return controlName + ".Text";
				} else if ( att.DataType == VallevanType.Guid ) {
					return " new System.Guid( " + controlName + ".Text )";
				} else {
					return GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + controlName + ".Text )";
				}
			}
		}

		/*
		 * GetValueFromQueryString
		 * 
		 * */
		public static string GetValueFromQueryString( Vallevan.Metadata.AttributeItem att )
		{
			// The generated code calls GetQueryStringValue with the attribute name. The string
			// test comes before the enumeration test, so a string-backed enumeration yields the
			// raw string with no cast.
			string s = "";
			
			if ( TemplateHelper.GetDataType( att.DataType ) == "System.String" ) 
			{
				s = "GetQueryStringValue(\"" + att.Name + "\" )";
			}
			else if ( att.DataType == VallevanType.Guid )
			{
				// The Guid constructor is emitted here instead of Parse.
				s = "new " + TemplateHelper.GetDataType( att.DataType ) + "( GetQueryStringValue(\"" + att.Name + "\" ) )";
			}
			else if ( att.IsEnumeration )
			{
				s = " ("+ att.EnumerationType +") " + GeneratorHelper.GetDataType(att.DataType) + ".Parse( GetQueryStringValue(\"" + att.Name + "\") ) ";
			}
			else
			{
				s = GeneratorHelper.GetDataType(att.DataType) + ".Parse( GetQueryStringValue( \"" + att.Name + "\" ) )";
			}

			return s;
		}

		/*
		 * GetValueFromStringVariable
		 * 
		 * */
		public static string GetValueFromStringVariable( Vallevan.Metadata.AttributeItem att ,
														 string stringValueVariable )
		{
			// Uses the same branch order as GetValueFromQueryString, but wraps a caller-named
			// variable; for a Guid attribute and variable v it yields "new " plus the type name
			// plus "(v )".
			string s = "";
			
			if ( TemplateHelper.GetDataType( att.DataType ) == "System.String" ) 
			{
				s = stringValueVariable;
			}
			else if ( att.DataType == VallevanType.Guid ) 
			{
				s = "new " + TemplateHelper.GetDataType( att.DataType ) + "(" + stringValueVariable + " )";
			}
			else if ( att.IsEnumeration )
			{
				s = " ("+ att.EnumerationType +") " + GeneratorHelper.GetDataType(att.DataType) + ".Parse( " + stringValueVariable + ") ";
			}
			else
			{
				s = GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + stringValueVariable + " )";
			}

			return s;
		}

		
		/*
		 * GetValueFromPromptRow
		 * 
		 * */
		public static string GetValueFromPromptRow( Vallevan.Metadata.AttributeItem attPrompt , FrameworkObject o )
		{
			// The attribute is looked up by name on the object; if it is not found, the result
			// stays an empty string and no expression is emitted.
			string s = "";
			AttributeItem att = o.FindAttributeByName( attPrompt.Name );


			if ( att != null ) 
			{

				if ( att.IsEnumeration )
				{
					// The generated code expects a row variable named dr. Enumerations are cast
					// twice, first to the underlying type to unbox the cell and then to the
					// enumeration type.
					s = " ("+ att.EnumerationType +") ( " + GeneratorHelper.GetDataType(att.DataType) + ") dr[\"" + att.Name + "\"]";
				}
				else
				{
					s = " ("+ GeneratorHelper.GetDataType(att.DataType) + ") dr[\"" + att.Name + "\"]";
				}
				
			}
			

	
			return s;
		}


		/*
		 * GetValueFromRow
		 * 
		 * */
		public static string GetValueFromRow( string rowName , AttributeItem att )
		{
			// Same as GetValueFromPromptRow, except the row variable is named by the caller and no
			// lookup is done; row r and a string attribute Name give ` (System.String) r["Name"]`
			// when GetDataType gives System.String.
			string s = "";
			

			if ( att.IsEnumeration )
			{
				s = " ("+ att.EnumerationType +") ( " + GeneratorHelper.GetDataType(att.DataType) + ") " + rowName + "[\"" + att.Name + "\"]";
			}
			else
			{
				s = " ("+ GeneratorHelper.GetDataType(att.DataType) + ") " + rowName + "[\"" + att.Name + "\"]";
			}
			
	
			return s;
		}




		/// <summary>
		/// Differs from EmptyValueString in two cases: the DateTime pattern is fixed when the code
		/// is generated, and there is no Bool case, so Bool falls through to an empty string
		/// literal.
		/// </summary>
		public static string SmartDeviceEmptyValueString( Vallevan.Metadata.VallevanType dataType   )
		{
			switch( dataType )
			{
				case Vallevan.Metadata.VallevanType.Int: 
					return " \"0\" ";
				case Vallevan.Metadata.VallevanType.SmallInt: 
					return " \"0\" ";
				case Vallevan.Metadata.VallevanType.DateTime: 
				{
					// Application.CurrentCulture is read in the generator process, and the
					// resulting pattern is embedded as a quoted literal in the emitted ToString
					// call.
					DateTimeFormatInfo dti = Application.CurrentCulture.DateTimeFormat;
					string full = dti.ShortDatePattern + " " + dti.ShortTimePattern;
					return " System.DateTime.Now.ToString( \"" + full + "\" )";
				}
				case Vallevan.Metadata.VallevanType.Date: 
				{
					return " System.DateTime.Now.ToShortDateString() ";
				}
				case Vallevan.Metadata.VallevanType.Decimal: 
					return " \"0\" ";
				case Vallevan.Metadata.VallevanType.Money: 
					return " \"0\" ";
				case Vallevan.Metadata.VallevanType.TinyInt: 
					return " \"0\" ";
				case Vallevan.Metadata.VallevanType.Guid: 
					return " System.Guid.Empty.ToString() ";
				case Vallevan.Metadata.VallevanType.Time: 
				case Vallevan.Metadata.VallevanType.Text: 
				case Vallevan.Metadata.VallevanType.VarChar: 
				case Vallevan.Metadata.VallevanType.NVarChar: 
				default:	
					return " \"\" ";
			}
		}



		/*
		 * GetControlValueSmartDevice
		 * 
		 * */
		public static string GetControlValueSmartDevice( Vallevan.Metadata.AttributeItem att ,  Vallevan.Metadata.FrameworkObject o )
		{
			
			// Follows GetControlValueWin's logic, reading SelectedValue, Checked or Text, but
			// takes its control prefix from GetControlSmartDevicePrefix.
			string controlName = GeneratorHelper.GetControlSmartDevicePrefix( att , o ) + att.Name;	
			
			if ( att.IsEnumeration ){
				if (GeneratorHelper.GetDataType(att.DataType) == "System.String") {
					return " ( " + att.EnumerationType + ") " + controlName + ".SelectedValue.ToString()";
				} else {
					return " ( " + att.EnumerationType + ") " + GeneratorHelper.GetDataType(att.DataType) + ".Parse( " + controlName + ".SelectedValue.ToString())";
				}
			}

			// As in the Windows variant, enumerations are handled before this prompt test and so
			// keep their cast.
			if ( Vallevan.WinHelper.PromptHelper.IsLowCardinalityPrompt( att , o ) ) 
			{
				Vallevan.Metadata.ManyToOne mto = Vallevan.WinHelper.PromptHelper.FindIfIsPrompt( att , o );
				
				if (GeneratorHelper.GetDataType(att.DataType) == "System.String") {
					return controlName + ".SelectedValue.ToString()";
				} else if ( att.DataType == VallevanType.Guid ) {
					return " new System.Guid( " + controlName + ".SelectedValue.ToString() )";
				} else {
					return  GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + controlName + ".SelectedValue.ToString() )";
				}
				
				
			} 
			else 
			{
				
				if ( att.DataType == VallevanType.Bool ) 
				{
					return controlName + ".Checked";
				} 
				
				// Dates and numbers have no separate branch and are parsed from the Text property
				// through the type name from GetDataType.
				if (GeneratorHelper.GetDataType(att.DataType) == "System.String") {
					return controlName + ".Text";
				} else if ( att.DataType == VallevanType.Guid ) {
					return " new System.Guid( " + controlName + ".Text )";
				} else {
					return GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + controlName + ".Text )";
				}
			}
		}

		
	}
}
