/*
 * Builds C# or VB source expressions, as strings, that read an attribute's value from its
 * generated form control, whose name comes from casting the field to FormControl. Enumerations are
 * cast from the control's Value, and low-cardinality foreign keys parse Value by data type.
 * Booleans read Checked, strings read Text, Guids are constructed, and other types are parsed with
 * the current culture.
 */
using System;
using Vallevan.AddIns.Helper;
using Vallevan.Metadata;
using Vallevan.Metadata.Forms;

namespace  Vallevan.Addins.ReportingHelper
{
    public class WinInfragisticsCodeBehindHelper
    {
        
        /// <summary>
        /// Returns a display-string expression. A control named chkActive gives
        /// "chkActive.Checked.ToString()" for BitBoolean and "chkActive.Text" otherwise.
        /// </summary>
        public static string GetControlValue(AttributeItem att, FrameworkObject o, Field field)
        {
            // Throws InvalidCastException if the field is not a FormControl.
            string controlName = ((FormControl)field).ControlName;
            if (att.DataType == VallevanType.BitBoolean )
                return controlName + ".Checked.ToString()";
            return controlName + ".Text";
        }
        /// <summary>
        /// The enumeration and foreign-key checks come before the data-type checks, so those
        /// controls are read through Value even for string or Guid types. The final Parse names
        /// CultureInfo without qualification, so the generated file needs System.Globalization in
        /// scope.
        /// </summary>
        public static string GetControlDataValueCS(AttributeItem att, FrameworkObject o, Field field)
        {
            string controlName = ((FormControl)field).ControlName;
            if (att.IsEnumeration)
            {
                // A string-backed enumeration is cast directly; any other type is parsed first. If
                // GetDataType returns "System.Int32", the result is "( Color) System.Int32.Parse(
                // cboColor.Value.ToString())".
                if (GeneratorHelper.GetDataType(att.DataType) == "System.String")
                    return " ( " + att.EnumerationType + ") " + controlName + ".Value.ToString()";
                else
                    return  " ( " + att.EnumerationType + ") " + GeneratorHelper.GetDataType(att.DataType) + ".Parse( " + controlName + ".Value.ToString())";
            }
            else if (att.IsLowCardinalityForeignKey)
            {
                // The return value of this call is discarded.
                att.GetManyToOne();
               
                
                if (GeneratorHelper.GetDataType(att.DataType) == "System.String")
                    return controlName + ".Value.ToString()";
                else if (att.DataType == VallevanType.Guid )
                    return " new System.Guid( " + controlName + ".Value.ToString() )";
                else
                    return GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + controlName + ".Value.ToString() )";

            }
            else if (att.DataType == VallevanType.BitBoolean)
                return controlName + ".Checked";
            else if (GeneratorHelper.GetDataType(att.DataType) == "System.String")
                return controlName + ".Text";
            else if (att.DataType == VallevanType.Guid)
                return " new System.Guid( " + controlName + ".Text )";

            else
                return GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + controlName + ".Value.ToString(), CultureInfo.CurrentCulture )";
        }
        /// <summary>
        /// Uses the same branches as the C# version in VB syntax: CType replaces the cast and New
        /// is capitalized. The generated file also needs System.Globalization for the final Parse.
        /// </summary>
        public static string GetControlDataValueVB(AttributeItem att, FrameworkObject o, Field field)
        {
            string controlName = ((FormControl)field).ControlName;
            if (att.IsEnumeration)
            {
                // CType takes the value first and the target type second, so the enumeration type
                // goes last.
                if (GeneratorHelper.GetDataType(att.DataType) == "System.String")
                    return " CType(" + controlName + ".Value.ToString()," + att.EnumerationType + ")";
                else
                    return " CType(" + GeneratorHelper.GetDataType(att.DataType) + ".Parse( " + controlName + ".Value.ToString())," + att.EnumerationType + ")";
            }
            else if (att.IsLowCardinalityForeignKey)
            {
                att.GetManyToOne();


                if (GeneratorHelper.GetDataType(att.DataType) == "System.String")
                    return controlName + ".Value.ToString()";
                else if (att.DataType == VallevanType.Guid)
                    return " New System.Guid( " + controlName + ".Value.ToString() )";
                else
                    return GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + controlName + ".Value.ToString() )";

            }
            else if (att.DataType == VallevanType.BitBoolean)
                return controlName + ".Checked";
            else if (GeneratorHelper.GetDataType(att.DataType) == "System.String")
                return controlName + ".Text";
            else if (att.DataType == VallevanType.Guid)
                return " New System.Guid( " + controlName + ".Text )";

            else
                return GeneratorHelper.GetDataType(att.DataType) + ".Parse(" + controlName + ".Value.ToString(), CultureInfo.CurrentCulture )";

        }
    }
}
