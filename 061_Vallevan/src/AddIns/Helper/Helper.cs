/*
 * Builds fragments of Visual Basic source text from attribute metadata, returning each as a string
 * for a code generator to splice into the code it writes; nothing here runs those expressions. The
 * fragments are typed-value reads from web, Windows or smart-device controls, a query string, a
 * string variable or a data row, plus "empty" default literals per data type and VB parameter
 * lists. The control readers share one decision order: enumerations are cast with CType first,
 * then prompt-style controls read their selected item, booleans read Checked, and other types fall
 * back to a text or current-value property. In that fallback, Guids are wrapped in New System.Guid
 * and non-string types go through Parse on the type name that GetDataType returns. XmlHelper
 * separately escapes text for XML.
 */
namespace Vallevan.AddIns.Helper
{
public class TemplateHelperVb
{
public TemplateHelperVb()
{
}
/// <summary>
/// Returns a VB expression, padded with spaces, that yields the text of an empty field for the
/// given type. The five numeric kinds give the literal "0", Date gives today's short date, Guid
/// gives the empty Guid's text and Boolean gives "false". Every other type, including String, gives
/// "".
/// </summary>
public static string EmptyValueString(Vallevan.Metadata.VallevanType dataType)
{
switch (dataType)
{
case (Vallevan.Metadata.VallevanType.Integer):
case (Vallevan.Metadata.VallevanType.Int16):
case (Vallevan.Metadata.VallevanType.Currency):
case (Vallevan.Metadata.VallevanType.Decimal):
case (Vallevan.Metadata.VallevanType.Double):
// The quotes are part of the returned text, so the generated code receives the VB string literal
// "0" rather than the number.
return  " \"0\" ";
case (Vallevan.Metadata.VallevanType.DateTime):
// The format is assembled when the generated code runs, from that thread's UI culture. Compare
// SmartDeviceEmptyValueString, which fixes the pattern at generation time.
return " System.DateTime.Now.ToString( System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortDatePattern + \" \" + System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortTimePattern  )";
case (Vallevan.Metadata.VallevanType.Date):
return  " System.DateTime.Now.ToShortDateString() ";
case (Vallevan.Metadata.VallevanType.Guid):
return  " System.Guid.Empty.ToString() ";
case (Vallevan.Metadata.VallevanType.Boolean):
return  " \"false\" ";
default:
return  " \"\" ";
}

}
/// <summary>
/// Same as EmptyValueString except that Date and DateTime give an empty string literal instead of
/// the current date; every other type is delegated.
/// </summary>
public static string EmptyValueStringInfragistics(Vallevan.Metadata.VallevanType dataType)
{
switch (dataType)
{
case (Vallevan.Metadata.VallevanType.DateTime):
return " \"\" ";
case (Vallevan.Metadata.VallevanType.Date):
return " \"\" ";
default:
return EmptyValueString(dataType);
}

}
/// <summary>
/// The order of the checks decides which control property is read. For example, if
/// GetControlWebPrefix returned "txt" for a Decimal attribute "Amount" and GetDataType gave
/// "System.Decimal", no earlier branch matches and the result is
/// "System.Decimal.Parse(txtAmount.CurrentValue.ToString() )".
/// </summary>
public static string GetControlValueWeb(Vallevan.Metadata.AttributeItem att, Vallevan.Metadata.FrameworkObject o)
{
string attName;
Vallevan.Metadata.ManyToOne foundPrompt;
attName = GeneratorHelper.GetControlWebPrefix(att, o) + att.Name;
if (att.IsEnumeration)
{
if (GeneratorHelper.GetDataType(att.DataType) == "System.String")
{
// A string-typed enumeration casts the selected text straight to the enum type; other enumerations
// parse the text as their underlying type first and cast the number.
return " CType( " + attName + ".SelectedItem.Value.ToString() , " + att.EnumerationType + " ) ";
}
else
{
return " CType( " + GeneratorHelper.GetDataType(att.DataType) + ".Parse( " + attName + ".SelectedItem.Value.ToString() ) , " + att.EnumerationType + " ) ";
}

}
// foundPrompt is only read in the date branch below.
foundPrompt = Vallevan.WinHelper.PromptHelper.FindIfIsPrompt(att, o);
if (Vallevan.WinHelper.PromptHelper.IsLowCardinalityPrompt(att, o))
{
if (GeneratorHelper.GetDataType(att.DataType) == "System.String")
{
return attName + ".SelectedItem.Value.ToString()";
}
else if ((att.DataType == Vallevan.Metadata.VallevanType.Guid))
{
return " New System.Guid( " + attName + ".SelectedItem.Value.ToString() )";
}
else
{
return GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + attName + ".SelectedItem.Value.ToString() )";
}

}
else if ((att.DataType == Vallevan.Metadata.VallevanType.Boolean))
{
return attName + ".Checked";
}
else if (((att.DataType == Vallevan.Metadata.VallevanType.Date) 
            || (att.DataType == Vallevan.Metadata.VallevanType.DateTime)))
{
// A Date or DateTime attribute that has a prompt skips SelectedDate and falls through to the
// CurrentValue reading at the end.
if ((foundPrompt == null))
{
return " CType( " + attName + ".SelectedDate , DateTime ) ";
}

}
if (GeneratorHelper.GetDataType(att.DataType) == "System.String")
{
return attName + ".CurrentValue.ToString()";
}
else if ((att.DataType == Vallevan.Metadata.VallevanType.Guid))
{
return " New System.Guid( " + attName + ".CurrentValue.ToString() )";
}
else
{
return GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + attName + ".CurrentValue.ToString() )";
}

}
/// <summary>
/// Infragistics variant of GetControlValueWeb with extra branches: suggest and tree foreign keys
/// read DataValue, date controls read Value, masked inputs and numeric attributes read Value or
/// RawText, and only what remains reads CurrentValue.
/// </summary>
public static string GetControlInfragisticsValueWeb(Vallevan.Metadata.AttributeItem att, Vallevan.Metadata.FrameworkObject o)
{
string attName;
Vallevan.Metadata.ManyToOne foundPrompt;
attName = GeneratorHelper.GetControlWebPrefix(att, o) + att.Name;
if (att.IsEnumeration)
{
if (GeneratorHelper.GetDataType(att.DataType) == "System.String")
{
return " CType( " + attName + ".SelectedItem.Value.ToString() , " + att.EnumerationType + " ) ";
}
else
{
return " CType( " + GeneratorHelper.GetDataType(att.DataType) + ".Parse( " + attName + ".SelectedItem.Value.ToString() ) , " + att.EnumerationType + " ) ";
}

}
foundPrompt = Vallevan.WinHelper.PromptHelper.FindIfIsPrompt(att, o);
// This is tested before the low-cardinality prompt, so an attribute that is both reads DataValue
// instead of SelectedItem.
if (att.IsForeignKeyWithProviderSuggest)
{
if (GeneratorHelper.GetDataType(att.DataType) == "System.String")
{
// Only the string case trims the value, so surrounding blanks from the control never reach the
// generated string.
return attName + ".DataValue.ToString().Trim()";
}
else if ((att.DataType == Vallevan.Metadata.VallevanType.Guid))
{
return " New System.Guid( " + attName + ".DataValue.ToString() )";
}
else
{
return GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + attName + ".DataValue.ToString() )";
}

}
else if (Vallevan.WinHelper.PromptHelper.IsLowCardinalityPrompt(att, o))
{
// Tree-style low-cardinality prompts read DataValue like the suggest branch; other low-cardinality
// prompts read SelectedItem.Value.
if (att.IsForeignKeyWithProviderViewAsTree)
{
if (GeneratorHelper.GetDataType(att.DataType) == "System.String")
{
return attName + ".DataValue.ToString().Trim()";
}
else if ((att.DataType == Vallevan.Metadata.VallevanType.Guid))
{
return " New System.Guid( " + attName + ".DataValue.ToString() )";
}
else
{
return GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + attName + ".DataValue.ToString() )";
}

}
if (GeneratorHelper.GetDataType(att.DataType) == "System.String")
{
return attName + ".SelectedItem.Value.ToString()";
}
else if ((att.DataType == Vallevan.Metadata.VallevanType.Guid))
{
return " New System.Guid( " + attName + ".SelectedItem.Value.ToString() )";
}
else
{
return GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + attName + ".SelectedItem.Value.ToString() )";
}

}
else if ((att.DataType == Vallevan.Metadata.VallevanType.Boolean))
{
return attName + ".Checked";
}
else if (((att.DataType == Vallevan.Metadata.VallevanType.Date) 
            || (att.DataType == Vallevan.Metadata.VallevanType.DateTime)))
{
if ((foundPrompt == null))
{
// As in the plain web reader, a date attribute with a prompt falls through to the later branches.
return " CType( " + attName + ".Value , DateTime ) ";
}

}
// This branch needs a non-empty "Vallevan.WebInputMask" custom property and a non-numeric
// attribute. Inside it, integer attributes parse RawText, while string and other types use Value.
if (((att.GetCustomPropertyNotNull("Vallevan.WebInputMask").Length > 0) 
            && (att.IsNumeric == false)))
{
if (GeneratorHelper.GetDataType(att.DataType) == "System.String")
{
return attName + ".Value.ToString()";
}
else if (att.IsInteger)
{
return GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + attName + ".RawText.ToString() )";
}
else
{
return GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + attName + ".Value.ToString() )";
}

}
else if ((TemplateHelper.IsInteger(att) 
            || TemplateHelper.IsNumeric(att)))
{
// Numeric and integer attributes without a mask parse Value, so only the remaining types reach
// CurrentValue below.
return GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + attName + ".Value.ToString() )";
}
if (GeneratorHelper.GetDataType(att.DataType) == "System.String")
{
return attName + ".CurrentValue.ToString()";
}
else if ((att.DataType == Vallevan.Metadata.VallevanType.Guid))
{
return " New System.Guid( " + attName + ".CurrentValue.ToString() )";
}
else
{
return GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + attName + ".CurrentValue.ToString() )";
}

}
/// <summary>
/// Windows Forms variant: it reads SelectedValue for enumerations and low-cardinality prompts,
/// Checked for booleans and Text for everything else. Dates get no special branch.
/// </summary>
public static string GetControlValueWin(Vallevan.Metadata.AttributeItem att, Vallevan.Metadata.FrameworkObject o)
{
string attName;
attName = GeneratorHelper.GetControlWinPrefix(att, o) + att.Name;
if (att.IsEnumeration)
{
if (GeneratorHelper.GetDataType(att.DataType) == "System.String")
{
return " CType( " + attName + ".SelectedValue.ToString() , " + att.EnumerationType + ") ";
}
else
{
return " CType( " + GeneratorHelper.GetDataType(att.DataType) + ".Parse( " + attName + ".SelectedValue.ToString() ) , " + att.EnumerationType + " )";
}

}
else if (Vallevan.WinHelper.PromptHelper.IsLowCardinalityPrompt(att, o))
{
Vallevan.WinHelper.PromptHelper.FindIfIsPrompt(att, o);
if (GeneratorHelper.GetDataType(att.DataType) == "System.String")
{
return attName + ".SelectedValue.ToString()";
}
else if ((att.DataType == Vallevan.Metadata.VallevanType.Guid))
{
return " New System.Guid( " + attName + ".SelectedValue.ToString() )";
}
else
{
return GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + attName + ".SelectedValue.ToString() )";
}

}
else if ((att.DataType == Vallevan.Metadata.VallevanType.Boolean))
{
return attName + ".Checked";
}
if (GeneratorHelper.GetDataType(att.DataType) == "System.String")
{
return attName + ".Text";
}
else if ((att.DataType == Vallevan.Metadata.VallevanType.Guid))
{
return " New System.Guid( " + attName + ".Text )";
}
else
{
return GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + attName + ".Text )";
}

}
/// <summary>
/// Produces an expression that calls GetQueryStringValue with the attribute name, so that method
/// must be reachable where the fragment is inserted. The string and Guid checks come before the
/// enumeration check. A string-typed enumeration therefore returns the raw query value without
/// CType. Example: a Guid attribute "Id" gives "New " plus the type name plus "(
/// GetQueryStringValue(\"Id\" ) )".
/// </summary>
public static string GetValueFromQueryString(Vallevan.Metadata.AttributeItem att)
{
string getValueFromQueryString;
getValueFromQueryString = "";
if (TemplateHelper.GetDataType(att.DataType) == "System.String")
{
getValueFromQueryString = ("GetQueryStringValue(\"" 
            + (att.Name + "\" )"));
}
else if ((att.DataType == Vallevan.Metadata.VallevanType.Guid))
{
getValueFromQueryString = ("New " 
            + (TemplateHelper.GetDataType(att.DataType) 
            + ("( GetQueryStringValue(\"" 
            + (att.Name + "\" ) )"))));
}
else if (att.IsEnumeration)
{
getValueFromQueryString = (" CType( " 
            + (GeneratorHelper.GetDataType(att.DataType) 
            + (".Parse( GetQueryStringValue(\"" 
            + (att.Name + ("\") ) ," 
            + (att.EnumerationType + " ) "))))));
}
else
{
getValueFromQueryString = (GeneratorHelper.GetDataType(att.DataType) 
            + (".Parse( GetQueryStringValue( \"" 
            + (att.Name + ("\" ) )" + ""))));
}
return getValueFromQueryString;
}
/// <summary>
/// Same branching as GetValueFromQueryString, but converts the VB variable whose name is passed in.
/// For a string attribute, the variable name is returned unchanged.
/// </summary>
public static string GetValueFromStringVariable(Vallevan.Metadata.AttributeItem att, string stringValueVariable)
{
string getValueFromStringVariable;
getValueFromStringVariable = "";
if (TemplateHelper.GetDataType(att.DataType) == "System.String")
{
getValueFromStringVariable = stringValueVariable;
}
else if ((att.DataType == Vallevan.Metadata.VallevanType.Guid))
{
getValueFromStringVariable = ("New " 
            + (TemplateHelper.GetDataType(att.DataType) 
            + ("(" 
            + (stringValueVariable + ")"))));
}
else if (att.IsEnumeration)
{
getValueFromStringVariable = (" CType( " 
            + (GeneratorHelper.GetDataType(att.DataType) 
            + (".Parse(" 
            + (stringValueVariable + (") ," 
            + (att.EnumerationType + " ) "))))));
}
else
{
getValueFromStringVariable = (GeneratorHelper.GetDataType(att.DataType) + (".Parse(" + (stringValueVariable + ")")));
}
return getValueFromStringVariable;
}
/// <summary>
/// Looks up the attribute of the same name on o and converts the column of that name from a row
/// variable named dr. The generated code must have dr in scope. The result is an empty string when
/// o has no such attribute.
/// </summary>
public static string GetValueFromPromptRow(Vallevan.Metadata.AttributeItem attPrompt, Vallevan.Metadata.FrameworkObject o)
{
Vallevan.Metadata.AttributeItem origAttrib;
string attName;
attName = "";
origAttrib = o.FindAttributeByName(attPrompt.Name);
if ((origAttrib != null))
{
if (origAttrib.IsEnumeration)
{
// Enumerations need two casts: first to the underlying type, then to the enumeration type.
return " CType( CType( dr(\"" 
                    + (origAttrib.Name + ("\") , " 
                    + (GeneratorHelper.GetDataType(origAttrib.DataType) + (" ) , " 
                    + (origAttrib.EnumerationType + " ) ")))));
}
else
{
return (" CType( dr(\"" 
                    + (origAttrib.Name + ("\") , " 
                    + (GeneratorHelper.GetDataType(origAttrib.DataType) + " ) "))));
}

}
return attName;
}
/// <summary>
/// Like GetValueFromPromptRow, but the caller names the row variable and no lookup is done.
/// Example: rowName "row" and attribute "Qty" give " CType( row(\"Qty\") , " plus the type name
/// plus " ) ".
/// </summary>
public static string GetValueFromRow(string rowName, Vallevan.Metadata.AttributeItem att)
{
if (att.IsEnumeration)
{
return (" CType( CType( " 
                    + (rowName + ("(\"" 
                    + (att.Name + ("\") , " 
                    + (GeneratorHelper.GetDataType(att.DataType) + (") , " 
                    + (att.EnumerationType + " ) " 
                    + ""))))))));
}
else
{
return (" CType( " 
                    + (rowName + ("(\"" 
                    + (att.Name + ("\") , " 
                    + (GeneratorHelper.GetDataType(att.DataType) + (" ) " 
                    + "")))))));
}

}
/// <summary>
/// Smart-device counterpart of EmptyValueString with no Boolean case, so Boolean falls to "".
/// </summary>
public static string SmartDeviceEmptyValueString(Vallevan.Metadata.VallevanType dataType)
{
System.Globalization.DateTimeFormatInfo info;
string dateTimePattern;
switch (dataType)
{
case (Vallevan.Metadata.VallevanType.Integer):
case (Vallevan.Metadata.VallevanType.Int16):
case (Vallevan.Metadata.VallevanType.Currency):
case (Vallevan.Metadata.VallevanType.Decimal):
case (Vallevan.Metadata.VallevanType.Double):
return  " \"0\" ";
case (Vallevan.Metadata.VallevanType.DateTime):
// The pattern is read here, at generation time, from the Windows Forms application culture and
// embedded as a literal. With "dd/MM/yyyy" and "HH:mm" the output is "
// System.DateTime.Now.ToString( \"dd/MM/yyyy HH:mm\" )".
info = System.Windows.Forms.Application.CurrentCulture.DateTimeFormat;
dateTimePattern = (info.ShortDatePattern + (" " + info.ShortTimePattern));
return " System.DateTime.Now.ToString( \"" 
                + (dateTimePattern + "\" )");
case (Vallevan.Metadata.VallevanType.Date):
return  " System.DateTime.Now.ToShortDateString() ";
case (Vallevan.Metadata.VallevanType.Guid):
return  " System.Guid.Empty.ToString() ";
default:
return  " \"\" ";
}

}
/// <summary>
/// Same logic and output shape as GetControlValueWin, except the control name uses the smart-device
/// prefix.
/// </summary>
public static string GetControlValueSmartDevice(Vallevan.Metadata.AttributeItem att, Vallevan.Metadata.FrameworkObject o)
{
string attName;
attName = GeneratorHelper.GetControlSmartDevicePrefix(att, o) + att.Name;
if (att.IsEnumeration)
{
if (GeneratorHelper.GetDataType(att.DataType) == "System.String")
{
return " CType( " + attName + ".SelectedValue.ToString() , " + att.EnumerationType + ") ";
}
else
{
return " CType( " + GeneratorHelper.GetDataType(att.DataType) + ".Parse( " + attName + ".SelectedValue.ToString()) , " + att.EnumerationType + ") ";
}

}
else if (Vallevan.WinHelper.PromptHelper.IsLowCardinalityPrompt(att, o))
{
Vallevan.WinHelper.PromptHelper.FindIfIsPrompt(att, o);
if (GeneratorHelper.GetDataType(att.DataType) == "System.String")
{
return attName + ".SelectedValue.ToString()";
}
else if ((att.DataType == Vallevan.Metadata.VallevanType.Guid))
{
return " New System.Guid( " + attName + ".SelectedValue.ToString() )";
}
else
{
return GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + attName + ".SelectedValue.ToString() )";
}

}
else if ((att.DataType == Vallevan.Metadata.VallevanType.Boolean))
{
return attName + ".Checked";
}
if (GeneratorHelper.GetDataType(att.DataType) == "System.String")
{
return attName + ".Text";
}
else if ((att.DataType == Vallevan.Metadata.VallevanType.Guid))
{
return " New System.Guid( " + attName + ".Text )";
}
else
{
return GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + attName + ".Text )";
}

}
}
/// <summary>
/// Renders parameter metadata as a VB parameter list of "Name As Type" entries separated by ", ".
/// Array brackets "[]" in type names become VB's "()".
/// </summary>
public class VBasicParameters
{
public static string GetParameters(Vallevan.Metadata.SerializedInfo.ParameterInfoString[] parms)
{
System.Text.StringBuilder mc;
mc = new System.Text.StringBuilder();
foreach (Vallevan.Metadata.SerializedInfo.ParameterInfoString p in parms)
{
// The separator is added only once something has been written, so the list has no leading comma.
// For example, "ids" of "System.Int32[]" and "name" of "System.String" give "ids As
// System.Int32(), name As System.String". An empty array gives "".
if (mc.Length > 0)
{
mc.Append(", ");
}
mc.Append(p.Name).Append(" As ").Append(p.ParameterType.Replace("[]", "()"));
}
return mc.ToString();
}
public static string GetParametersWithNoEnums(Vallevan.Metadata.SerializedInfo.ParameterInfoString[] parms)
{
System.Text.StringBuilder mc;
mc = new System.Text.StringBuilder();
foreach (Vallevan.Metadata.SerializedInfo.ParameterInfoString p in parms)
{
if (mc.Length > 0)
{
mc.Append(", ");
}
// Enum parameters are declared as integers with "int" prefixed to the name: "color" becomes
// "intcolor As System.Int32".
if (p.IsEnum)
{
mc.Append("int").Append(p.Name).Append(" As System.Int32");
}
else
{
mc.Append(p.Name).Append(" As ").Append(p.ParameterType.Replace("[]", "()"));
}
}
return mc.ToString();
}
public static string GetAllButFirstParameters(Vallevan.Metadata.SerializedInfo.ParameterInfoString[] parms)
{
System.Text.StringBuilder mc;
int i;
mc = new System.Text.StringBuilder();
// Starting at index 1 skips the first parameter, so arrays with zero or one element give "".
for (i = 1; i < parms.Length; i++)
{
if (mc.Length > 0)
{
mc.Append(", ");
}
mc.Append(parms[i].Name).Append(" As ").Append(parms[i].ParameterType.Replace("[]", "()"));
}
return mc.ToString();
}
public static string GetAllButFirstParametersWithEnums(Vallevan.Metadata.SerializedInfo.ParameterInfoString[] parms)
{
System.Text.StringBuilder mc;
int i;
mc = new System.Text.StringBuilder();
for (i = 1; i < parms.Length; i++)
{
if (mc.Length > 0)
{
mc.Append(", ");
}
// Same enum-to-integer rewriting as GetParametersWithNoEnums, applied only from the second
// parameter on.
if (parms[i].IsEnum)
{
mc.Append("int").Append(parms[i].Name).Append(" As System.Int32");
}
else
{
mc.Append(parms[i].Name).Append(" As ").Append(parms[i].ParameterType.Replace("[]", "()"));
}
}
return mc.ToString();
}
/// <summary>
/// An iterator: nothing runs until the result is enumerated. It then yields, in order, the enum
/// parameters after the first one.
/// </summary>
public static System.Collections.IEnumerable GetEnumParameters(Vallevan.Metadata.SerializedInfo.ParameterInfoString[] parms)
{
int i;
for (i = 1; i < parms.Length; i++)
{
if (parms[i].IsEnum)
{
yield return parms[i];
}
}
}
}
public class XmlHelper
{
public static string EscapeXml(string ToEscape)
{
// Ampersands must be replaced first; doing it later would turn the "&" of "&lt;" and the other
// entities into "&amp;lt;". Example: "a<b" becomes "a&lt;b", not "a&amp;lt;b".
ToEscape = ToEscape.Replace("&", "&amp;");
ToEscape = ToEscape.Replace("<", "&lt;");
ToEscape = ToEscape.Replace(">", "&gt;");
ToEscape = ToEscape.Replace("\"", "&quot;");
// Both quote kinds are escaped, so the result can be placed inside single- or double-quoted
// attribute values.
ToEscape = ToEscape.Replace("\'", "&apos;");
return ToEscape;
}
}
}
